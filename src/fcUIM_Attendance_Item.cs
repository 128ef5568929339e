/*
 * Draws one day cell of a monthly attendance board. Awake hides the today, full and check overlays
 * and caches the count label. SetData then fills in the reward and the day number, and compares
 * the day with the player's attendance count to decide which overlays to show. Clicking the
 * background opens the reward's contents once SetData has stored a reward.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Attendance_Item : MonoBehaviour
{
	//============================================================
	//Define
	//============================================================
	const string _info = "BG";
	//============================================================
	//Local	Value
	//============================================================	
	fcRewardData _reward;
	
	/// <summary>
	/// Day number label, recoloured and raised when the cell is the current day.
	/// </summary>
	UILabel _count;
	//============================================================
	//============================================================
	//============================================================
	//============================================================
	public fcRewardData p_reward
	{
		get { return _reward; }
		set { _reward = value; }
	}
	//============================================================
	void Awake()
	{
		// Event_Click receives the clicked name, and only the "BG" child is handled there.
		fcUIEventButton.EventClick(gameObject, _info, fcE_SOUND_TYPE.Button);
		
		fcGameObject.FindChild(gameObject, "FullBG").SetActive(false);
		fcGameObject.FindChild(gameObject, "Check").SetActive(false);
		fcGameObject.FindChild(gameObject, "TodayBG").SetActive(false);
		fcGameObject.FindComponent<UILabel>(gameObject, "Count_Label", ref _count);
	}
	//==============================================================================================================
	void Event_Click(string strName)
	{
		if (strName == _info)
		{
			if (_reward != null)
			    _reward.ShowContents();
		}
	}
	//============================================================
	public void SetData(int count, List<fcRewardData> Data)
	{
		// Only the first reward is shown, so Data must hold at least one entry.
		_reward = Data[0];
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Value_Label", fcSingleton<fcUIManager>.Instance.SetRewardItemUI(_reward, fcGameObject.FindChild(gameObject, "Reward")
		                                                                                                                           , false), false);
		
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Count_Label", count.ToString(), false);
		// Example with attendance count 5: the cell for day 5 is today, day 3 gets the full and
		// check marks, and day 7 stays plain.
		if (fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._attendance_count == count)
		{
			fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Count_Label", count.ToString(), false);
			_count.color = Color.yellow;
			_count.depth = 25;
			fcGameObject.FindChild(gameObject, "TodayBG").SetActive(true);
			
			// Registers this cell as the monthly part's selected item.
			fcSingleton<fcUIManager>.Instance.p_reward_ui.part_attendance_monthly.p_select_item = this;
			
			// Today's cell is marked collected only once today's attendance is done.
			if (fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._is_attendance)
			{
				GetItemUI();
			}
		}
		else if (fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._attendance_count >= count)
		{
			GetItemUI();
		}
	}
	//============================================================
	//==============================================================================================================
	public void GetItemUI()
	{
		fcGameObject.FindChild(gameObject, "FullBG").SetActive(true);
		fcGameObject.FindChild(gameObject, "Check").SetActive(true);
	}
}
