/*
 * Shows the result of a skill reinforcement. When shown with a skill, it fills in the icon, the
 * previous level and that level's bonus text, plays an effect and a sound, and runs the tweens on
 * the center object. When those finish, it tweens in the new level and bonus labels and copies
 * them into the base labels. Closing plays the center tweens in reverse and then deactivates the
 * panel. _is_play_tween ignores any Show call while a tween sequence is running, and Awake must
 * have cached the labels before Show is called.
 */
using UnityEngine;

public class fcUIM_HeroInfo_Scene_Skill_Reinforce_Result : MonoBehaviour 
{
	/// <summary>同じ強化画面にいる場合は、同じタグ名を使う.</summary>
	private const string _close = "Center_Result";
	
	/// <summary>強化できる数値.</summary>
	private UILabel _reinforce_text;

	/// <summary>ポジション.</summary>
	private GameObject _effect_pos;
	
	/// <summary>エフェクト.</summary>
	private fcEffectObject _effect;

	/// <summary>UserAreaを閉じるとき用の中心のボタン.</summary>
	private GameObject _center;

	/// <summary> スキル情報.</summary>
	private fcSkill _skill;

	/// <summary> 強化が増える数値.</summary>
	private UILabel _reinforce_scale_text;

	/// <summary> スキル増減テキスト.</summary>
	private UILabel _reinforce_scale_level_text;

	/// <summary> アイテム画像.</summary>
	private UITexture _icon;

	/// <summary> スキルレベルテキスト.</summary>
	private UILabel _level_text;

	/// <summary> プレイ中かどうか.</summary>
	private bool _is_play_tween;

	//==================================================
	// MonoBehaviour method:
	//==================================================
	private void Awake()
	{
		// Labels that hold an animated value start empty so no stale text shows before the first
		// Show.
		fcGameObject.FindComponent<UILabel>( gameObject, "Label_SmithingInfo", out _reinforce_text, false );
		_reinforce_text.text = string.Empty;

		_effect_pos = fcGameObject.FindChild(gameObject, "Effect_Position");
		
		//---- 中心のボタンを取得.
		_center = fcUIEventButton.EventClick(gameObject, _close, fcE_SOUND_TYPE.Button);

		fcGameObject.FindComponent<UILabel>(gameObject, "Label_SmithingInfo_ScaleEffect", out _reinforce_scale_text, false );
		_reinforce_scale_text.text = string.Empty;

		fcGameObject.FindComponent<UITexture>( gameObject, "SkillIconTexture", out _icon, false );
		fcGameObject.FindComponent<UILabel>( gameObject, "SkillReinforce", out _level_text, false );
		fcGameObject.FindComponent<UILabel>( gameObject, "SkillReinforce_ScaleEffect", out _reinforce_scale_level_text, false );
		_reinforce_scale_level_text.text = string.Empty;
	}

