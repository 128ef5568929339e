/*
 * Rebuilds a guild match member list. It takes the first count entries, drops repeats, sorts them,
 * and adds one row per member.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_GuildMatch_EnterPlayer_Scrollview : fcUIScrollView
{
	public void CreateMemberList(int count,GuildWarMember[] member)
	{
		// An empty array returns before clearing, so the list already shown stays.
		if ( member.Length <= 0 )
			return;

		DeleteItemAll();

		List<GuildWarMember> member_list = new List<GuildWarMember>();
		
		// The loop runs to count, not to the array length, and reads member[i] directly.
		for ( int i = 0; i < count; i++)
		{
			GuildWarMember player_info = member[i];
			
			// Contains uses the type's equality, so an entry equal to an earlier one is added
			// once.
			if(member_list.Contains(player_info) == false)
				member_list.Add(player_info);
		}

		// Higher leader hero level comes first, and player level breaks ties.
		member_list.Sort((x, y) => 
		{
			if(x.player_leader_hero_level == y.player_leader_hero_level)
			{
				if( x.player_level > y.player_level)
					return -1;
				if( x.player_level < y.player_level)
					return 1;
			}
			
			// Runs when the hero levels differ, or when they match and the player levels also
			// match. The second case returns 0.
			if( x.player_leader_hero_level > y.player_leader_hero_level)
				return -1;
			else if( x.player_leader_hero_level < y.player_leader_hero_level)
				return 1;
			else
				return 0;
		});
		
		foreach(GuildWarMember info in member_list)
		{
			fcUIM_GuildMatch_EnterPlayer_Item item = AddItem<fcUIM_GuildMatch_EnterPlayer_Item>("UIM_GuildMatch_EnterPlayer_Item");
			item.SetData(info);
		}
		
		AfterDo();
	}
}
