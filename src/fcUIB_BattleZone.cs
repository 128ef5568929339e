/*
 * Drives the battle-zone reward box and its countdown label. Init looks up the widgets under a
 * parent object and hides the extend-time button and status label. On a battle-zone mission, Init
 * then applies the reward state reported by fcBattleManager. UpdateRemainTimeUI either restores
 * the box sprite saved at Init or calls DisableRewardBox, and Update rewrites the countdown while
 * reward is still allowed. Init must run before the other methods, since they dereference the
 * widgets it fills in.
 */
using UnityEngine;

/// <summary>
/// Function : fcUIB_BattleZone
/// Content : fcUIB_BattleZone UI 처리 클래스
/// Create: 2015.01.30
/// </summary>
public class fcUIB_BattleZone
{
	// ---------------------------------------
	// use
	private const int	MAX_SCORE_UI_COUNT			= 10;
	/// <summary>
	/// Sprite name put on the box once reward is no longer available.
	/// </summary>
	public const string _box_disable_sprite			= "BoxDisable";

	// ---------------------------------------
	// declaration
	// common
	private UILabel _remain_time_label		= null;

	// etc
	private UISprite _item_box_sprite		= null;

	// button extend time
	private GameObject _button_extend_time_object	= null;
	private UILabel _button_extend_time_label		= null;
	private UILabel _extend_state_label				= null;
	/// <summary>
	/// Sprite name read from the box at Init and put back whenever reward becomes available again.
	/// </summary>
	private string _backup_box_sprite				= string.Empty;
	public string p_backup_box_sprite { get { return _backup_box_sprite; } set { _backup_box_sprite = value; } }

	// ---------------------------------------
	// implementation
	public void Init( GameObject parent )
	{
		fcGameObject.FindComponent<UILabel>( parent, "RemainTime", ref _remain_time_label );

		GameObject reward_box_object = fcGameObject.FindChild( parent, "BTN_DropItemBox" );
		if( reward_box_object != null ) {
			fcGameObject.FindComponent<UISprite>( reward_box_object, "Background", ref _item_box_sprite );
			// Saved before anything changes the box, so re-enabling can undo the sprite swap done
			// by DisableRewardBox.
			_backup_box_sprite = _item_box_sprite.spriteName;
		}

		GameObject drop_item_info = fcGameObject.FindChild( parent, "DropItemInfo" );
		if( drop_item_info != null ) {
			// The extend-time button gets its click handler but starts hidden; the Desc status
			// label also starts hidden and empty until a reward state is applied.
			_button_extend_time_object = fcUIEventButton.EventClick( drop_item_info, parent, "BTN_RemainTime", fcE_SOUND_TYPE.Button );
			_button_extend_time_object.SetActive( false );
			fcGameObject.FindComponent<UILabel>( _button_extend_time_object, "Label", ref _button_extend_time_label );
			fcGameObject.FindComponent<UILabel>( drop_item_info, "Desc", ref _extend_state_label );
			_extend_state_label.gameObject.SetActive( false );
			_extend_state_label.text = string.Empty;
		}

        // Only battle-zone missions apply the initial state; on other missions the widgets keep
        // the hidden state set above.
        if( fcSingleton<fcBattleManager>.Instance._mission_data != null && fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.BattleZone ) {
            UpdateRemainTimeUI( fcSingleton<fcBattleManager>.Instance.p_is_able_reward_battle_zone );
        }
    }

	public void DisableRewardBox()
	{
		_item_box_sprite.spriteName			= _box_disable_sprite;
		_remain_time_label.text				= string.Empty;
		
		// Status text joins two game-text entries, the disabled message followed by the return
		// tip.
		_extend_state_label.text			= fcSingleton<fcGameText>.Instance.GetText( "GT_BattleZone_Reward_Disable" );
		_extend_state_label.text			+= fcSingleton<fcGameText>.Instance.GetText( "GT_BattleZone_Return_Tip" );
		_extend_state_label.gameObject.SetActive( true );
	}

	public void UpdateRemainTimeUI( bool is_remain_time )
	{
        // In guild battle zones, once the battle UI reports time over, calls are ignored and the
        // box keeps its current state.
        if( fcSingleton<fcBattleManager>.Instance._mission_data != null && fcSingleton<fcBattleManager>.Instance._mission_data._sub_mission_type == fcE_SUB_MISSION_TYPE.GuildBattleZone ) {
            if( fcSingleton<fcUIManager>.Instance.p_battle_ui.IsTimeOver() ) {
                return;
            }
        }

		if( is_remain_time ) {
			_item_box_sprite.spriteName			= _backup_box_sprite;
			_extend_state_label.gameObject.SetActive( true );
			_remain_time_label.gameObject.SetActive( true );

			_extend_state_label.text			= fcSingleton<fcGameText>.Instance.GetText( "GT_BattleZone_Reward_Able" );
			_extend_state_label.text			+= fcSingleton<fcGameText>.Instance.GetText( "GT_BattleZone_Return_Tip" );
		} else {
			DisableRewardBox();
		}
	}

	public void Update()
	{
		// Refreshing stops once reward is not allowed, so the label keeps the empty text
		// DisableRewardBox wrote.
		if( !fcSingleton<fcBattleManager>.Instance.p_is_able_reward_battle_zone ) {
			return;
		}

		string time			= string.Empty;
		// Remaining time is cut to whole seconds and shown as minutes and seconds, with a leading
		// zero below 10 seconds: 125 gives "2 : 05", 600 gives "10 : 00".
		int total_sec		= ( int )fcSingleton<fcBattleManager>.Instance.p_remain_time_battle_zone;
		int temp_sec		= total_sec % 60;
		if( temp_sec < MAX_SCORE_UI_COUNT ) {
			time			= ( total_sec / 60 ) + " : 0" + ( temp_sec );
		}
		else {
			time			= ( total_sec / 60 ) + " : " + ( temp_sec );
		}

		_remain_time_label.text	= time;
	}
}
