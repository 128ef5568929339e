/*
 * Condition types that a tutorial polls to decide whether it may run. Each one receives a single
 * data record through SetData, and its Update does a live check of player, quest, UI, battle
 * record or inventory state read from singletons. The base class passes unconditionally.
 * fcTC_Order builds up to two child conditions by key and combines them with and/or, the same way
 * fcTutorial combines its own list.
 */
using System;
using System.Collections.Generic;

public class fcTutorialCondition 
{
	public fcDataInfoTutorialCondition _data_condition;

	public virtual void SetData (fcDataInfoTutorialCondition data)
	{
		_data_condition = data;
	}

	public virtual bool Update ()
	{
		return true;
	}
}

//튜토리얼맵 진입조건
public class fcTC_TutorialMap : fcTutorialCondition
{
	public override void SetData (fcDataInfoTutorialCondition data)
	{
		_data_condition = data;
	}

	public override bool Update ()
	{
		if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data != null && fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.Tutorial)
			return true;
		else
			return false;
	}
}

//영웅레벨조건
public class fcTC_HeroLevel : fcTutorialCondition
{
	public override void SetData(fcDataInfoTutorialCondition data)
	{
		_data_condition = data;
	}

	public override bool Update()
	{
		// Passes once the hero level reaches _int_data1. With data1 = 10, level 9 fails and level
		// 10 passes.
		if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level >= _data_condition._int_data1)
			return true;
		else
			return false;
	}
}

//메인퀘스트 진행조건
public class fcTC_MainQuest : fcTutorialCondition
{
	fcE_MAIN_QUEST_STATE _step = fcE_MAIN_QUEST_STATE.Ready;

	public override void SetData(fcDataInfoTutorialCondition data)
	{
		_data_condition = data;

		// _int_data2 is matched against each quest state's integer value. If no state has that
		// value, _step stays Ready.
		foreach (fcE_MAIN_QUEST_STATE state in Enum.GetValues(typeof(fcE_MAIN_QUEST_STATE)))
		{
			if (data._int_data2 == (int)state)
				_step = state;
		}
	}

	public override bool Update()
	{
		// Asks the quest manager whether quest _int_data1 has reached the resolved step.
		if (fcSingleton<fcMainQuestManager>.Instance.IsDone(_data_condition._int_data1, _step))
			return true;
		else
			return false;
	}
}

//이전단계튜토리얼완료조건
public class fcTC_PrevTutorial : fcTutorialCondition
{
	/// <summary>
	/// Set by fcTutorial.Init to the owner's key minus one, not read from the data record.
	/// </summary>
	public int m_key;

	public override void SetData(fcDataInfoTutorialCondition data)
	{
		_data_condition = data;
	}

	public override bool Update()
	{
		fcTutorial tutorial = fcSingleton<fcTutorialManager>.Instance.GetTutorial(m_key);
		// A key for which the manager returns no tutorial counts as satisfied, as does a tutorial
		// in Success state.
		if (tutorial == null || (tutorial != null && tutorial.p_state == fcE_TUTORIAL_STATE.Success))
		{
			tutorial = null;
			return true;
		}

		return false;
	} 
}

public class fcTC_Order : fcTutorialCondition
{
	fcE_ORDER_TYPE _order_type;

	List<fcTutorialCondition> _condition_list = new List<fcTutorialCondition>();

	/// <summary>
	/// _int_data2 and _int_data3 are keys of child condition records. A key of zero or less adds no
	/// child.
	/// </summary>
	public override void SetData(fcDataInfoTutorialCondition data)
	{
		_data_condition = data;

		fcDataInfoTutorialCondition condition_data = null;

		if (data._int_data2 > 0)
		{
			condition_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoTutorialCondition>(data._int_data2, fcE_DATAINFO_TYPE.TutorialCondition);
			_condition_list.Add(fcSingleton<fcTutorialManager>.Instance.CreateCondition(condition_data));
		}

		if (data._int_data3 > 0)
		{
			condition_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoTutorialCondition>(data._int_data3, fcE_DATAINFO_TYPE.TutorialCondition);
			_condition_list.Add(fcSingleton<fcTutorialManager>.Instance.CreateCondition(condition_data));
		}

		// The same "and"-else-or mapping as fcTutorial, read from _str_data1.
		_order_type = (fcE_ORDER_TYPE)((data._str_data1 == "and") ? 0 : 1);
	}