	/// <summary>
	/// 表示/非表示.
	/// </summary>
	public void Show( bool is_show, fcSkill skill = null )
	{
		// 前回のが終了するまでは通さない.
		if( !_is_play_tween ) {
			// _skill is stored before any check, so a hide call also keeps whatever skill it is
			// given; Event_Click passes _skill back so the skill does not change.
			_skill = skill;

			if( is_show ) {
				// スキル情報がない場合.
				if( skill == null ) {
					this.gameObject.SetActive(false);
					return;
				}

				this.gameObject.SetActive(true);

				// The lookup uses the current reinforce level; if it returns null the panel stays
				// active with empty bonus text and no animation.
				fcOtherData.fcSkillReinforceNeedMaterialInfo need_material_info = fcSingleton<fcDataManager>.Instance._other_data.GetSkillReinforceNeedMaterialInfo(_skill.p_reinforce_level);
				_reinforce_text.text = string.Empty;
				if( need_material_info != null ) {
					fcSingleton<fcUIManager>.Instance.p_titlebar.Show(false);
					
					// エフェクト破棄.
					if(_effect != null)
					{
						fcSingleton<fcEffectManager>.Instance.DestroyEffect(_effect);
					}
					
					// エフェクト作成.
					_effect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.Smithing_Reinforce_A, _effect_pos, 90);
					
					// サウンド再生.
					fcSingleton<fcSoundManager>.Instance.PlaySound( fcE_SOUND_TYPE.ResultSmithing_Reinforce, true, 1f );

					// アイコンテキスチャの作成.
					fcSingleton<fcUIManager>.Instance.CreateTexture( _icon, _skill.p_data_skill._icon_name, fcE_CREATE_TEXTRUE_OPETION.Transparant );
					// スキルレベルを設定.
					int before_level = _skill.p_reinforce_level - 1;
					// The panel first shows the level before the upgrade; for example, at
					// reinforce level 3 it shows "+2" and the tween later reveals "+3".
					_level_text.text = "+" + before_level.ToString();

					_reinforce_text.text = _SetReinforceText( before_level, _skill );

					// The lock is set before the tweens start and is cleared by whichever inner
					// tween callback finishes.
					_is_play_tween = true;
					// This callback is registered on every UITweener of the center object and runs
					// when they finish playing forward.
					_PlayTweener( _center, 
						delegate () { 

							// 強化数値テキスト.
							_reinforce_scale_text.text = _SetReinforceText(_skill.p_reinforce_level, _skill);

							// 強化数値TweenSclae再生.
							_PlayTweener( _reinforce_scale_text.gameObject, 
								delegate ()	{
									// もう一回強化数値テキストを代入.
									_reinforce_text.text = _reinforce_scale_text.text;
									_is_play_tween = false;
								}, 
								true
							);
							// 強化レベル値テキスト.
							_reinforce_scale_level_text.text = "+" + _skill.p_reinforce_level.ToString();

							// 強化レベル値TweenScale再生.
							_PlayTweener( _reinforce_scale_level_text.gameObject, 
								delegate ()	{
									// もう一回強化レベルテキストを代入.
									_level_text.text = _reinforce_scale_level_text.text;
									_is_play_tween = false;
								}, 
								true
							);
						},
						true
					);
				}
			}
			else {
				// The title bar is restored at the start of closing, before the closing tween
				// plays.
				fcSingleton<fcUIManager>.Instance.p_titlebar.Show(true);

				// 閉じるときのTweenを再生してから閉じる.
				_is_play_tween = true;
				// The panel is deactivated only after the reversed center tweens finish.
				_PlayTweener( _center, delegate () {
						this.gameObject.SetActive(false);
						_is_play_tween = false;
					},
					false
				);
			}
		}
	}

	/// <summary>
	/// 中心の画像がタッチされた時のイベント.
	/// </summary>
	private void Event_Click( string click_event )
	{
		// Only the close tag closes the panel.
		if( click_event == _close ) {
			Show( false, _skill );
		}
	}

	private void _PlayTweener(GameObject go, EventDelegate.Callback call_back, bool play_forward ){
		UITweener[] tweeners = go.GetComponents<UITweener>();
		foreach( UITweener tweener in tweeners ){
			if( play_forward ) {
				// Resetting and then setting tweenFactor to 0 makes the forward play start from
				// the beginning.
				tweener.ResetToBeginning();
				tweener.tweenFactor = 0;
				tweener.PlayForward();
			}
			else {
				// tweenFactor 1 puts the tween at its end, so the reverse play runs from fully
				// shown back to the start.
				tweener.ResetToBeginning();
				tweener.tweenFactor = 1;
				tweener.PlayReverse();
			}
			// The same callback is set on each tweener found on the object.
			tweener.SetOnFinished( call_back );
		}
	}

	/// <summary>
	/// 強化数値文字を整形する.
	/// </summary>
	private string _SetReinforceText( int reinforce_level, fcSkill skill ) {

		//---- スキルの種別のテキストを取得.
		int val = fcSingleton<fcDataManager>.Instance._other_data.GetSkillReinforceAddValue( reinforce_level, skill.p_data_skill._item_skillstone_type );
		// A negative value produces an empty string, which leaves the label blank.
		if( val < 0 ) return string.Empty;
		
		// A stone type other than Active, Passive or Ultimate keeps this empty, so the Replace
		// below also returns empty.
		string select_stone_skill_type_text = string.Empty;
		if( skill.p_data_skill._item_skillstone_type == fcE_ITEM_SKILLSTONE_TYPE.Active ) {
			select_stone_skill_type_text = fcSingleton<fcGameText>.Instance.GetText( "GT_Skill_Reinforce_Increase_Attack", true );
		}
		else if( skill.p_data_skill._item_skillstone_type == fcE_ITEM_SKILLSTONE_TYPE.Passive ) {
			select_stone_skill_type_text = fcSingleton<fcGameText>.Instance.GetText( "GT_Skill_Reinforce_Increase_Defense", true );
		}
		else if( skill.p_data_skill._item_skillstone_type == fcE_ITEM_SKILLSTONE_TYPE.Ultimate ) {
			select_stone_skill_type_text = fcSingleton<fcGameText>.Instance.GetText( "GT_Skill_Reinforce_Increase_Hp", true );
		}

		// The {Value} placeholder takes the number; for example, val 15 puts "15" in the text.
		select_stone_skill_type_text = select_stone_skill_type_text.Replace( "{Value}", val.ToString() );

		return select_stone_skill_type_text;
	}
}
