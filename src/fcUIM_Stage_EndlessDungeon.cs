/*
 * Shows the endless dungeon stage: the recommended and current angel stone scores, the best step
 * and its clear time, the first-clear reward and the reward list. ChangePart plays the left panel
 * in, shows the stage confirm button and rebuilds every label from the selected mission and player
 * info. The step clear reward window is found in Awake and kept hidden until its button is
 * clicked. Back and ClosePart close that window before anything else, and CloseAni reverses the
 * panel and hides the confirm button.
 */
using System.Text;
using UnityEngine;

public class fcUIM_Stage_EndlessDungeon : fcUIPart
{
	#region UI_Name
	const string _btn_enter = "Btn_Enter";
	const string _btn_tip = "Btn_Tip";
	const string _btn_reward_info = "Btn_RewardInfo";
	const string _btn_ranking = "Btn_Ranking";
	#endregion

	#region Private Member Variables
	/// <summary>
	/// Shown when the selected mission's index is at or below the best step reached.
	/// </summary>
	GameObject _complete;

	fcUITween _tween_left;
	fcUIM_EndlessDungeon_RewardWindow _reward_window;

	fcUIM_Reward_UI _reward;
	#endregion

	#region Unity
	void Awake()
	{
		fcUIEventButton.EventClick(gameObject, _btn_enter, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _btn_tip, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _btn_reward_info, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _btn_ranking, fcE_SOUND_TYPE.Button);

		fcGameObject.FindComponent<fcUIM_Reward_UI>(gameObject, "RewardUI", ref _reward);
		fcGameObject.FindComponent<fcUIM_EndlessDungeon_RewardWindow>(gameObject, "RewardListWindow", ref _reward_window);
		// Starts hidden, and only the reward info button shows it.
		_reward_window.gameObject.SetActive(false);

		_complete = fcGameObject.FindChild(gameObject, "Complete");

		GameObject ui_left = fcGameObject.FindChild(gameObject, "UI_Left");
		GameObject go_ani_left = fcGameObject.FindChild(ui_left, "Ani");
		// Uses the existing tween or adds one, so the tween is never null after Awake.
		_tween_left = go_ani_left.GetComponent<fcUITween>();
		if ( _tween_left == null )
		{
			_tween_left = go_ani_left.AddComponent<fcUITween>();
		}
	}
	#endregion

