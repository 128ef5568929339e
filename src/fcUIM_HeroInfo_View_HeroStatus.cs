/*
 * Shows the hero's name and level and a scrollable list of stat rows. The status button scrolls
 * that list back to the top, and disabling the view hides and rewinds the status tween so it
 * starts fresh next time. SetHeroCharacter stores the hero and rebuilds the name label and the
 * stat list.
 */
using UnityEngine;

public class fcUIM_HeroInfo_View_HeroStatus : MonoBehaviour
{
	// Button Name
	private static readonly string _btn_status = "Btn_Status";

	// Label
	private UILabel _label_hero_name;
	
	// Tween
	private UIPlayTween _play_tween = null;

	// Data
	private fcCharacter _hero_character = null;

	// ScrollView
	fcUIM_HeroInfo_View_HeroStatusScrollView _scr;

	void Awake()
	{
		fcUIEventButton.EventClick( this.gameObject, _btn_status, fcE_SOUND_TYPE.Button );
		// The UIPlayTween is taken from the status button itself.
		fcGameObject.FindComponent< UIPlayTween >( this.gameObject, _btn_status, ref _play_tween);

		fcGameObject.FindComponent< UILabel >( this.gameObject, "Label_HeroName", ref _label_hero_name );
		fcGameObject.FindComponent< fcUIM_HeroInfo_View_HeroStatusScrollView >( this.gameObject, "ScrollView_HeroInfo", ref _scr );
		
		ResetUILabel();
	}

	// Event
	void Event_Click( string strName )
	{
		if( strName == _btn_status )
		{
			// Pins the scroll view to its top pivot, bringing the list back to the first row.
			_scr.SetPivot( UIWidget.Pivot.Top, -1 );
		}
	}

	public void ResetUILabel()
	{
		fcSingleton< fcUIManager >.Instance.SetUILabelButton( this.gameObject, _btn_status, "GT_ITEM_HERO_STATUS", true );
	}

	void OnDisable()
	{
		ResetTween();
	}

	public bool IsTweenTagetEnable()
	{
		return _play_tween.tweenTarget.activeSelf;
	}

	public void ResetTween()
	{
		if( IsTweenTagetEnable() == false )
			return;

		_play_tween.tweenTarget.SetActive( false );
		UITweener[] tweeners = _play_tween.tweenTarget.GetComponents< UITweener >();
		foreach( UITweener item in tweeners )
		{
			item.ResetToBeginning();
		}
	}

	public void SetHeroCharacter( fcCharacter hero )
	{
		_hero_character = hero;

		if( _hero_character != null )
		{
			UpdateLabel();
		}
	}

	/// <summary>
	/// Writes the name with NGUI colour tags, level first and then the coloured name, then has the
	/// scroll view rebuild its stat items for the hero.
	/// </summary>
	public void UpdateLabel()
	{
		if( _hero_character == null )
			return;

		if( _label_hero_name )
		{
			_label_hero_name.text = string.Format("[6EA7E1]Lv.{0} [FFFFFF]{1}", _hero_character.p_level, _hero_character.p_color_name);
		}

		_scr.CreateStutasItem( _hero_character );
	}
}
