/*
 * Fills the mission list scroll view with one item per playable mission for the currently selected
 * stage number. Init picks a builder from the stage number's range. Each builder first empties the
 * list, fetches mission data from the data manager and drops entries whose start level exceeds the
 * maximum hero level. It then hands the rest to AddData or AddData_Endless, which spawn item
 * prefabs and pass each one a fcMissionInfo. UpdateCurMissionUI and UpdateNotifyUI walk the grid
 * children afterwards to refresh items already built, so Init must run before them.
 */
using UnityEngine;
using System.Collections.Generic;


public class fcUIM_Mission_ScrollView : fcUIScrollView
{
	/// <summary>
	/// Ranges are tested from highest to lowest and the first match wins, so each branch covers its
	/// bound up to the next one. For example, 250 goes to the world boss list and exactly 800 goes
	/// to the max-level list, while 801 to 899 fall through to the &gt;= 700 branch. Stages below
	/// 100 use the normal list.
	/// </summary>
	public override void Init()
	{
		if(fcSingleton<fcPlayerInfo>.Instance.p_select_stage >= 900)
		{
			InitGoblin();
		}
		else if(fcSingleton<fcPlayerInfo>.Instance.p_select_stage == 800)//최종보스
		{
			InitMissionList(fcE_SUB_MISSION_TYPE.MaxLevelMission);
		}
		else if(fcSingleton<fcPlayerInfo>.Instance.p_select_stage >= 700)
		{
			InitNonePvp();
		}
		else if(fcSingleton<fcPlayerInfo>.Instance.p_select_stage >= 600)
		{
			InitGuildDungeon();
		}
		else if(fcSingleton<fcPlayerInfo>.Instance.p_select_stage >= 500)
		{
			InitEndlessDungeon();
		}		
		else if(fcSingleton<fcPlayerInfo>.Instance.p_select_stage >= 400)
		{
			InitBattleZone();
		}
		else if(fcSingleton<fcPlayerInfo>.Instance.p_select_stage >= 300)
		{
			InitDailyDungeon();
		}		
		else if(fcSingleton<fcPlayerInfo>.Instance.p_select_stage >= 200)
		{
			InitMissionList(fcE_SUB_MISSION_TYPE.WorldBoss);
		}
		else if(fcSingleton<fcPlayerInfo>.Instance.p_select_stage >= 100)
		{
			InitMissionList(fcE_SUB_MISSION_TYPE.Raid);
		}
		else 
		{
			InitNormal();
		}

		SetPivot(UIWidget.Pivot.Top, -1);
	}	
	
	void InitNormal()
	{	
		DeleteItemAll();

		fcDataInfoMission[] arrMissionList = fcSingleton<fcDataManager>.Instance.GetNormalMissionStageList(fcSingleton<fcPlayerInfo>.Instance.p_select_stage);
		foreach(fcDataInfoMission data in arrMissionList)
		{
			// Only Normal difficulty entries of the stage's list are kept; other difficulties in
			// the same stage are skipped.
			if(data._difficulty_type != fcE_MISSION_DIFFICULTY_TYPE.Normal)
				continue;

			// Entries that need a start level above the maximum hero level can never be entered,
			// so they are left out; the same filter repeats in every builder.
			if (data._start_enter_level > fcSingleton<fcDataManager>.Instance._other_data._max_hero_level)
				continue;
			
			AddData(data);
		}		
	}
	
	void InitMissionList(fcE_SUB_MISSION_TYPE sub_mission_type = fcE_SUB_MISSION_TYPE.None)
	{
		DeleteItemAll();

		List<fcDataInfoMission> list_data = new List<fcDataInfoMission>();
		// When the lookup reports false, the list stays empty after DeleteItemAll.
		if(fcSingleton<fcDataManager>.Instance._other_data.GetMapKeyByHeroLevelList(sub_mission_type, ref list_data))
		{
			foreach(fcDataInfoMission data in list_data)
			{
				if (data._start_enter_level > fcSingleton<fcDataManager>.Instance._other_data._max_hero_level)
					continue;
				
				AddData(data);
			}
		}	
	}
	
	void InitNonePvp()
	{
		DeleteItemAll();

		// With this content switched off, the list is left empty rather than filled.
		if(fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.NonePVPZone) == false)
			return;
		
