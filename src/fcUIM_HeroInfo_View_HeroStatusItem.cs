/*
 * A single row in the hero status list, used either as a stat row that shows a stat's value or as
 * a title row whose tip button shows a tooltip. The SetData overload chosen decides which child
 * objects stay visible.
 */
using UnityEngine;

public class fcUIM_HeroInfo_View_HeroStatusItem : MonoBehaviour
{
	// Button Name
	private static readonly string _btn_tip = "Btn_Tip";
	fcE_CHARACTER_STAT_TYPE _type;
	string _contents = string.Empty;

	void Awake()
	{
		fcUIEventButton.EventClick( this.gameObject, _btn_tip, fcE_SOUND_TYPE.Button );
	}

	// Event
	void Event_Click( string strName )
	{
		if( strName == _btn_tip )
		{
			fcSingleton< fcUIManager >.Instance.p_tooltip.ShowToolTip( _contents, string.Empty );
		}
	}

	/// <summary>
	/// A value at or above the stat's positive maximum is wrapped in green colour tags; for
	/// example, with a maximum of 100, a value of 100 turns green. HP and Mana then replace the
	/// text with the character's max HP or max mana, with no colour.
	/// </summary>
	public void UpdateLabel( fcCharacter data )
	{
		string label_value = string.Empty;
		int maxCount = fcSingleton< fcDataManager >.Instance._other_data.GetStatMaxValue( _type );
		if( maxCount > 0 && data.GetStatValue( _type ) >= maxCount )
		{
			label_value = "[00ff00]" + data.GetStatValueString(_type) + "[-]";
		}
		else
		{
			label_value = data.GetStatValueString( _type );
		}

		if( _type == fcE_CHARACTER_STAT_TYPE.HP )
		{
			label_value = data.p_max_hp.ToString();
		}

		if( _type == fcE_CHARACTER_STAT_TYPE.Mana )
		{
			label_value = data.p_max_mana.ToString();
		}

		fcSingleton< fcUIManager >.Instance.SetUILabel( this.gameObject, "Label_Value", label_value, false );
	}

	/// <summary>
	/// Stat row: hides the title, sets a localized stat name from the type's enum name, and shows
	/// the background only on even indexes to get alternating stripes.
	/// </summary>
	public void SetData( int index, fcCharacter data, fcE_CHARACTER_STAT_TYPE type )
	{
		_type = type;
		UpdateLabel( data );
		
		fcSingleton< fcUIManager >.Instance.SetGameObjectActive( this.gameObject, "Title", false );
		fcSingleton< fcUIManager >.Instance.SetUILabel( this.gameObject, "Label_Status", "GT_ITEM_HERO_STATUS_" + type, true );
		fcSingleton< fcUIManager >.Instance.SetGameObjectActive( this.gameObject, "StatusBG", index % 2 == 0 ? true : false );
	}

	/// <summary>
	/// Title row: hides the stat part and keeps contents as the tooltip text for the tip button.
	/// </summary>
	public void SetData( string title, string contents )
	{
		fcSingleton< fcUIManager >.Instance.SetGameObjectActive( this.gameObject, "Status", false );
		_contents = contents;

		fcSingleton< fcUIManager >.Instance.SetUILabel( this.gameObject, "Label_Title", title, true );
	}
}