	public override bool Update()
	{
		int count = 0;

		foreach (var condition in _condition_list)
		{
			if (condition.Update())
				count++;
		}

		// With no children, And passes (0 == 0) and Or fails.
		if (_order_type == fcE_ORDER_TYPE.Or && count > 0)
			return true;

		if (_order_type == fcE_ORDER_TYPE.And && count == _condition_list.Count)
			return true;

		return false;
	}
}

//UI 조건
public class fcTC_UIScene : fcTutorialCondition
{
	fcE_UI_TYPE _ui_scene;
	fcE_UI_PART _ui_part;

	public override void SetData(fcDataInfoTutorialCondition data)
	{
		_data_condition = data;

		// Takes the first UI type whose enum name contains _str_data1 as a substring, so a short
		// string can match an earlier, longer name. If nothing matches, _ui_scene keeps its
		// default value.
		foreach (fcE_UI_TYPE scene in Enum.GetValues(typeof(fcE_UI_TYPE)))
		{
			string name = scene.ToString();
			if (name.Contains(data._str_data1))
			{
				this._ui_scene = scene;
				break ;
			}
		}

		// The part is resolved only when _str_data2 is given, using the same substring matching.
		if (string.IsNullOrEmpty(data._str_data2) == false)
		{
			foreach (fcE_UI_PART part in Enum.GetValues(typeof(fcE_UI_PART)))
			{
				string name = part.ToString ();
				if (name.Contains(data._str_data2))
				{
					this._ui_part = part;
					break ;
				}
			}
		}
	}

	public override bool Update()
	{
		// The UI manager keeps the current type and part as ints, so the enums are cast for
		// comparison.
		if (fcSingleton<fcUIManager>.Instance.m_iCurUIType != (int)_ui_scene)
			return false;

		// The current part is compared only when the resolved part is not None.
		if (_ui_part != fcE_UI_PART.None)
		{
			if (fcSingleton<fcUIManager>.Instance.m_iCurPart != (int)_ui_part)
				return false;
		}

		return true;
	}
}

//미션클리어조건
public class fcTC_Mission : fcTutorialCondition
{
	public override void SetData(fcDataInfoTutorialCondition data)
	{
		_data_condition = data;
	}

	public override bool Update()
	{
		// _int_data1 and _int_data2 are passed to the record lookup at Normal difficulty. Any
		// grade other than None counts as cleared.
		fcE_MISSION_CLEAR_GRADE grade = fcSingleton<fcBattleRecordManager>.Instance.GetMissionGrade(_data_condition._int_data1, _data_condition._int_data2, fcE_MISSION_DIFFICULTY_TYPE.Normal);
		if (grade == fcE_MISSION_CLEAR_GRADE.None)
			return false;

		return true;
	}
}

//장비강화조건
public class fcTC_UpgradeItem : fcTutorialCondition
{
	public override void SetData(fcDataInfoTutorialCondition data)
	{
		_data_condition = data;
	}

	public override bool Update()
	{
		if (fcSingleton<fcPlayerInfo>.Instance.CheckCanCombinationItem())
			return true;

		return false;
	}
}

//뷰조건
public class fcTC_SmithingView : fcTutorialCondition
{
	fcUIM_HeroInfo_Scene_Smithing.eSmithingView _smithing_view;

	public override void SetData(fcDataInfoTutorialCondition data)
	{
		_data_condition = data;

		// Same first-substring-match rule as the UI scene condition, applied to the smithing view
		// names.
		foreach (fcUIM_HeroInfo_Scene_Smithing.eSmithingView view in Enum.GetValues(typeof(fcUIM_HeroInfo_Scene_Smithing.eSmithingView)))
		{
			string name = view.ToString();
			if (name.Contains(data._str_data1))
			{
				this._smithing_view = view;
				break ;
			}
		}
	}

	public override bool Update()
	{
		// Fails unless the smithing UI exists and is active. Then it passes only while the
		// resolved view is the one on screen.
		if (fcSingleton<fcUIManager>.Instance.p_smithing_ui == null || fcSingleton<fcUIManager>.Instance.p_smithing_ui.gameObject.activeSelf == false)
			return false;

		return (fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_cur_smithing_view == this._smithing_view);
	}
}

//장비분해조건
public class fcTC_EquipDismantle : fcTutorialCondition
{
	public override void SetData(fcDataInfoTutorialCondition data)
	{
		_data_condition = data;
	}