		List<fcDataInfoMission> list_data = new List<fcDataInfoMission>();
		if(fcSingleton<fcDataManager>.Instance._other_data.GetMapKeyByHeroLevelList(fcE_SUB_MISSION_TYPE.NonePVPZone, ref list_data))
		{
			foreach(fcDataInfoMission data in list_data)
			{
				if (data._start_enter_level > fcSingleton<fcDataManager>.Instance._other_data._max_hero_level)
					continue;
				
				AddData(data);
			}
		}	
	}	
	
	void InitGoblin()
	{
		DeleteItemAll();

		if(fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.Goblin) == false)
			return;
		
		List<fcDataInfoMission> list_data = new List<fcDataInfoMission>();
		// Entries for this content come from the Treasure sub-mission type.
		if(fcSingleton<fcDataManager>.Instance._other_data.GetMapKeyByHeroLevelList(fcE_SUB_MISSION_TYPE.Treasure, ref list_data))
		{
			foreach(fcDataInfoMission data in list_data)
			{
				if (data._start_enter_level > fcSingleton<fcDataManager>.Instance._other_data._max_hero_level)
					continue;
				
				AddData(data);
			}
		}	
	}	
	
	void InitGuildDungeon()
	{
		DeleteItemAll();
		
		// Only a single guild match entry is shown; a null lookup leaves the list empty.
		fcDataInfoMission data = fcSingleton<fcDataManager>.Instance._other_data.GetMapKeyByHeroLevelOne(fcE_SUB_MISSION_TYPE.GuildMatch);
		if(data != null)
		{
			if (data._start_enter_level > fcSingleton<fcDataManager>.Instance._other_data._max_hero_level)
				return;
			
			AddData(data);
		}	
	}	
	
	void InitDailyDungeon()
	{
		DeleteItemAll();
		
		List<fcDataInfoMission> list_data = new List<fcDataInfoMission>();
		if(fcSingleton<fcDataManager>.Instance._other_data.GetMapKeyByHeroLevelList(fcE_SUB_MISSION_TYPE.DailyDungeon, ref list_data))
		{
			// Keeps the first mission met for each clear-count group key, so each group appears
			// once. The level filter runs after this step, so if that first entry is too high, the
			// whole group is dropped rather than replaced by a later entry.
			Dictionary<int, fcDataInfoMission> list_daily = new Dictionary<int, fcDataInfoMission>();
			foreach(fcDataInfoMission data in list_data)
			{
				if(list_daily.ContainsKey(data._clear_count_group_key) == true)
					continue;
				
				list_daily.Add(data._clear_count_group_key, data);				
			}
			
			foreach(fcDataInfoMission data in list_daily.Values)
			{
				if (data._start_enter_level > fcSingleton<fcDataManager>.Instance._other_data._max_hero_level)
					continue;
				
				AddData(data);
			}
		}	
	}
	
	void InitBattleZone()
	{
		DeleteItemAll();

		//랭킹
		fcDataInfoMission data = null;
		data = fcSingleton<fcDataManager>.Instance._other_data.GetMapKeyByHeroLevelOne(fcE_SUB_MISSION_TYPE.RankingMatch);
		if(data != null)
		{
			if (data._start_enter_level > fcSingleton<fcDataManager>.Instance._other_data._max_hero_level)
				return;
			
			AddData(data);
		}
		
		//배틀존
		List<fcDataInfoMission> list_data = new List<fcDataInfoMission>();
		// Unlike the other list lookups in this class, this one also passes the hero's current
		// level.
		if(fcSingleton<fcDataManager>.Instance._other_data.GetMapKeyByHeroLevelList(fcE_SUB_MISSION_TYPE.BattleZone, 
			ref list_data, fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level) == true)
		{
			foreach(fcDataInfoMission mission_data in list_data)
			{
				if (mission_data._start_enter_level > fcSingleton<fcDataManager>.Instance._other_data._max_hero_level)
					continue;
				
				AddData(mission_data);
			}
		}	

		//데스매치 오픈체크
		if(fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.Deathmatch))
		{
			data = fcSingleton<fcDataManager>.Instance._other_data.GetMapKeyByHeroLevelOne(fcE_SUB_MISSION_TYPE.DeathMatch);
			if(data != null)
			{
				if (data._start_enter_level > fcSingleton<fcDataManager>.Instance._other_data._max_hero_level)
					return;
				
				AddData(data);
			}
		}
		
		//수련의장
		data = fcSingleton<fcDataManager>.Instance._other_data.GetMapKeyByHeroLevelOne(fcE_SUB_MISSION_TYPE.TrainingZone);
		if(data != null)
		{
			if (data._start_enter_level > fcSingleton<fcDataManager>.Instance._other_data._max_hero_level)
				return;
			
			AddData(data);
		}
	}
	
	void InitEndlessDungeon()
	{
		DeleteItemAll();

		List<fcDataInfoMission> list_data = new List<fcDataInfoMission>();
		if(fcSingleton<fcDataManager>.Instance._other_data.GetMapKeyByHeroLevelList(fcE_SUB_MISSION_TYPE.EndlessDungeon, ref list_data) == false)
			return;
		
		// Shows entries from index step plus four down to index 0, clamped to the last index. For
		// example, step 3 with 20 entries gives end_pos 7, while step 18 gives 22, which is
		// clamped to 19.
		int end_pos = fcSingleton<fcPlayerInfo>.Instance.p_endless_dungeon_step +4 > list_data.Count-1 ? list_data.Count-1 : fcSingleton<fcPlayerInfo>.Instance.p_endless_dungeon_step+4;
		// A step of 0 overrides the clamp and always starts at index 5.
		if(fcSingleton<fcPlayerInfo>.Instance.p_endless_dungeon_step == 0)
		{
			end_pos = 5;			
		}

		// Walks downward, so items are added from the highest index to index 0.
		for(int i=end_pos;i>=0;--i)
		{
			fcDataInfoMission data = list_data[i];

			if (data._start_enter_level > fcSingleton<fcDataManager>.Instance._other_data._max_hero_level)
				continue;
			
			AddData_Endless(data);
		}
	}	
	
	/// <summary>
	/// Loads the mission's reward info before the item is set up, then wraps the stage, the mission
	/// index and the mission data in a fcMissionInfo for the MissionItem prefab.
	/// </summary>
	void AddData(fcDataInfoMission data)
	{	
		data.LoadRewardInfo();
		
		fcUIM_Mission_Item item = AddItem<fcUIM_Mission_Item>("MissionItem");
		fcMissionInfo info = new fcMissionInfo();
		info.stage = data._stage_level;
		info.mission = data._mission_index;
		info.mi = data;
		item.SetData(info);		
	}
	
	/// <summary>
	/// Works like AddData but uses the SingleDungeonItem prefab and does not call LoadRewardInfo.
	/// </summary>
	void AddData_Endless(fcDataInfoMission data)
	{
		fcUIM_Mission_Item item = AddItem<fcUIM_Mission_Item>("SingleDungeonItem");
		fcMissionInfo info = new fcMissionInfo();
		info.stage = data._stage_level;
		info.mission = data._mission_index;
		info.mi = data;
		item.SetData(info);		
	}

	/// <summary>
	/// Finds the grid item for the player's selected mission and refreshes only that one. Daily
	/// dungeon items match by clear-count group key and normal items by mission index. The loop
	/// stops at the first match, and nothing happens when no mission is selected.
	/// </summary>
	public void UpdateCurMissionUI()
	{
		fcDataInfoMission cur_mission = fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data;
		if(cur_mission != null)
		{
			int cur_missio_index = cur_mission._mission_index;
			foreach(Transform trans in p_go_grid.transform)
			{
				if(trans != null)
				{
					fcUIM_Mission_Item item = trans.gameObject.GetComponent<fcUIM_Mission_Item>();
					if(item.p_info.mi._mission_type == fcE_MISSION_TYPE.DailyDungeon && item.p_info.mi._clear_count_group_key == cur_mission._clear_count_group_key)
					{
						item.UpdateInfo();
						break;
					}
					else if(item.p_info.mi._mission_type == fcE_MISSION_TYPE.Normal && item.p_info.mission == cur_missio_index)
					{
						item.UpdateInfo();
						break;
					}
				}
			}
		}
	}		

	/// <summary>
	/// Asks each item in the grid to refresh its notify state.
	/// </summary>
	public void UpdateNotifyUI()
	{
		foreach(Transform trans in p_go_grid.transform)
		{
			if(trans != null)
			{
				fcUIM_Mission_Item item = trans.gameObject.GetComponent<fcUIM_Mission_Item>();
				
				item.SetNotify();
			}
		}
	}	
}
