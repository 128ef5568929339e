/*
 * Player hero's HUD panel in battle. Awake finds the HP and MP bars, the level label and the
 * background, and picks the background sprite from the hero's character type. SetData runs once on
 * map entry and fills in values and bar colors; UpdateValues is then called repeatedly to refresh
 * the two bar ratios.
 */
using UnityEngine;

//------------------------------------------
// バトル時に主人公のパネルを編集する
//------------------------------------------
public class fcUIB_HeroInfo : MonoBehaviour {

	UIProgressBar	_hp;
	UIProgressBar	_mp;
	UILabel			_level;
	UISprite		_bg;

	//----start
	void Awake()
	{
		fcGameObject.FindComponent<UIProgressBar>( gameObject, "HP", ref _hp, false );
		fcGameObject.FindComponent<UIProgressBar>( gameObject, "MP", ref _mp, false );
		fcGameObject.FindComponent<UILabel>( gameObject, "Level", ref _level, false );
		fcGameObject.FindComponent<UISprite>( gameObject, "BG", ref _bg, false );
		// The sprite name is the character type's enum name plus "HP", for example Knight gives
		// "KnightHP".
		_bg.spriteName = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_data_character._character_type.ToString() + "HP";
	}

	//----------------
	// マップに入った時に情報を更新
	//----------------
	public void SetData()
	{
		UpdateValues();
		UpdateLevel( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level );

		// MPバーの色を変える
		UISprite sprite = _mp.foregroundWidget as UISprite;
		if( sprite != null )
		{
			// White is the default for any character type other than Knight, Ranger and Wizard.
			Color color = new Color( 1.0f, 1.0f, 1.0f );
			if( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_data_character._character_type == fcE_CHARACTER_TYPE.Knight )
			{
				color = new Color( 1.0f, 0.3529412f * 1.0f, 0.0f );
			}
			else if( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_data_character._character_type == fcE_CHARACTER_TYPE.Ranger )
			{
				color = new Color( 1.0f, 0.8392157f * 1.0f, 0.0f );
			}
			else if( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_data_character._character_type == fcE_CHARACTER_TYPE.Wizard )
			{
				color = new Color( 0.5803922f * 1.0f, 0.1607843f * 1.0f, 0.9490196f * 1.0f );
			}
			sprite.color = color;
		}

		// HPバー
		sprite = _hp.foregroundWidget as UISprite;
		if( sprite != null )
        {
			sprite.color = new Color(0.015686275f * 1.0f, 0.8392157f * 1.0f, 0.0f * 1.0f);
		}
	}
	
	//----------------
	// HPとMPを変更する（戦闘時に何度も呼ばれる）
	//----------------
	public void UpdateValues()
	{
		// Each bar is current over max as a float. For example, 50 HP out of 200 gives 0.25.
		_hp.value = (float)fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_hp / (float)fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_max_hp;
		_mp.value = (float)fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_mana / (float)fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_max_mana;
	}
	//----------------
	// レベル情報の更新（今は戦闘内で上がらない）
	//----------------
	public void UpdateLevel( int level )
	{
		// Only called from SetData here, so the label shows the level from map entry.
		_level.text = level.ToString();
	}

}
