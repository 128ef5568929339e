/*
 * One tower row in the guild match progress list. It shows HP as a slider and a whole-number
 * percent, the character name plus the tower's configured name, and a flag sprite and bar color
 * chosen by comparing the tower's team with the player hero's team. SetData(int) resolves the
 * tower number to a battle UID and character; clicking the row sends that UID to the progress
 * view's ping request.
 */
using UnityEngine;

/// <summary>
/// ギルド戦  アイテム
/// </summary>
public class fcUIB_GuildMatch_TowerItem : MonoBehaviour {

    /// <summary>
    /// Stays 0 until SetData finds the tower, and OnClick ignores clicks while it is not positive.
    /// </summary>
    int _battle_uid;
	/// <summary>
	/// Tower number from CreateTower. _GetTowerNumber uses it to find the display name.
	/// </summary>
	int				_index;
	public int p_battle_uid
	{
		set { _battle_uid = value; }
		get { return _battle_uid; }
	}
	
	// それぞれのコントロール
	UISlider		_hp;
	UILabel			_progress_label;
	UILabel			_name;
	UISprite		_icon;
	UISprite		_hp_color;
	
	/// <summary>
	/// Bar colors: _my for the player's own team, _em for any other team.
	/// </summary>
	Color			_my;
	Color			_em;

    /// <summary>
    /// Awake
    /// </summary>
    void Awake()
	{
		// コントロールの登録
		fcGameObject.FindComponent<UISlider>( gameObject, "HP", ref _hp, false );
		_hp.value = 1.0f;
		
		fcGameObject.FindComponent<UILabel>( gameObject, "Progress_Label", ref _progress_label, false );
		_progress_label.text = string.Empty;
		
		fcGameObject.FindComponent<UILabel>( gameObject, "Name_Label", ref _name, false );
		_name.text = string.Empty;

		fcGameObject.FindComponent<UISprite>( gameObject, "State", ref _icon, false );
		fcGameObject.FindComponent<UISprite>( gameObject, "Foreground", ref _hp_color, false );
		_em = new Color( 0.972549f, 0.258823544f, 0.258823544f );
		_my = new Color( 0.309803933f, 0.972549f, 0.258823544f );
	}

	public void OnClick()
	{
		// Each link from the UI manager down to the tower info view is checked, so a click during
		// setup or teardown does nothing.
		if( _battle_uid <= 0 ) return;
		if( fcSingleton<fcUIManager>.Instance.p_battle_ui == null ) return;
		if( fcSingleton<fcUIManager>.Instance.p_battle_ui.p_battle_ui == null ) return;
		if( fcSingleton<fcUIManager>.Instance.p_battle_ui.p_battle_ui.p_tower_info == null ) return;

		fcSingleton<fcUIManager>.Instance.p_battle_ui.p_battle_ui.p_tower_info.TowerPingReq( _battle_uid );
	}
	
	public void SetData( int index )
	{
		_index = index;
		// 鯖に何も来ていない
		if( fcSingleton<fcPlayerInfo>.Instance.p_guild_info._tower_info.ContainsKey( _index ) == false ) return;
		
		// キャラデータ取得
		_battle_uid = fcSingleton<fcPlayerInfo>.Instance.p_guild_info._tower_info[ _index ];

		fcCharacter tower = fcSingleton<fcBattleManager>.Instance.GetCharacter( _battle_uid );

		// データの属性からHPをセット
		SetData( tower );
	}
	
	/// <summary>
	/// Sets the progress. t=0.0f(%0)～1.0f(%100)
	/// </summary>
	public void SetData( fcCharacter data )
	{
		_battle_uid = data.p_battle_uid;
		
		// HP ギルドマッチはHPがそのまま進行状況
		float rate = (float)data.p_hp / (float)data.p_max_hp;
		_hp.value = rate;
		
		// 進行状況
		rate *= 100;
		// "F0" rounds to a whole number, so 0.666 becomes "67%".
		_progress_label.text = rate.ToString( "F0" ) + "%";
		
		// 番号
		_name.text = data.p_data_character.p_name + _GetTowerNumber();
		
		// 状況をアイコンで表すかチームカラー
		_icon.spriteName = ( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id == data.p_team_id ) ? "MapIcon_GreenFlag" : "MapIcon_RedFlag";
		
		// The flag sprite and the bar color are chosen by the same team comparison, so they always
		// switch together.
		_hp_color.color = ( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id == data.p_team_id ) ? _my : _em;
	}
	
	/// <summary>
	/// Looks up the name for _index in the guild match tower data. Returns an empty string when no
	/// entry matches.
	/// </summary>
	string	_GetTowerNumber()
	{
		// タワーの固有情報取得
		foreach( fcOtherData.fcGuildMatchTower info in fcSingleton<fcDataManager>.Instance._other_data.p_guildmatch_tower )
		{
			if( info._no != _index ) continue;
			
			return " ( " + info._tower_name + " ) ";
		}
		return string.Empty;
	}
}
