/*
 * Builds the spare skill deck list for a character, with one row per deck type the character may
 * use and has skills in. CreateItem walks the private deck enum in declared order, drops types
 * whose sub mission needs a higher level, maps each name to a deck type, and adds a row for each
 * non-empty deck list. Rows are built only on the first call; later calls only reposition them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class fcUIM_OtherPlayerInfo_SpareSkill_ScrollView : fcUIScrollView
{
	private enum SpareSkillDeckType
	{
		Normal = 0,
		RankingMatch,
		Raid,
		BattleZone,
		EndlessDungeon,
		WorldBoss1,
		WorldBoss2,
		WorldBoss3,
		WorldBoss4,
		DeathMatch,
	}

	#region Constructor...
	
	//-------------------------------------------------------------------------
	
	public fcUIM_OtherPlayerInfo_SpareSkill_ScrollView()
	{
		
	}
	
	#endregion
	
	#region Member var...
	
	//-------------------------------------------------------------------------
	
	private List<fcUIM_OtherPlayerInfo_SpareSkill_Item>	_list	=	new List<fcUIM_OtherPlayerInfo_SpareSkill_Item>();
	
	#endregion 	// Member var
	
	#region Del...

	public void CreateItem( fcCharacter ct )
	{
		// Returns early on every later call, whichever character is passed in.
		if( _list.Count > 0 )	{	this.Reposition();	return;	}
		
		Array _types = Enum.GetValues( typeof(SpareSkillDeckType) );
		
		foreach( var type in _types )
		{
			if( !_GetRestrictionLevel( ( SpareSkillDeckType)type, ct.p_level ) )	continue;

			fcE_DECK_TYPE deck_type =	fcDataType.GetDeckType( type.ToString() );
			// Any name that maps to the Normal deck type is skipped, so that deck never gets a
			// row.
			if( deck_type == fcE_DECK_TYPE.Normal )	continue;
        
			List<fcSkillSlotInfo> info_list	=	ct.p_skill_controller.GetSkillDeckList( deck_type );
			if( info_list == null || info_list.Count <= 0 )	continue;
        
			var item	=	this.AddItem<fcUIM_OtherPlayerInfo_SpareSkill_Item>( "UIM_OtherPlayerInfo_SpareSkillItem" );
        
			item.SetData( deck_type, info_list );

			_list.Add( item );
		}

		AfterDo( UIWidget.Pivot.Top );
	}

	/// <summary>
	/// The four WorldBoss entries all map to the single WorldBoss sub mission, and the others are
	/// matched by name; None means no level gate. Example: a limit of 30 hides the deck at level 29
	/// and shows it at level 30.
	/// </summary>
	private bool	_GetRestrictionLevel( SpareSkillDeckType type, int level )
	{
		//-----------------------------------------------------------

		fcE_SUB_MISSION_TYPE sub_type = type.ToString().Contains("WorldBoss") ? fcE_SUB_MISSION_TYPE.WorldBoss : fcDataType.GetSubMissionType( type.ToString() );
		if( sub_type == fcE_SUB_MISSION_TYPE.None )	return true;

		int level_limit	=	fcSingleton<fcDataManager>.Instance._other_data.GetSubMissionRestrictionLevel( sub_type );
		if( level_limit > level )	return	false;

		//-----------------------------------------------------------

		return true;
	}


	/// <summary>
	/// Compares the deck enum name with each sub mission name below Count and returns None when
	/// none match.
	/// </summary>
	private fcE_SUB_MISSION_TYPE	_GetSubMissionType( SpareSkillDeckType type )
	{
		//-----------------------------------------------------------

		for( int i = 0; i < (int)fcE_SUB_MISSION_TYPE.Count; i++ )
		{
			fcE_SUB_MISSION_TYPE mission_type = (fcE_SUB_MISSION_TYPE)i;
			if( mission_type.ToString() == type.ToString() )
			{
				return mission_type;
			}
		}

		//-----------------------------------------------------------

		return fcE_SUB_MISSION_TYPE.None;
	}

	#endregion
}
