/*
 * Keeps one battle record per mission key in a dictionary that every method shares; a record holds
 * the clear grade, the remaining play count and the initial count. Records are created or
 * overwritten only through AddBattleRecord, which first checks that the key exists in the mission
 * data table. The Update methods change one field, or create a record with defaults when none
 * exists. The Get methods read a field, falling back to a record of another mission in the same
 * group or to a fresh initial record. A mission counts as cleared when its grade is anything but
 * None, and the unlock queries and prerequisite check all read this dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

//////////////////////////////////////////////////////////////////////
//
public class fcBattleRecordInfo
{
	// 미션정보.
	public fcDataInfoMission _data_mission;

	// 등급.
	public fcE_MISSION_CLEAR_GRADE _grade;

	// 플레이 횟수.
	public int _play_count;

	// 시작할때 횟수.
	public int _init_count;

	//////////////////////////////////////////////////////////////////////
	// constructor.
	//////////////////////////////////////////////////////////////////////
	public fcBattleRecordInfo()
	{
	}

	//////////////////////////////////////////////////////////////////////
	// default.
	//////////////////////////////////////////////////////////////////////
	public void SetDefault(fcDataInfoMission data_mission, fcE_MISSION_CLEAR_GRADE grade = fcE_MISSION_CLEAR_GRADE.C)
	{
		// The mission and grade are assigned even when data_mission is null, but the counts are
		// reset only when there is mission data, so a null call leaves the earlier counts in
		// place.
		_data_mission = data_mission;
		_grade = grade;

		if(data_mission != null)
		{
			_play_count = data_mission._max_clear_count;
			_init_count = 0;
		}
	}
}

//////////////////////////////////////////////////////////////////////
// 배틀 기록들.
public class fcBattleRecordManager : fcSingleton<fcBattleRecordManager>
{
	// 배틀 결과들.
	Dictionary<int, fcBattleRecordInfo>	_battle_record_grade_set	= new Dictionary<int, fcBattleRecordInfo>();

	//////////////////////////////////////////////////////////////////////
	// constructor.
	//////////////////////////////////////////////////////////////////////
	public fcBattleRecordManager()
	{
	}
	
	//////////////////////////////////////////////////////////////////////
	// 초기화한다.
	//////////////////////////////////////////////////////////////////////
	public void Init()
	{
		_battle_record_grade_set.Clear();
	}

	//////////////////////////////////////////////////////////////////////
	// 초기상태로 배틀 기록을 추가시킨다.
	//////////////////////////////////////////////////////////////////////
	public fcBattleRecordInfo AddBattleRecordInit(int mission_key)
	{
		// A record made here has grade None, so IsMissionClear reports it as not cleared; its play
		// count starts at the mission's _max_clear_count and its initial count at 0.
		fcDataInfoMission mission_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMission>(mission_key, fcE_DATAINFO_TYPE.Mission);
		if(mission_data == null)
		{
			return null;
		}

		return AddBattleRecord(mission_key, fcE_MISSION_CLEAR_GRADE.None, mission_data._max_clear_count, 0);
	}

	//////////////////////////////////////////////////////////////////////
	// 배틀 기록을 추가시킨다.
	//////////////////////////////////////////////////////////////////////
	public fcBattleRecordInfo AddBattleRecord(int mission_key, fcE_MISSION_CLEAR_GRADE grade, int play_count, int init_count)
	{
		// An unknown mission key yields null and adds nothing, so the dictionary only holds
		// records with non-null mission data, which GetEnableStage and GetEnableMission rely on.
		fcDataInfoMission mission_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMission>(mission_key, fcE_DATAINFO_TYPE.Mission);
		if(mission_data == null)
		{
			return null;
		}

		fcBattleRecordInfo record = null;

		// An existing record is reused and overwritten in place, so a record object that a caller
		// already holds sees the new values; a new object is made only for an unseen key.
		if(!_battle_record_grade_set.TryGetValue(mission_key, out record))
		{
			record = new fcBattleRecordInfo();
		}

		record._data_mission = mission_data;
		record._grade = grade;
		record._play_count = play_count;
		record._init_count = init_count;

		_battle_record_grade_set[mission_key] = record;

		return record;
	}

	//////////////////////////////////////////////////////////////////////
	// 다른 기록을 가져온다.
	//////////////////////////////////////////////////////////////////////
	fcBattleRecordInfo _GetOtherBattleRecord(fcDataInfoMission data_mission)
	{
		// Walks the missions of the same group in list order, skips the mission itself and returns
		// the first record found, or null when no other group member has a record.
		foreach(fcDataInfoMission mission in data_mission._mission_key_list_by_group_key)
		{
			if(data_mission._key != mission._key)
			{
				fcBattleRecordInfo record = null;
				if(_battle_record_grade_set.TryGetValue(mission._key, out record))
				{
					return record;
				}
			}
		}

		return null;
	}

	//////////////////////////////////////////////////////////////////////
	// 배틀 기록의 등급을 갱신한다.
	//////////////////////////////////////////////////////////////////////
	public void UpdateBattleRecordGrade(int mission_key, fcE_MISSION_CLEAR_GRADE grade)
	{
		fcBattleRecordInfo record = null;
		if(_battle_record_grade_set.TryGetValue(mission_key, out record))
		{
			record._grade = grade;
		}
		else
		{
			// With no record yet, one is created with this grade and the mission's full play
			// count.
			fcDataInfoMission mission_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMission>(mission_key, fcE_DATAINFO_TYPE.Mission);
			if(mission_data != null)
			{
				AddBattleRecord(mission_key, grade, mission_data._max_clear_count, 0);
			}
		}
	}

	//////////////////////////////////////////////////////////////////////
	// 배틀 기록의 플레이 횟수를 갱신한다.
	//////////////////////////////////////////////////////////////////////
	public void UpdateBattleRecordPlayableCount(int mission_key, int play_count)
	{
		fcBattleRecordInfo record = null;
		if(_battle_record_grade_set.TryGetValue(mission_key, out record))
		{
			record._play_count = play_count;
		}
		else
		{
			fcDataInfoMission mission_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMission>(mission_key, fcE_DATAINFO_TYPE.Mission);
			if(mission_data != null)
			{
				AddBattleRecord(mission_key, fcE_MISSION_CLEAR_GRADE.None, play_count, 0);
			}
		}
	}

	//////////////////////////////////////////////////////////////////////
	// 배틀 기록의 초기에 부여 받은 횟수를 갱신한다.
	//////////////////////////////////////////////////////////////////////
	public void UpdateBattleRecordInitCount(int mission_key, int init_count)
	{
		fcBattleRecordInfo record = null;
		if(_battle_record_grade_set.TryGetValue(mission_key, out record))
		{
			record._init_count = init_count;
		}
		else
		{
			fcDataInfoMission mission_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMission>(mission_key, fcE_DATAINFO_TYPE.Mission);
			if(mission_data != null)
			{
				AddBattleRecord(mission_key, fcE_MISSION_CLEAR_GRADE.None, mission_data._max_clear_count, init_count);
			}
		}
	}

	//////////////////////////////////////////////////////////////////////
	// 미션에 따른 점수를 가져온다
	//////////////////////////////////////////////////////////////////////
	public fcE_MISSION_CLEAR_GRADE GetMissionGrade(int mission_key)
	{
		fcBattleRecordInfo record = null;
		if(_battle_record_grade_set.TryGetValue(mission_key, out record))
		{
			return record._grade;
		}

		return fcE_MISSION_CLEAR_GRADE.None;
	}

	//////////////////////////////////////////////////////////////////////
	// 미션을 클리어 했는지 체크
	//////////////////////////////////////////////////////////////////////
	public bool IsMissionClear(int mission_key)
	{
		fcBattleRecordInfo record = null;
		if(_battle_record_grade_set.TryGetValue(mission_key, out record))
		{
			// Any grade other than None, including the default C, counts as cleared.
			return (record._grade != fcE_MISSION_CLEAR_GRADE.None);
		}

		return false;
	}

	//////////////////////////////////////////////////////////////////////
	// 미션에 따른 점수를 가져온다.
	//////////////////////////////////////////////////////////////////////
	public fcE_MISSION_CLEAR_GRADE GetMissionGrade(int stage, int mission, fcE_MISSION_DIFFICULTY_TYPE type)
	{
		// Resolves the stage, mission number and difficulty to a mission key and then delegates;
		// an unresolved mission reads as None.
		fcDataInfoMission mission_info = fcSingleton<fcDataManager>.Instance.GetNormalMissionData(stage, mission, type);
		if(mission_info == null)
		{
			return fcE_MISSION_CLEAR_GRADE.None;
		}

		return GetMissionGrade(mission_info._key);
	}

	//////////////////////////////////////////////////////////////////////
	// 미션에 따른 플레이 가능한 횟수를 가져온다.
	//////////////////////////////////////////////////////////////////////
	public int GetMissionPlayableCount(int mission_key)
	{
		fcBattleRecordInfo record = null;
		// Lookup order is this mission's own record, then a record of another mission in its
		// group, then a newly added initial record. The group fallback is returned without being
		// stored under this key.
		if(_battle_record_grade_set.TryGetValue(mission_key, out record))
		{
			return record._play_count;
		}
		else
		{
			fcDataInfoMission mission_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMission>(mission_key, fcE_DATAINFO_TYPE.Mission);
			if(mission_data != null)
			{
				record = _GetOtherBattleRecord(mission_data);
			}
		}

		if(record == null)
		{	// 정보가 없으면 초기정보로 셋팅한다.
			// AddBattleRecordInit also returns null for a key that is not in the mission table,
			// and that case ends in 0.
			record = AddBattleRecordInit(mission_key);
		}

		if(record != null)
		{
			return record._play_count;
		}

		return 0;
	}

	//////////////////////////////////////////////////////////////////////
	// 미션에 따른 초기에 부여 받은  횟수를 가져온다.
	//////////////////////////////////////////////////////////////////////
	public int GetMissionInitCount(int mission_key)
	{
		fcBattleRecordInfo record = null;
		if(_battle_record_grade_set.TryGetValue(mission_key, out record))
		{
			return record._init_count;
		}
		else
		{
			fcDataInfoMission mission_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMission>(mission_key, fcE_DATAINFO_TYPE.Mission);
			if(mission_data != null)
			{
				// Only the group fallback returns a stored count. When it finds nothing, an
				// initial record with count 0 is added and 0 is returned; for an unknown key
				// nothing is added, but 0 is still returned.
				record = _GetOtherBattleRecord(mission_data);
				if(record != null)
				{
					return record._init_count;
				}
			}
		}

		AddBattleRecordInit(mission_key);
		return 0;
	}

	//////////////////////////////////////////////////////////////////////
	// 배틀이 가능한 스테이지를 구한다.
	//////////////////////////////////////////////////////////////////////
	public int GetEnableStage()
	{
		// The first pass finds the highest stage level among Normal missions that have a record;
		// if there is no such record, stage 1 is returned.
		int max_level_stage = 0;
		foreach(fcBattleRecordInfo record in _battle_record_grade_set.Values)
		{
			if(record._data_mission._sub_mission_type == fcE_SUB_MISSION_TYPE.Normal)
			{
				if(record._data_mission._stage_level > max_level_stage)
				{
					max_level_stage = record._data_mission._stage_level;
				}
			}
		}

		if(max_level_stage == 0)
		{	// 한개도 없으면 첫번째를 돌려준다.
			return 1;
		}

		// The second pass picks, on that stage, the record with the highest mission index. It
		// cannot be null here, because the first pass found at least one record on this level.
		fcBattleRecordInfo max_level_stage_count = null;
		foreach(fcBattleRecordInfo record in _battle_record_grade_set.Values)
		{
			if(record._data_mission._sub_mission_type == fcE_SUB_MISSION_TYPE.Normal)
			{
				if(record._data_mission._stage_level == max_level_stage)
				{
					if(max_level_stage_count == null || record._data_mission._mission_index > max_level_stage_count._data_mission._mission_index)
					{
						max_level_stage_count = record;
					}
				}
			}
		}

		// An uncleared top mission is still the current one; a cleared one moves on to the next
		// index. Past index 10 the stage is finished: stage 3 with mission 10 cleared gives 11, so
		// 4 is returned, while mission 10 uncleared returns 3.
		int use_level = (max_level_stage_count._grade == fcE_MISSION_CLEAR_GRADE.None) ? max_level_stage_count._data_mission._mission_index : (max_level_stage_count._data_mission._mission_index + 1);
		if(use_level > 10)
		{
			max_level_stage++;
		}

		return max_level_stage;
	}

	//////////////////////////////////////////////////////////////////////
	// 배틀이 가능한 아이템단계를 구한다.
	//////////////////////////////////////////////////////////////////////
	public int GetEnableMission(int stage)
	{
		// ready marks that some Normal record exists on the given stage, and the loop keeps the
		// record with the highest mission index.
		bool ready = false;
		fcBattleRecordInfo max_level_mission_count = null;

		foreach(fcBattleRecordInfo record in _battle_record_grade_set.Values)
		{
			if(record._data_mission._sub_mission_type == fcE_SUB_MISSION_TYPE.Normal)
			{
				if(record._data_mission._stage_level == stage)
				{
					ready = true;

					if(max_level_mission_count == null || record._data_mission._mission_index > max_level_mission_count._data_mission._mission_index)
					{
						max_level_mission_count = record;
					}
				}
			}
		}

		if(ready == false)
		{
			return 1;
		}

		// Same rule as GetEnableStage, but capped at 10: mission 4 cleared gives 5, mission 10
		// cleared gives 11 and is cut back to 10, and no record on the stage gives 1.
		int use_level = (max_level_mission_count._grade == fcE_MISSION_CLEAR_GRADE.None) ? max_level_mission_count._data_mission._mission_index : (max_level_mission_count._data_mission._mission_index + 1);
		if(use_level > 10)
		{
			use_level = 10;
		}
		
		return use_level;
	}

	//////////////////////////////////////////////////////////////////////
	// 미션의 선행 조건에 충족하는지 알아본다.
	//////////////////////////////////////////////////////////////////////
	public bool GetMissionConditionKey(fcDataInfoMission mi, bool message = false)
	{
		// With no prerequisites the mission is open. Otherwise each uncleared condition key is
		// collected once, in list order, and any entry makes the result false.
		if(mi._condition_keys.Count <= 0)
		{
			return true;
		}

		List<int> non_clear_missions = new List<int>();
		foreach(int mission_key in mi._condition_keys)
		{
			if(IsMissionClear(mission_key) == false && non_clear_missions.Contains(mission_key) == false)
			{
				non_clear_missions.Add(mission_key);
			}
		}

		if(non_clear_missions.Count > 0)
		{
			if(message == true)
			{
				// The shared temporary text buffer is reset first, so the comma check below sees
				// only names added in this loop and the first name gets no leading separator.
				fcGameText.Reset();		// 임시 버퍼 초기화.
				foreach(int mission_key in non_clear_missions)
				{
					if(fcGameText.p_temp_text.Length > 0)
					{	// 추가 시작.
						fcGameText.Append(", ");
					}

					fcDataInfoMission dimi = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMission>(mission_key, fcE_DATAINFO_TYPE.Mission);
					// 난이도 추가.
					if(dimi._difficulty_type > fcE_MISSION_DIFFICULTY_TYPE.None)
					{
						// When the difficulty is above None, a label is put before the name; it
						// comes from the GT_Stage_Difficulty_ text key with the enum's number
						// appended.
						fcGameText.Append(fcSingleton<fcGameText>.Instance.GetText("GT_Stage_Difficulty_" + (int)dimi._difficulty_type, true) + " ");
					}
					
					fcGameText.Append(dimi.p_name);
				}

				// The joined names are copied out before SetText reuses the same buffer for the
				// GT_Enable_Mission template, whose {Name} placeholder then receives them.
				string mission_set = fcGameText.p_temp_text;

				fcGameText.SetText("GT_Enable_Mission");
				fcGameText.Replace("{Name}", mission_set);
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK);
			}

			return false;
		}

		return true;
	}
}
