/*
 * Lists the rewards of one mission as small icons. Init picks the mission from _type and from any
 * mission set through p_data_mission. It adds one icon per distinct angel-stone skill for the
 * hero's character type and one icon per reward item. It then clears the set mission, so later
 * calls fall back to the player's selected mission.
 */
using UnityEngine;

public class fcUIM_Reward_ScrollView : fcUIScrollView
{
	public fcE_SUB_MISSION_TYPE _type = fcE_SUB_MISSION_TYPE.BattleZone;
	fcDataInfoMission _data_mission = null;

	public fcDataInfoMission p_data_mission
	{
		set
		{
			_data_mission = value;
		}
	}


	public override void Init()
	{	
		fcDataInfoMission data = null;
		// Battle zone rewards come from the entry for the hero's current level, while the other
		// listed types use the set mission or else the selected one. Any other type leaves data
		// null and adds nothing.
		if(_type == fcE_SUB_MISSION_TYPE.BattleZone)
		{
			//배틀존
			data = fcSingleton<fcDataManager>.Instance._other_data.GetMapKeyByHeroLevelOne(fcE_SUB_MISSION_TYPE.BattleZone, fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level);
		}
		else if(_type == fcE_SUB_MISSION_TYPE.Raid || _type == fcE_SUB_MISSION_TYPE.DailyDungeon || _type == fcE_SUB_MISSION_TYPE.EndlessDungeon || 
			_type == fcE_SUB_MISSION_TYPE.NonePVPZone || _type == fcE_SUB_MISSION_TYPE.Normal || _type == fcE_SUB_MISSION_TYPE.MaxLevelMission || _type == fcE_SUB_MISSION_TYPE.Treasure)
		{
			if(_data_mission != null)
			{
				data = _data_mission;
			}
			else
			{
				data = fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data; 
			}
		}

		if(data == null)	
			return;

		fcE_CHARACTER_TYPE type = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_data_character._character_type;
		fcUIM_Reward_Item rewarditem = null;
		
		//reward 천사석
		System.Collections.Generic.List<fcRewardAngelStone> list_angel = data.GetRewardAngelStoneList(type);
		if(list_angel != null)
		{
			System.Collections.Generic.List<int> list_reward = new System.Collections.Generic.List<int>();
			foreach (fcRewardAngelStone reward in list_angel)
			{
				// Angel-stone rewards that share a skill key are shown once; the reward items
				// below are not deduplicated.
				if (list_reward.Contains (reward._skill_data._key))
					continue;
				
				rewarditem = AddItem<fcUIM_Reward_Item>("SectorRewardItem");
				rewarditem.SetRewardData(reward._skill_data);
				list_reward.Add (reward._skill_data._key);
				rewarditem.gameObject.transform.localScale = new Vector3 (0.6f, 0.6f, 1f);
			}
		}
		
		System.Collections.Generic.List<fcRewardItem> list_item = data.GetRewardItemList();
		foreach(fcRewardItem reward in list_item)
		{		
			rewarditem = AddItem<fcUIM_Reward_Item>("SectorRewardItem");
			rewarditem.SetRewardData(reward._item_data);
			rewarditem.gameObject.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
		}
		
		SetPivot(UIWidget.Pivot.Left, -1);
		_data_mission = null;
	}

}