	#region private functions
	void ResetUILabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Count_Label", fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._stamina_value.ToString(), false);
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Title_Label", fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data.p_name, false);
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "SubTitle_Label", "GT_EndlessDungeon_Desc");
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "MyReward_Label", "GT_Mission_Step_First_Clear_Info");
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Reward_Label", "GT_Reward_Items");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_reward_info, "GT_StepClearReward");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_enter, "GT_Enter");

		int my_angel_point = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.GetAngleStoneScore();

		fcGameText.Reset();

		fcGameText.Append(fcSingleton<fcGameText>.Instance.GetText("GT_AngelStone_Score") + " : ");
		// A score at or below the recommendation turns only the recommendation text red. For
		// example, 5000 against a recommendation of 5000 is still red.
		if ( my_angel_point <= fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._recommend_angelstone_point )
		{
			fcGameText.Append("[ff0000]");
		}
		fcGameText.Append(fcSingleton<fcGameText>.Instance.GetText("GT_EndlessDungeonTip_Recommend"));
		if ( my_angel_point <= fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._recommend_angelstone_point )
		{
			fcGameText.Append("[-]");
		}
		// The placeholder is filled after the color tags are added, so the comma-formatted number
		// sits inside the red span.
		fcGameText.Replace("{AngleStonePoint}", fcSingleton<fcGameText>.Instance.GetNumberComma(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._recommend_angelstone_point));
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "RecommendRating_Label", fcGameText.p_temp_text, false);

		fcGameText.Reset();
		// Reuses the recommendation template, but fills it with the player's own score.
		fcGameText.Append(fcSingleton<fcGameText>.Instance.GetText("GT_EndlessDungeonTip_My") + " : " + fcSingleton<fcGameText>.Instance.GetText("GT_EndlessDungeonTip_Recommend"));
		fcGameText.Replace("{AngleStonePoint}", fcSingleton<fcGameText>.Instance.GetNumberComma(my_angel_point));
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "MyASScore_Label", fcGameText.p_temp_text, false);

		string clear_time = string.Empty;
		// With no step cleared, the label is set to an empty string, so text from an earlier
		// mission is cleared.
		if ( fcSingleton<fcPlayerInfo>.Instance.p_endless_dungeon_step > 0 )
		{
			clear_time += "[00ff00]" + fcSingleton<fcGameText>.Instance.GetText("GT_High_Step") + ": " + fcSingleton<fcPlayerInfo>.Instance.p_endless_dungeon_step;
			clear_time += "\n" + fcSingleton<fcGameText>.Instance.GetText("GT_ClearTime") + ": " + fcSingleton<fcGameText>.Instance.GetTimeString(fcSingleton<fcPlayerInfo>.Instance.p_endless_dungeon_clear_time);
		}
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "ClearTime_Label", clear_time, false);
	}

	public override void ChangePart()
	{
		_tween_left.Forward();
		fcSingleton<fcUIManager>.Instance.p_stage_ui.p_confirm.Show(true);
		ResetUILabel();
		// Index below step + 1 means the index is at or below the best step. With a best step of
		// 3, mission 3 shows as complete and mission 4 does not.
		_complete.SetActive(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_index < fcSingleton<fcPlayerInfo>.Instance.p_endless_dungeon_step + 1);

		fcRewardData rd = new fcRewardData(fcE_REWARD_TYPE.None, 0, 0);
		// The reward label is written only when the lookup succeeds. Otherwise it keeps its
		// earlier text.
		if ( fcSingleton<fcDataManager>.Instance._other_data.GetEndlessDungeonClearReward(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_data_character._character_type, fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._key, ref rd) == true )
		{
			fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "ClearReward_Value", fcSingleton<fcUIManager>.Instance.SetRewardItemUI(rd, fcGameObject.FindChild(gameObject, "Reward")), false);
		}

		_reward.Init(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._sub_mission_type, fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data);
	}

	public override void ClosePart()
	{
		if ( _reward_window != null && _reward_window.gameObject.activeSelf )
		{
			_reward_window.Close();
		}
	}
	#endregion

	#region Event_Click
	void Event_Click(string strName)
	{
		if ( _btn_tip == strName )
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(fcSingleton<fcGameText>.Instance.GetText("GT_Help_Tip_AngelStone"));

			string find_index = string.Empty;
			// The bound is inclusive, so a maximum grade of 3 fills {Value_0} through {Value_3},
			// each with that grade's point rate.
			for ( int i = 0; i <= fcSingleton<fcDataManager>.Instance._other_data._max_skill_grade; ++i )
			{
				find_index = "{Value_" + i.ToString() + "}";
				sb.Replace(find_index, fcSingleton<fcDataManager>.Instance._other_data.GetEndlessDungeonAngelstonePointRate(i).ToString());
			}


			fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(sb.ToString(), string.Empty);
		}
		else if ( _btn_reward_info == strName )
		{
			_reward_window.gameObject.SetActive(true);
			_reward_window.Show();
		}
		else if ( strName == _btn_ranking )
		{
			// The current UI type and part are saved before the ranking scene replaces them.
			fcSingleton<fcUIManager>.Instance.SetReservationScene((fcE_UI_TYPE)fcSingleton<fcUIManager>.Instance.m_iCurUIType, fcSingleton<fcUIManager>.Instance.m_iCurPart);
			fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Ranking, (int)fcE_UI_PART.None);
			fcSingleton<fcUIManager>.Instance.p_ranking_ui.SelectRanking(fcE_RANKING_TYPE.EndlessDungeonTotal);
		}
	}
	#endregion

	#region define
	public void CloseAni()
	{
		// The empty callback means closing changes no scene. The confirm button and mission info
		// are then closed without waiting for the animation.
		_tween_left.Reverse(() => { });

		fcSingleton<fcUIManager>.Instance.p_stage_ui.p_confirm.Show(false);
		fcSingleton<fcUIManager>.Instance.p_stage_ui.p_mission_info.Onback();
	}

	public override bool OnBack()
	{
		// Back closes the reward window first, then defers to mission info, then closes the stage
		// mission.
		if ( _reward_window != null && _reward_window.gameObject.activeSelf )
		{
			_reward_window.Close();
			return true;
		}

		if ( fcSingleton<fcUIManager>.Instance.p_stage_ui.p_mission_info.Onback() )
			return true;

		if ( p_scene.p_cur_part == (int)fcE_UI_PART.EndlessDungeon && gameObject.activeSelf )
		{
			fcSingleton<fcUIManager>.Instance.p_stage_ui.p_mission.CloseAni();
			return true;
		}
		return false;
	}
	#endregion
}