	public override bool Update()
	{
		// Passes while the inventory holds the item whose key is the dismantle box key.
		if (fcSingleton<fcPlayerInfo>.Instance.p_inven_item_manamger.FindItem ( fcSingleton<fcDataManager>.Instance._other_data._dismantle_box_key ) != null)
			return true;
		else
			return false;
	}
}

//장비강화조건
public class fcTC_EquipReinforce : fcTutorialCondition
{
	public override void SetData(fcDataInfoTutorialCondition data)
	{
		_data_condition = data;
	}

	/// <summary>
	/// Looks for a Grade C equip item at or above the maximum reinforce level, where the player
	/// also holds gold and material for maxReinforce times the per-step cost. With max 5, a cost of
	/// 100 gold and 2 material, 500 gold and a stack of 10 are needed.
	/// </summary>
	public override bool Update()
	{
		int item_key = 0, item_count = 0, gold_count = 0;
		int maxReinforce = fcSingleton<fcDataManager>.Instance._other_data._max_item_reinforce;

		for (int i = 0; i < fcSingleton<fcPlayerInfo>.Instance.p_inven_item_manamger.p_item_count; i++)
		{
			fcItemInfo otherItem = fcSingleton<fcPlayerInfo>.Instance.p_inven_item_manamger.p_item_list[i];
			if (otherItem.p_data.p_item_type != fcE_ITEM_TYPE.Equip || otherItem.p_data.p_item_grade != fcE_ITEM_GRADE.Grade_C)
				continue;

			// Inventory items whose cost lookup fails are skipped.
			if (fcSingleton<fcDataManager>.Instance._other_data.GetReinforceCost(otherItem.p_data, ref item_key, ref item_count, ref gold_count) == false)
				continue;

			fcItemInfo item = fcSingleton<fcPlayerInfo>.Instance.FindItemByKey(item_key);
			if (otherItem.p_reinforce_level >= maxReinforce && fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold >= (maxReinforce * gold_count) && item != null && item._stack_count >= (maxReinforce * item_count))
				return true;
		}

		// Equipped items are checked against the same thresholds after the inventory.
		for(int i = 0; i < fcSingleton<fcPlayerInfo>.Instance.p_hero_equip_manamger.p_item_count; i++)
		{
			fcItemInfo equip_item = fcSingleton<fcPlayerInfo>.Instance.p_hero_equip_manamger.p_item_list[i];
			fcSingleton<fcDataManager>.Instance._other_data.GetReinforceCost(equip_item.p_data, ref item_key, ref item_count, ref gold_count);
			fcItemInfo item = fcSingleton<fcPlayerInfo>.Instance.FindItemByKey(item_key);
			if (equip_item.p_data.p_item_type != fcE_ITEM_TYPE.Equip || equip_item.p_data.p_item_grade != fcE_ITEM_GRADE.Grade_C)
				continue;

			if (equip_item.p_reinforce_level >= maxReinforce && fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold >= (maxReinforce * gold_count) && item != null && item._stack_count >= (maxReinforce * item_count))
					return true;
		}

		return false;
	}
}

//아티팩트강화조건
public class fcTC_ArtifactReinforce : fcTutorialCondition
{
	public override void SetData(fcDataInfoTutorialCondition data)
	{
		_data_condition = data;
	}

	public override bool Update()
	{
		// Passes while the inventory holds the artifact support box and the hero's inventory is
		// not full.
		if (fcSingleton<fcPlayerInfo>.Instance.p_inven_item_manamger.FindItem (fcSingleton<fcDataManager>.Instance._other_data._artifact_support_box_key) != null && fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.IsInvneFull() == false)
			return true;
	
		return false;
	}
}

//엔젤스톤조건
public class fcTC_AngelStoneMake : fcTutorialCondition
{
	public override void SetData(fcDataInfoTutorialCondition data)
	{
		_data_condition = data;
	}

	public override bool Update()
	{
		// Without a hero there are no skills to check.
		if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero == null)
			return false;		

		// Walks every skill data record, keeps only skills the hero owns, and passes as soon as
		// one has at least the cur_point value that GetSkillGradeNextPoint writes.
		foreach (fcDataInfoSkill info in fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.Skill].Values)
		{
			if (info == null)
				continue;

			fcSkill skill = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.FindSkill(info._key);
			if (skill == null)
				continue ;

			int cur_point;
			int cost_point;
			fcUIM_HeroInfo_Scene_SkillStone.GetSkillGradeNextPoint(skill, skill.p_data_skill, out cur_point, out cost_point);

			if (skill.p_skill_point >= cur_point)
				return true;
		}
		
		return false;
	}
}
