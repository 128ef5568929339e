/*
 * Tracks per-type quest progress received from the server and answers the UI's questions about it:
 * which reward step is claimable, which quests are finished, and which menus should show a notice
 * badge. SetQuestInfo(ack) rebuilds _quest_list packet by packet and refreshes the open screen
 * once the last packet arrives. Most queries then read that list together with the quest table
 * from the data manager. CompleteQuest shows a completion popup and queues achievement
 * completions, which QuestCompleteEvent hands to the main UI one per call. GetContinuityQuest
 * orders the tutorial chain by following each quest's prerequisite key.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 퀘스트 매니져.
/// </summary>
public class fcQuestManager : fcSingleton<fcQuestManager>
{
	/// <summary>
	/// One progress entry per quest type; a later entry of the same type replaces the earlier one,
	/// so each type holds at most one QuestInfo.
	/// </summary>
	private Dictionary<fcE_QUEST_TYPE,QuestInfo> _quest_list = new Dictionary<fcE_QUEST_TYPE,QuestInfo>();			//전체 퀘스트 클리어 조건 리스트.
	/// <summary>
	/// First-in, first-out queue of achievement completions, each paired with the step that was
	/// completed.
	/// </summary>
	private List<KeyValuePair<int,fcDataInfoQuest>> _achievements_quest_complete = new List<KeyValuePair<int, fcDataInfoQuest>>();	//업적 퀘스트 완료 리스트.

	/// <summary>
	/// Returns the live dictionary itself, so setting it replaces the list that every query here
	/// reads.
	/// </summary>
	public Dictionary<fcE_QUEST_TYPE,QuestInfo> p_quest_list
	{
		get { return _quest_list; }
		set { _quest_list = value; }
	}
	
	//퀘스트 완료 패킷 보내기.
	public void CompleteQuest(int key, int step)
	{
		// Asks the server for the quest list before anything else, so the request goes out even
		// when the key does not resolve or the quest is inactive.
		fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_GetQuestListReq();
		
		fcDataInfoQuest data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoQuest>(key, fcE_DATAINFO_TYPE.Quest);
		if (data == null || !data.active) 
			return;
		
		// Reported as complete whatever the step is.
		SocialReportProgress(data, step, true);

		// Level-up package quests get no popup and are never queued.
		if (data.sub_type == fcE_SUB_QUEST_TYPE.LevelUpPackage)
			return;
		
		fcGameText.Reset();
		fcGameText.Append(data.title);
		// step must be a key of value_list; the target for that step fills {Value} as a
		// comma-grouped number.
		fcGameText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma(data.value_list[step]));
		fcGameText.Replace("{Point}", fcSingleton<fcDataManager>.Instance._other_data._helper_battle_point.ToString());
		fcSingleton<fcUIManager>.Instance.p_quest.CompletePopup(fcGameText.p_temp_text + " " + fcSingleton<fcGameText>.Instance.GetText("GT_Quest_Complete_Popup", true));
		// Only achievements are queued; QuestCompleteEvent later shows them one at a time.
		if(data.sub_type == fcE_SUB_QUEST_TYPE.Achievement)
			_achievements_quest_complete.Add(new KeyValuePair<int, fcDataInfoQuest>(step, data));
	}

	//업적 리스트 클리어.
	public void AchievenmentListClear()
	{
		_achievements_quest_complete.Clear();
	}

	/// <summary>
	/// True while any achievement completion is still waiting for QuestCompleteEvent.
	/// </summary>
	public bool CheckCurQuest()
	{
		if(_achievements_quest_complete.Count <= 0)
		{
			return false;
		}

		return true;
	}

	//업적 퀘스트 완료 이벤트.
	public void QuestCompleteEvent()
	{
		if (_achievements_quest_complete.Count <= 0) return;
		
		// Shows the oldest queued completion and then drops it, so each call consumes one entry.
		fcSingleton<fcUIManager>.Instance.p_main_ui.CompleteQuest(_achievements_quest_complete[0]);
		_achievements_quest_complete.Remove(_achievements_quest_complete[0]);
	}

	//## 퀘스트 정보 세팅 프로토 : Local ##
	public void SetQuestInfo(int key, int step)
	{
		// Updates only the reward step of a type that is already tracked; an untracked type is
		// ignored rather than added, and the count is left unchanged.
		fcDataInfoQuest data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoQuest>(key, fcE_DATAINFO_TYPE.Quest);
		if (data == null)
			return;
		
		if (!_quest_list.ContainsKey(data.type)) 
			return;
		
		_quest_list[data.type].reward_step = step;
	}
	
	//## 퀘스트 정보 세팅 프로토 : Server ##
	public void SetQuestInfo(fcPacket_GetQuestListAck ack)
	{
		// The list can arrive over several packets: start clears the old list, each packet merges
		// its entries, and end triggers the UI refresh.
		if (ack.start)
			_quest_list.Clear();
		
		for (int i = 0; i < ack.quest_count; i++)
		{
			QuestInfo info = ack.quests[i];
			
			fcDataInfoQuest data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoQuest>(info.quest_key, fcE_DATAINFO_TYPE.Quest);
			// Entries whose quest key has no table data are dropped.
			if (data == null) continue;
			
			// Keyed by the table's quest type, not the quest key, so two entries of the same type
			// leave only the later one.
			if (_quest_list.ContainsKey(data.type))
				_quest_list.Remove(data.type);
			
			_quest_list.Add(data.type, info);
			
			// Must follow the Add, because GetIsGetRewardQuest reads this entry back from
			// _quest_list.
			SocialReportProgress(data, info.reward_step, GetIsGetRewardQuest(data.type));
		}
		
		// Refreshes only the screen that is currently open, and only in the main scene.
		if (ack.end && fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene)
		{
			if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Main)
			{
				fcSingleton<fcUIManager>.Instance.p_main_ui.CheckNewNotice();
				fcSingleton<fcUIManager>.Instance.p_main_ui.UpdateContinuityQuestUI();
			}
			
			if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Reward)
			{
				fcSingleton<fcUIManager>.Instance.p_reward_ui.UpdatePart();
				fcSingleton<fcUIManager>.Instance.p_reward_ui.UpdateInfo();
			}
			
			if(fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Quest)
				fcSingleton<fcUIManager>.Instance.p_quest_ui.Reflesh();

			// The stage screen shows continuity quests only in its raid contents part.
			if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Stage && fcSingleton<fcUIManager>.Instance.m_iCurPart == (int)fcE_UI_PART.RaidContents)
				fcSingleton<fcUIManager>.Instance.p_stage_ui.UpdateContinuityQuestUI();

			if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_ContinueityQuest)
				fcSingleton<fcUIManager>.Instance.p_continuity_quest_ui.Reflesh();
		}
	}
	
	//## 보상수령 후 리프래쉬 : Reward##
	public void GetRewardQuestItemUpdate(int key)
	{
		// After a reward is claimed, refreshes only the open screen; key is passed on so the quest
		// and reward screens can update that entry.
		if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.MainScene)
			return;
		
		if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Main)
		{
			fcSingleton<fcUIManager>.Instance.p_main_ui.UpdateContinuityQuestUI();
		}
		
		if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Stage)
		{
			if(fcSingleton<fcUIManager>.Instance.m_iCurPart == (int)fcE_UI_PART.RaidContents)
			{
				fcSingleton<fcUIManager>.Instance.p_stage_ui.UpdateContinuityQuestUI();
			}
		}
		
		if(fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Quest)
		{
			fcSingleton<fcUIManager>.Instance.p_quest_ui.p_scr.SetComplete(key);
			fcSingleton<fcUIManager>.Instance.p_quest_ui.SetNotify();
		}
			
		if(fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Reward)
			fcSingleton<fcUIManager>.Instance.p_reward_ui.GetRewardInfo(key);
		
		if(fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_ContinueityQuest)
			fcSingleton<fcUIManager>.Instance.p_continuity_quest_ui.CreateItem();
	}

	//다음 보상 단계의 목표치를 달성했는지 검사.
	public bool GetIsGetRewardQuest(fcE_QUEST_TYPE type)
	{
		if (!_quest_list.ContainsKey(type)) 
			return false;
			
		QuestInfo info = _quest_list[type];
		
		fcDataInfoQuest data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoQuest>(info.quest_key, fcE_DATAINFO_TYPE.Quest);
		
		int rewardStep = info.reward_step + 1;
		
		if (!data.value_list.ContainsKey(rewardStep))
			return false;
		
		int needValue = data.value_list[rewardStep];
		int curValue = info.count;

		if (curValue >= needValue) 
			return true;

		return false;
	}
	
	//퀘스트 완료시 진행사항 보고.
	private void SocialReportProgress(fcDataInfoQuest data, int step, bool complete = false)
	{
		// Reports only when a social platform is active, data is present, and either the step is
		// past 1 or complete is set.
		if(null != Social.Active)
		{
			if (data != null)
			{
				if(step > 1 || complete)
				{
					string questid = String.Empty;
					
					if (String.IsNullOrEmpty(questid))
						return;
					
					Social.ReportProgress(questid, 100, delegate(bool success)
					{
						if(success)
						{
							//성공.
						}
						else
						{
							//실패.
						}
					});
				}
			}
		}
	}
	
	/// <summary>
	/// True when every quest of the sub type is finished; a sub type present with no quests returns
	/// true, an absent one false.
	/// </summary>
	public bool IsFinishQuest(fcE_SUB_QUEST_TYPE type)
	{
		if (!fcSingleton<fcDataManager>.Instance._other_data.p_quests.ContainsKey(type))
			return false;
		
		foreach (fcDataInfoQuest data in fcSingleton<fcDataManager>.Instance._other_data.p_quests[type].Values)
		{
			if (!IsFinishQuest(data))
				return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Finished means every group is claimed: with 3 entries in groupkey_list, reward_step 3 or
	/// more is finished and 2 is not. An untracked type counts as unfinished.
	/// </summary>
	public bool IsFinishQuest(fcDataInfoQuest data)
	{
		if (data == null)
			return false;
		
		QuestInfo info = null;
	
		if (!_quest_list.TryGetValue(data.type, out info))
			return false;

		if (info.reward_step >= data.groupkey_list.Count)
			return true;
		
		return false;
	}

	/// <summary>
	/// Walks the reward parts by enum value from AttendanceMonthly up to, but not including,
	/// RewardPartCount, so the parts to check must lie in that range of the enum.
	/// </summary>
	public bool GetAllNoticeActive()
	{
		for(int i = (int)fcE_UI_PART.AttendanceMonthly; i < (int)fcE_UI_PART.RewardPartCount; i++)
		{
			fcE_UI_PART part = (fcE_UI_PART)i;
			
			if(GetNoticeActive(part)) return true;
		}
		
		return false;
	}

	public bool GetDailyStamainaNotice()
	{
		if(fcSingleton<fcPlayerInfo>.Instance.p_daily_stamina_data != null)
		{
			DateTime now = fcSingleton<fcPlayerInfo>.Instance.p_now_server_time;
			int nowHour = now.Hour;
			// The window is hour-based on server time, from _receive_time up to but not including
			// _receive_time + _restrict_time. Example: 12 and 2 give true at hours 12 and 13 and
			// false at 14. The sum is not wrapped, so 23 and 3 give 26 and only hour 23 qualifies.
			int canReceive = fcSingleton<fcPlayerInfo>.Instance.p_daily_stamina_data._receive_time + fcSingleton<fcPlayerInfo>.Instance.p_daily_stamina_data._restrict_time;
			if(nowHour >= fcSingleton<fcPlayerInfo>.Instance.p_daily_stamina_data._receive_time && canReceive > nowHour)
				return true;
		}
		return false;
	}

	/// <summary>
	/// The main scene badge shows if daily stamina can be collected or any daily, achievement or
	/// weekly quest has a claimable step.
	/// </summary>
	public bool GetMainSceneNoticeActive()
	{
		if(GetDailyStamainaNotice()) return true;
		if(GetNoticeActive(fcE_SUB_QUEST_TYPE.Daily)) return true;
		if(GetNoticeActive(fcE_SUB_QUEST_TYPE.Achievement)) return true;
		if(GetNoticeActive(fcE_SUB_QUEST_TYPE.Weekly)) return true;
		
		return false;
	}
	
	/// <summary>
	/// 퀘스트 리스트에서 해당 했던 서브타입으로 판별한다.
	/// 
	/// 예) 만약 매개인수가 DailyPurchase 라면 시작과 끝을 찾는다.
	/// Start & Count - DailyPurchaseStart & DailyPurchaseCount입니다. (**전제조건**)
	/// </summary>
	/// <param name="type"></param>
	public bool GetNoticeActive(fcE_SUB_QUEST_TYPE type)
	{
		// Finds the quest types bracketing the sub type by enum name; a result of
		// fcE_QUEST_TYPE.Count is treated as a marker not found.
		fcE_QUEST_TYPE start = fcDataType.GetQuestType(type.ToString() + "Start");
		fcE_QUEST_TYPE end = fcDataType.GetQuestType(type.ToString() + "Count");
		
		if (start == fcE_QUEST_TYPE.Count || end == fcE_QUEST_TYPE.Count)
			return false;

		// Scans strictly between the markers: if they sit at 10 and 14, types 11, 12 and 13 are
		// checked, and the first claimable one returns true.
		for(int i = (int)start + 1; i < (int)end; i++)
		{
			fcE_QUEST_TYPE questType = (fcE_QUEST_TYPE)i;

			if (GetIsGetRewardQuest(questType))
			{
				return true;
			}
		}
		return false;
	}
	
	//## 파트타입으로 알림체크 : Reward ##
	public bool GetNoticeActive(fcE_UI_PART type)
	{
		if(type == fcE_UI_PART.AttendanceMonthly)
		{
			// Badge while not yet attended and a table key above 0 is set; the new attendance
			// branch below applies the same rule to its own fields.
			return (!fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._is_attendance &&
			        fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._table_key > 0);
		}
		else if(type == fcE_UI_PART.AttendanceNew)
		{
			return (!fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._new_is_attendance &&
			        fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._new_table_key > 0);
		}
		else if(type == fcE_UI_PART.AttendancePlayTime)
		{
			// Play-time reward is claimable once the stacked time is 0 or below and the receive
			// time differs from the last received one.
			if(fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_receive_time != fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_received_time &&
		  		  fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_stack_time <= 0)
				return true;
			
			return false;
		}
		else if(type == fcE_UI_PART.LevelUpRewardQuest)
		{
			// Quest-based parts defer to the sub type scan; any part not listed here returns
			// false.
			if (GetNoticeActive(fcE_SUB_QUEST_TYPE.LevelUpReward)) return true;
		}
		else if(type == fcE_UI_PART.FirstPurchaseQuest)
		{
			if (GetNoticeActive(fcE_SUB_QUEST_TYPE.FirstPurchase)) return true;
		}
		else if(type == fcE_UI_PART.StackPurchaseQuest)
		{
			if (GetNoticeActive(fcE_SUB_QUEST_TYPE.StackPurchase)) return true;
		}
		else if(type == fcE_UI_PART.DailyPurchaseQuest)
		{
			if (GetNoticeActive(fcE_SUB_QUEST_TYPE.DailyPurchase)) return true;
		}
		else if(type == fcE_UI_PART.UseCaratQuest)
		{
			if (GetNoticeActive(fcE_SUB_QUEST_TYPE.UseCarat)) return true;
		}
		
		return false;
	}

	/// <summary>
	/// 해당 quest list의 reset_time을 enum으로 취득한다.
	/// </summary>
	/// <returns>The quest reset time.</returns>
	/// <param name="type">Type.</param>
	public fcE_TIME_TYPE GetQuestResetTime(fcE_SUB_QUEST_TYPE type)
	{
		// Only the first quest enumerated is read; an absent or empty sub type gives None.
		if(!fcSingleton<fcDataManager>.Instance._other_data.p_quests.ContainsKey(type))
		{
			return fcE_TIME_TYPE.None;
		}
		foreach(fcDataInfoQuest i in fcSingleton<fcDataManager>.Instance._other_data.p_quests[type].Values)
		{
			return i.reset_time;
		}
		return fcE_TIME_TYPE.None;
	}

	/// <summary>
	/// 해당 quest list안에 있는 퀘스트들이 모두 클리어했는지 체크한다.
	/// </summary>
	/// <returns><c>true</c>, if all complete qeust was ised, <c>false</c> otherwise.</returns>
	/// <param name="type">Type.</param>
	public bool IsAllCompleteQeust(fcE_SUB_QUEST_TYPE type)
	{
		// Same marker lookup and range as GetNoticeActive.
		fcE_QUEST_TYPE start = fcDataType.GetQuestType(type.ToString() + "Start");
		fcE_QUEST_TYPE end = fcDataType.GetQuestType(type.ToString() + "Count");
		
		if (start == fcE_QUEST_TYPE.Count || end == fcE_QUEST_TYPE.Count)
			return false;
		
		for(int i = (int)start + 1; i < (int)end; i++)
		{
			fcE_QUEST_TYPE questType = (fcE_QUEST_TYPE)i;
			
			// Any type in the range with no server entry means not all are complete.
			if(!_quest_list.ContainsKey(questType))
			{
				return false;
			}
			fcDataInfoQuest data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoQuest>(_quest_list[questType].quest_key, fcE_DATAINFO_TYPE.Quest);
			// Types whose quest key has no table data are skipped and do not block the result.
			if (data == null) continue;
			// A type is complete once reward_step reaches its group count.
			if(data.groupkey_list.Count <= _quest_list[questType].reward_step)
				continue;
			
			return false;
		}
		return true;
	}

	//sort 값이 가장 큰 퀘스트를 구한다.
	public fcDataInfoQuest GetLastQuestData(fcE_SUB_QUEST_TYPE type)
	{
		fcDataInfoQuest data = null;
		
		if (!fcSingleton<fcDataManager>.Instance._other_data.p_quests.ContainsKey(type))
			return null;
		
		foreach (fcDataInfoQuest data2 in fcSingleton<fcDataManager>.Instance._other_data.p_quests[type].Values)
		{
			// The strict comparison keeps the first quest seen when sort values tie; an absent or
			// empty sub type gives null.
			if(data == null || data.sort < data2.sort)
				data = data2;
		}
		
		return data;
	}

	public fcDataInfoQuest GetSelectContinuityQuest()
	{
		// Returns the first unfinished quest in chain order, or null when every listed quest is
		// finished or none are listed.
		List<fcDataInfoQuest> complete_item_list = new List<fcDataInfoQuest>();
		List<fcDataInfoQuest> item_list = new List<fcDataInfoQuest>();
		GetContinuityQuest(ref complete_item_list, ref item_list);

		foreach (fcDataInfoQuest data in item_list)
		{
			if (IsFinishQuest(data) == false)
			{
				return data;
			}
		}
		return null;
	}

	//## 연속 퀘스트 리스트 보여주기 : Get Data ##
	public void GetContinuityQuest(ref List<fcDataInfoQuest> complete_item_list, ref List<fcDataInfoQuest> item_list)
	{
		// Reads the Tutorial quests directly, so that sub type must exist in the table; quests
		// whose content is switched off, or that are inactive, go into neither list.
		foreach(fcDataInfoQuest data in fcSingleton<fcDataManager>.Instance._other_data.p_quests[fcE_SUB_QUEST_TYPE.Tutorial].Values)
		{
			if(GetContentsOnOff(data.type))
				continue;

			if(data.active == false)
				continue;
			
			fcE_QUEST_STAT stat = fcSingleton<fcQuestManager>.Instance.GetQuestStat(data);
			if(stat == fcE_QUEST_STAT.Complete)
			{
				complete_item_list.Add(data);
			}
			else
			{
				item_list.Add(data);
			}
		}
		// 선행 퀘스트 키를 따라 연결된 순서대로 정렬한다.
		
		// 완료된 퀘스트 리스트
		Dictionary<int, fcDataInfoQuest> temp = null;
		if(complete_item_list.Count > 0)
		{
			// Completed quests are indexed by prerequisite key; a duplicate prerequisite key makes
			// Add throw.
			temp = new Dictionary<int, fcDataInfoQuest>();
			foreach(fcDataInfoQuest _d in complete_item_list)
			{
				temp.Add(_d.condition_key, _d);
			}
			
			// The completed chain starts at prerequisite 0 and follows each quest's own key to the
			// next. Example: A (prerequisite 0, key 5) and B (prerequisite 5, key 8) yield A then
			// B.
			int index = 0;
			List<fcDataInfoQuest> list = new List<fcDataInfoQuest>();
			while(temp.Count > 0)
			{
				fcDataInfoQuest base_item = null;
				
				if(!temp.TryGetValue(index, out base_item))
				{
					break;
				}
				
				temp.Remove(index);
				list.Add(base_item);
				index = base_item._key;
			}
			// Completed quests not reached from 0 are moved into item_list and take part in the
			// ordering below.
			if(temp.Count > 0)
			{
				item_list.AddRange(temp.Values);
			}
			complete_item_list = list;
			// Only the last quest of the completed chain is kept, B in the example above.
			List<fcDataInfoQuest> listx = new List<fcDataInfoQuest>();
			if(complete_item_list.Count > 0)
				listx.Add(complete_item_list[complete_item_list.Count - 1]);
			complete_item_list = listx;
		}
		
		// 진행중인 퀘스트 리스트
		if(item_list.Count > 0)
		{
			temp = new Dictionary<int, fcDataInfoQuest>();
			// Two lookups: by prerequisite to walk the chain, and by own key to find where the
			// chain begins.
			Dictionary<int, fcDataInfoQuest> item_list_temp = new Dictionary<int, fcDataInfoQuest>();
			
			foreach(fcDataInfoQuest _d in item_list)
			{
				temp.Add(_d.condition_key, _d);
				item_list_temp.Add(_d._key, _d);
			}
			
			int index = 0;
			// The chain starts at the prerequisite of the first quest whose prerequisite is not
			// itself in progress; if none is found it starts at 0.
			foreach(fcDataInfoQuest _d in item_list)
			{
				if(!item_list_temp.ContainsKey(_d.condition_key))
				{
					index = _d.condition_key;
					break;
				}
			}

			List<fcDataInfoQuest> list = new List<fcDataInfoQuest>();
			while(temp.Count > 0)
			{
				fcDataInfoQuest base_item = null;
				
				if(!temp.TryGetValue(index, out base_item))
				{
					break;
				}
				
				temp.Remove(index);
				list.Add(base_item);
				index = base_item._key;
			}
			// Quests not reachable along the chain are dropped; both ref lists are replaced by new
			// lists, so the caller receives the ordered ones.
			item_list = list;
		}
	}
	
	//## 연속 퀘스트 텍스트 스트링을 만든다 : Get Data ##
	public string GetContinuityQuestString(fcDataInfoQuest data)
	{
		if(data == null)
			return string.Empty;
		
		QuestInfo info = fcSingleton<fcQuestManager>.Instance.p_quest_list.ContainsKey(data.type) ? fcSingleton<fcQuestManager>.Instance.p_quest_list[data.type] : null;
		// Shows the next step's target, clamped to the last group. Example: 3 groups with
		// reward_step 3 give step 4, clamped to 3; an untracked quest shows step 1 with count 0.
		int stepIndex = (info == null ? 0 : info.reward_step) + 1;
		
		if(stepIndex >= data.groupkey_list.Count)
			stepIndex = data.groupkey_list.Count;
		
		int seed = data.value_list[stepIndex];
		int count = info == null ? 0 : info.count;
		// The count is capped at the target, so 120 against 100 shows 100/100.
		int get_count = (count >= seed ? seed : count);
		
		fcGameText.Reset();
		fcGameText.Append(data.title + "\n");
		fcGameText.Append(get_count + "/" + seed);
		
		return fcGameText.p_temp_text;
	}
	
	//## 연속 퀘스트 상태 정보 : Get Data ##
	public fcE_QUEST_STAT GetQuestStat(fcDataInfoQuest quest, int index = 0)
	{
		// Quests already fully claimed, and split quests whose index is at or below reward_step,
		// are Complete before any claim check.
		if(fcSingleton<fcQuestManager>.Instance.p_quest_list.ContainsKey(quest.type))
		{
			int reward_step = fcSingleton<fcQuestManager>.Instance.p_quest_list[quest.type].reward_step;
			
			if(quest.split)
			{
				if(index <= reward_step)
					return fcE_QUEST_STAT.Complete;
			}
			else
			{
				if(reward_step >= quest.groupkey_list.Count)
					return fcE_QUEST_STAT.Complete;
			}
		}
		
		// With an index, the step is rated against reward_step: with reward_step 1, index 2 is
		// Reward, index 3 is Run and index 1 is Complete. Without an index, a claimable next step
		// is simply Reward.
		if(fcSingleton<fcQuestManager>.Instance.GetIsGetRewardQuest(quest.type))
		{
			if(index != 0)
			{
				QuestInfo info = fcSingleton<fcQuestManager>.Instance.p_quest_list[quest.type];
				if(info.reward_step >= index)
					return fcE_QUEST_STAT.Complete;
				else if(info.reward_step + 1 == index)
					return fcE_QUEST_STAT.Reward;
				else
					return fcE_QUEST_STAT.Run;
			}
			
			return fcE_QUEST_STAT.Reward;
		}
		
		// No claimable step, or an untracked type, gives Run.
		return fcE_QUEST_STAT.Run;
	}
	

	//## 연속 퀘스트 리스트 보여주기 : _QuestTableList to Quest.csv  ##
	public bool GetContentsOnOff(fcE_QUEST_TYPE type)
	{

		// Returns true for quest types tied to a game content that is switched off, which
		// GetContinuityQuest uses to hide them; types not listed return false.
		if(fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.GuildDungeon) == false)
		{
			if(type == fcE_QUEST_TYPE.GuildMatchBattleZoneClear	||
			   type == fcE_QUEST_TYPE.GuildMatchHeroKill		||
			   type == fcE_QUEST_TYPE.WeeklyGuildMatchMonsterKill	)
				return true;
		}
		
		if(fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.NonePVPZone) == false)
		{
			if(type == fcE_QUEST_TYPE.NonePvpBossMonsterKill	||
			   type == fcE_QUEST_TYPE.NonePvpZoneClear	 		||
		       type == fcE_QUEST_TYPE.WeeklyNonePvpZoneMonsterKill	)
				return true;
		}
		
		if(fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.Avatar) == false)
		{
			if(type == fcE_QUEST_TYPE.AvatarSSGradeUp)
				return true;
		}

		if(fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.Deathmatch) == false)
		{
			if(type == fcE_QUEST_TYPE.DeathMatchMissionClear 	||
			   type == fcE_QUEST_TYPE.DeathMatchWin 			||
			   type == fcE_QUEST_TYPE.WeeklyDeathMatchMissionClear)
				return true;
		}
		
		if(fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.HelpParty) == false)
		{
			if(type == fcE_QUEST_TYPE.UserHelper 			||
			   type == fcE_QUEST_TYPE.WeeklyUserHelper 		||
			   type == fcE_QUEST_TYPE.AchievementUserHelper	)
				return true;
		}
		
		if(fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.Goblin) == false)
		{
			if(type == fcE_QUEST_TYPE.ImpKill	||
			   type == fcE_QUEST_TYPE.GoblinClear)
				return true;
		}

		return false;
	}
	/// <summary>
	/// Maps quest types to the level restriction of their sub mission; unlisted types return 0.
	/// </summary>
	public int GetRestrictionLevel(fcE_QUEST_TYPE type)
	{
		switch(type)
		{
		case fcE_QUEST_TYPE.WorldbossMissionClear:
		case fcE_QUEST_TYPE.WorldbossRanking:
			return fcSingleton<fcDataManager>.Instance._other_data.GetSubMissionRestrictionLevel(fcE_SUB_MISSION_TYPE.WorldBoss);
		case fcE_QUEST_TYPE.BattlezoneMissionClear:
		case fcE_QUEST_TYPE.BattlezoneBossMonsterKill:
		case fcE_QUEST_TYPE.BattlezonePlayerKill:
		case fcE_QUEST_TYPE.WeeklyBattleZoneMonsterKill:
		case fcE_QUEST_TYPE.WeeklyBattleZoneBossMonsterKill:
		case fcE_QUEST_TYPE.WeeklyBattleZoneHeroKill:
			return fcSingleton<fcDataManager>.Instance._other_data.GetSubMissionRestrictionLevel(fcE_SUB_MISSION_TYPE.BattleZone);
		case fcE_QUEST_TYPE.RaidMissionClear:
		case fcE_QUEST_TYPE.RaidBossMonsterKill:
		case fcE_QUEST_TYPE.WeeklyRaidMissionClear:
			return fcSingleton<fcDataManager>.Instance._other_data.GetSubMissionRestrictionLevel(fcE_SUB_MISSION_TYPE.Raid);
		case fcE_QUEST_TYPE.DailyDungeonClear:
			return fcSingleton<fcDataManager>.Instance._other_data.GetSubMissionRestrictionLevel(fcE_SUB_MISSION_TYPE.DailyDungeon);
		case fcE_QUEST_TYPE.InfinityTowerClear:
			return fcSingleton<fcDataManager>.Instance._other_data.GetSubMissionRestrictionLevel(fcE_SUB_MISSION_TYPE.EndlessDungeon);
		case fcE_QUEST_TYPE.NonePvpZoneClear:
		case fcE_QUEST_TYPE.NonePvpBossMonsterKill:
			return fcSingleton<fcDataManager>.Instance._other_data.GetSubMissionRestrictionLevel(fcE_SUB_MISSION_TYPE.NonePVPZone);
		case fcE_QUEST_TYPE.RankingMatchClear:
		case fcE_QUEST_TYPE.RankingMatchWin:
			return fcSingleton<fcDataManager>.Instance._other_data.GetSubMissionRestrictionLevel(fcE_SUB_MISSION_TYPE.RankingMatch);
		case fcE_QUEST_TYPE.GuildMatchBattleZoneClear:
		case fcE_QUEST_TYPE.GuildMatchHeroKill:
		case fcE_QUEST_TYPE.WeeklyGuildMatchMonsterKill:
			return fcSingleton<fcDataManager>.Instance._other_data.GetSubMissionRestrictionLevel(fcE_SUB_MISSION_TYPE.GuildBattleZone);
		case fcE_QUEST_TYPE.DeathMatchMissionClear:
		case fcE_QUEST_TYPE.DeathMatchWin:
		case fcE_QUEST_TYPE.WeeklyDeathMatchMissionClear:
			return fcSingleton<fcDataManager>.Instance._other_data.GetSubMissionRestrictionLevel(fcE_SUB_MISSION_TYPE.DeathMatch);
		case fcE_QUEST_TYPE.GoblinClear:
		case fcE_QUEST_TYPE.ImpKill:
			return fcSingleton<fcDataManager>.Instance._other_data.GetSubMissionRestrictionLevel(fcE_SUB_MISSION_TYPE.Treasure);
		default:
			return 0;
		}
	}
}
