/*
 * Lists the contents of the box item that a first-purchase group key rewards, with one row per
 * reward from each of the box's random groups, then snaps the list to the top.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Reward_FirstQuest_ScrollView : fcUIScrollView
{
	public void CreateItem( int groupKey )
	{
		fcRewardData	reward_data = new fcRewardData( fcE_REWARD_TYPE.None, 0, 0 );
		
		// A key of zero or below, a key with no reward for the character, a reward that is not an
		// item, or an item that is not a box returns before DeleteItemAll, so the rows from the
		// previous call stay shown.
		if( groupKey <= 0 ) return;
		
		if( false == fcSingleton<fcDataManager>.Instance._other_data.GetGroupKeyRewardOne( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_data_character._character_type, groupKey, ref reward_data ) )
			return;
		
		if( reward_data.type != fcE_REWARD_TYPE.Item ) return;
		
		fcDataInfoItem		item = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>( reward_data.value, fcE_DATAINFO_TYPE.Item );
		if( false == item.p_is_use_box ) return;
		
		DeleteItemAll();
		
		List<fcDataInfoRandomGroup>		info_randomlist = new List<fcDataInfoRandomGroup>();	item.GetUseBoxItemList( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_character_type, ref info_randomlist );
	
		foreach( fcDataInfoRandomGroup randomgroup in info_randomlist )
		{
			List<fcRewardData>		reward_list = new List<fcRewardData>();
			// A group that yields no rewards is skipped, and the remaining groups are still
			// listed.
			if( false == randomgroup.GetRewardInfoList( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_character_type, ref reward_list ) )
				continue;
		
			foreach( fcRewardData data in reward_list )
			{
				fcUIM_Reward_FirstQuest_Item	item2 = null;
				item2 = this.AddItem<fcUIM_Reward_FirstQuest_Item>("UIM_Reward_FirstQuest_Item");
				item2.SetData( data );
			}
		}
		
		SetPivot( UIWidget.Pivot.Top );
	}	
}
