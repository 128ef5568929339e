/*
 * One row of the spare skill list: a deck name and up to nine skill slots named Skill_0 to
 * Skill_8. SetData maps each filled slot's object name to its skill data and loads its icon. The
 * click handler uses that map to show a tooltip for the other player's hero.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_OtherPlayerInfo_SpareSkill_Item : MonoBehaviour
{
	#region Member var...

	//-------------------------------------------------------------------------

	private Dictionary<string, fcDataInfoSkill>	_skill =	new Dictionary<string, fcDataInfoSkill>();
	#endregion 	// Member var

	#region System...
	
	//-------------------------------------------------------------------------
	
	private void Awake()
	{
		for( int i=0; i<9; i++ )
		{
			fcUIEventButton.EventClick( this.gameObject, "Skill_" + i, fcE_SOUND_TYPE.Button );
		}	
	}
	
	private void Event_Click( string strName )
	{
		// Slots with no key, with unknown data, or missing from the latest SetData are absent from
		// the map, so clicking them does nothing.
		if( _skill.ContainsKey( strName ) )
		{
			fcDataInfoSkill data_info	=	_skill[ strName ];
			if( data_info	==	null )	return;

			fcCharacter my_target		=	fcSingleton<fcUIManager>.Instance.p_titlebar.p_other_window.p_hero;
			fcSkill my_target_skill	=	my_target.p_skill_controller.FindSkill(data_info._key);

			// The tooltip opens with the hero's character type text, followed by the stone name
			// and the skill text at the hero's level.
			fcGameText.SetText( "GT_CHARACTER_TYPE_" + my_target.p_data_character._character_type);
			fcGameText.Append( "\n\n" );
			fcGameText.Append(fcSingleton<fcGameText>.Instance.GetAngelStoneNameCount(data_info, true, null, null ) + "\n");
			string skill_tooltip_title = string.Empty;
			string skill_tooltip = data_info.ToGameText_Skill( my_target.p_level, my_target_skill, out skill_tooltip_title, false );
			fcGameText.Append( skill_tooltip );
			fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip( fcGameText.p_temp_text, skill_tooltip_title );
		}
	}

	#endregion // System

  	#region Set...

	public void SetData( fcE_DECK_TYPE type, List<fcSkillSlotInfo> info_list )
	{

		// Only slots listed in info_list are touched; a slot not listed keeps the icon from an
		// earlier call.
		_skill.Clear();
	
		foreach( fcSkillSlotInfo skill_info in info_list )
		{
			if(skill_info	==	null)	continue;

			GameObject go_skill		=	fcGameObject.FindChild( this.gameObject, "Skill_" + skill_info._slot_index );
			UITexture	icon		=	fcGameObject.FindChild( go_skill, "Icon" ).GetComponent<UITexture>();

			// A key of 0 or less clears the icon, while unknown skill data skips the slot and
			// leaves its icon unchanged.
			if( skill_info._skill_key <= 0 )	{	icon.mainTexture	=	null;		continue;	}


			fcDataInfoSkill data_info	=	fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>( skill_info._skill_key, fcE_DATAINFO_TYPE.Skill );
			if( data_info == null )	continue;


			fcSingleton<fcUIManager>.Instance.CreateTexture( icon, data_info._icon_name, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant );

			string go_name				=	"Skill_" + skill_info._slot_index;

			// When two entries share a slot index, the first one's data stays in the map.
			if( !_skill.ContainsKey( go_name ) )
			{
				_skill.Add( go_name, data_info );
			}
		}

		fcSingleton<fcUIManager>.Instance.SetUILabel( this.gameObject, "DeckName", "GT_" + type, true );
	}

	#endregion // Set
}
