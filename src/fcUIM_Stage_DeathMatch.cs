/*
 * Runs the death match lobby: entering a match, rankings, the season reward, the reward list and
 * the shop. ChangePart asks the server for match info, but at most once per ten seconds of time
 * counted in Update. The server's reply comes back through UpdateLabel, which writes season time,
 * win rate, placement progress and rank. The reward flag on the player info decides whether the
 * get-reward marker and dialogs appear, and SetReward sets it to 1 after a claim. Entering runs a
 * chain of checks, then opens skill selection, whose confirm callback creates the party.
 */
using UnityEngine;

public class fcUIM_Stage_DeathMatch : fcUIPart
{
	#region UI_Name
	const string _btn_enter = "Btn_Enter";
	const string _btn_rank = "Btn_Ranking";
	const string _btn_get_reward = "Btn_GetReward";
	const string _btn_reward_info = "Btn_RewardInfo";
	const string _btn_shop = "Btn_Shop";
	const string _btn_tip = "Btn_Tip";
	#endregion

	#region Private Member Variables
	/// <summary>
	/// Seconds since the last info request. It starts far above the 10 second threshold, so the
	/// first ChangePart always sends a request.
	/// </summary>
	float _acc_time = 1000.0f;
	GameObject _go_get_reward;
	fcUITween _tp;

	/// <summary>
	/// Created lazily on the first reward info click, so every use checks it for null first.
	/// </summary>
	fcUIM_WorldBoss_RewardWindow _reward_window;

	int _prev_rank;
	#endregion

	#region Property
	public int p_prev_rank { get { return _prev_rank; } }
	#endregion

	#region Unity
	void Awake()
	{
		fcUIEventButton.EventClick(gameObject, _btn_enter, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _btn_rank, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _btn_reward_info, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _btn_shop, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _btn_get_reward, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _btn_tip, fcE_SOUND_TYPE.Button);
		
		_go_get_reward = fcGameObject.FindChild(gameObject, "Is_GetReward");
		_go_get_reward.SetActive(false);

		fcGameObject.FindComponent<fcUITween>(gameObject, "Ani", ref _tp, true);

		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "lbl_Tip", "GT_DeathMatch_Desc");

		ResetUILabel();
		//effect
		fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.StageUIFire, fcGameObject.FindChild(gameObject, "Fire"), 50);
		fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.StageUIFire, fcGameObject.FindChild(gameObject, "Fire2"), 50);
	}

	void OnEnable()
	{
		// Plays the opening animation each time the object is enabled.
		_tp.Forward();
	}
	#endregion

	#region define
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

		if ( p_scene.p_cur_part == (int)fcE_UI_PART.DeathMatch && gameObject.activeSelf )
		{			
			fcSingleton<fcUIManager>.Instance.p_stage_ui.p_mission.CloseAni();
			return true;
		}
		return false;
	}

	public override void ChangePart()
	{
		// Throttles requests. For example, reopening 4 seconds after a request sends nothing,
		// while reopening after 12 seconds sends one and resets the counter.
		if ( _acc_time >= 10.0f )
		{
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.DeathMatchInfoReq();
			_acc_time = 0.0f;
		}

		if ( _reward_window != null )
		{			
			_reward_window.gameObject.SetActive(false);
		}

		// The marker is shown only while the reward type is 0. UpdateLabel later updates it from
		// the server's rewarded field.
		_go_get_reward.SetActive(fcSingleton<fcPlayerInfo>.Instance.p_death_match_reward_type == 0);

		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Count_Label", fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._stamina_value.ToString(), false);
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
		if ( _btn_rank == strName)
		{
            // The no-argument reservation call comes before the scene change, so the reservation
            // is in place before the ranking UI opens.
            fcSingleton<fcUIManager>.Instance.SetReservationScene();
			fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Ranking, (int)fcE_UI_PART.None);
			fcSingleton<fcUIManager>.Instance.p_ranking_ui.SelectRanking(fcE_RANKING_TYPE.DeathMatchTotal);
		}
		else if ( _btn_get_reward == strName )
		{
			if ( fcSingleton<fcPlayerInfo>.Instance.p_death_match_reward_type == 0 ) // 보상을 아직 받지 않았음
            {
				string level = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_SMITHING_REINFORCE_LEVEL");
				level = level.Replace("{level}", fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level.ToString());
				string char_type = fcSingleton<fcGameText>.Instance.GetText("GT_CHARACTER_TYPE_" + fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_character_type);
				
				// Fills the {name} token with the hero level text and the class text, joined by a
				// space. The result is then read back from p_temp_text for the dialog.
				fcGameText.Replace("GT_DeathMatch_Check_Reward", "{name}", level + " " + char_type);

				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK_CANCEL, (fcE_MESSAGE_BOX_CONFIRM_TYPE type) =>
				{
					if ( type == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK )
					{
						// The request is sent only on OK; cancel does nothing.
						fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.GetDeathMatchRewardReq();
					}
				});
			}
			else if ( fcSingleton<fcPlayerInfo>.Instance.p_death_match_reward_type == 2 ) // 보상 받을 수 없음
            {
				fcGameText.SetText("GT_DeathMatch_Reward_Not_Enough_Match_Count");
				((fcUIG_BoxBase)fcSingleton<fcUIManager>.Instance.p_message_box).ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK, null);
			}
            else
            {
				((fcUIG_BoxBase)fcSingleton<fcUIManager>.Instance.p_message_box).ShowMessageFromGameText("GT_Not_Get_Message", fcE_MESSAGE_BOX_TYPE.OK, null);
			}
		}
		else if ( _btn_reward_info == strName )
		{
			if ( _reward_window == null )
			{
				// Parented under the tween's object, so it appears inside the animated panel.
				_reward_window = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_WorldBoss_RewardWindow>(_tp.gameObject.transform, "UIM_WorldBoss_RewardWindow");
			}

			_reward_window.gameObject.SetActive(true);
			_reward_window.SetData();
			fcSingleton<fcUIManager>.Instance.p_titlebar.AssetCollider(false);
		}
		else if ( _btn_shop == strName )
		{
			// The current UI type and part are saved before ChangeScene replaces them.
			fcSingleton<fcUIManager>.Instance.SetReservationScene((fcE_UI_TYPE)fcSingleton<fcUIManager>.Instance.m_iCurUIType, fcSingleton<fcUIManager>.Instance.m_iCurPart);
			fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Shop, (int)fcE_UI_PART.None);
			fcSingleton<fcUIManager>.Instance.p_shop_ui.ChangeScene(fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.DeathMatch));
		}
		else if ( _btn_enter == strName )
		{
			// Each guard returns without any message from this code: the settlement period, no
			// mission for death match, then the battle point check, then the stamina check or
			// purchase.
			if(fcSingleton<fcPlayerInfo>.Instance.IsMissionCalculationTime(fcE_RANKING_TYPE.DeathMatchTotal) == true)
            {
				return;
			}

			fcDataInfoMission mission = fcSingleton<fcDataManager>.Instance._other_data.GetMapKeyByHeroLevelOne(fcE_SUB_MISSION_TYPE.DeathMatch, 0);
			if ( mission == null )
				return;

			if ( fcSingleton<fcPlayerInfo>.Instance.CheckBattlePoint(mission) == false )
				return;

			if(fcSingleton<fcPlayerInfo>.Instance.CheckStaminaAndPurchase(mission) == false)
				return;

			if ( fcSingleton<fcDataManager>.Instance._other_data.IsDeathmactOpenTime(fcSingleton<fcPlayerInfo>.Instance.p_server_utc) )
			{
				// The mission must be stored first, because the callback below reads it back
				// through p_select_mission_data.
				fcSingleton<fcPlayerInfo>.Instance.SetMissionInfo(mission);

				// The party request is sent only after skill selection is confirmed, and the
				// selection panel is hidden first.
				fcSingleton<fcUIManager>.Instance.p_select_skill.Show( true, mission._deck_type, () =>
				{
					fcSingleton<fcUIManager>.Instance.p_select_skill.Show(false, fcE_DECK_TYPE.None);

					fcSingleton<fcPartyManager>.Instance.p_party_info._mission = fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data;

					fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.Packet_CreateDeathMatchPartyReq();
				});
			}
			else
			{
				((fcUIG_BoxBase)fcSingleton<fcUIManager>.Instance.p_message_box).ShowMessageFromGameText("GT_Deathmatch_Enter_Rank_Message", fcE_MESSAGE_BOX_TYPE.OK, null);
			}
		}
		else if ( strName == _btn_tip )
		{
			fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(fcSingleton<fcGameText>.Instance.GetText("GT_Help_Tip_Contents_DeathMatch"), string.Empty);
		}
	}

	public void Click_Enter()
	{
		Event_Click(_btn_enter);
	}
	#endregion

	#region private functions
	void ResetUILabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_shop, "GT_ShopName_" + fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.DeathMatch).ToString());
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_rank, "GT_Ranking");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_get_reward, "GT_GetReward");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_reward_info, "GT_RewardList");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_enter, "GT_DeathMatch_Enter_Normal");

		GameObject labels = fcGameObject.FindChild(gameObject, "Labels");
		fcSingleton<fcUIManager>.Instance.SetUILabel(labels, "lbl_Title", "GT_DeathMatch_Title", true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(labels, "lbl_RankingInfo", "GT_DeathMatch_Reader_Ranking_Info", true);
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_enter, "GT_Enter");
	}

	public void UpdateLabel(fcPacket_DeathMatchInfoAck ack)
	{
		GameObject labels = fcGameObject.FindChild(gameObject, "Labels");
		if ( ack.remain_seconds > 0 )
		{
			// Rounds down to a whole minute before formatting, for example 3725 seconds becomes
			// 3720.
			string str_time = fcSingleton<fcGameText>.Instance.GetOnePartTimeString(ack.remain_seconds - ack.remain_seconds % 60);
			fcGameText.Replace("GT_DeathMatch_Season_End_Time", "{n}", str_time);
			fcSingleton<fcUIManager>.Instance.SetUILabel(labels, "lbl_SeasonEnd", fcGameText.p_temp_text, false);
		}
		else
		{
			fcGameText.Replace("GT_DeathMatch_Season_End_Time", "{n}", "0");
			fcSingleton<fcUIManager>.Instance.SetUILabel(labels, "lbl_SeasonEnd", fcGameText.p_temp_text, false);
		}
		// Win rate is wins over total matches, and stays 0 when no match has been played. For
		// example, 7 wins in 9 matches gives 0.777, which truncates to 77.
		fcGameText.Replace("GT_DeathMatch_Win_Rate", "{n}", ack.win_count.ToString());
		float r = 0f;
		if ( ack.total_match_count > 0 )
		{
			r = (float)ack.win_count / (float)ack.total_match_count;
		}
		fcGameText.Replace("{r}", ((int)( r * 100f )).ToString());
		fcSingleton<fcUIManager>.Instance.SetUILabel(labels, "lbl_WinRate", fcGameText.p_temp_text, false);

		_go_get_reward.SetActive(ack.rewarded == 0);

		// While placement matches remain, the rating label shows placement progress out of the
		// configured count, the rank shows "-" and the tip is shown.
		if ( ack.remain_placement_match_count > 0 )
		{
			fcGameText.Replace("GT_DeathMatch_Placement_Game", "{n}", ack.remain_placement_match_count.ToString());
			fcGameText.Replace("{max}", fcSingleton<fcDataManager>.Instance._other_data._deathmacth_placement_game_count.ToString());
			fcSingleton<fcUIManager>.Instance.SetUILabel(labels, "lbl_Rating", fcGameText.p_temp_text, false);
			fcSingleton<fcUIManager>.Instance.SetUILabel(labels, "lbl_Rank", "-", false);

			fcSingleton<fcUIManager>.Instance.SetGameObjectActive(labels, "lbl_Tip", true);
		}
		else
		{
            fcSingleton<fcUIManager>.Instance.SetGameObjectActive(labels, "lbl_Tip", false);

			fcSingleton<fcUIManager>.Instance.SetUILabel(labels, "lbl_Rating", ack.rating.ToString(), false);
			// Ranks up to the configured threshold are shown as the rank number. Others show a top
			// percentage rounded up: rank 151 of 1000 gives 15.1, shown as 16.
			if ( ack.rank <= fcSingleton<fcDataManager>.Instance._other_data._ranking_persent_value )
			{
				fcGameText.Replace("GT_DeathMatch_Rank", "{n}", ack.rank.ToString());
			}
			else
			{
				float r_n = (float)ack.rank / (float)ack.total_join_count * 100f;
				fcGameText.Replace("GT_Rank", "{Value}", Mathf.Ceil(r_n).ToString());
			}
			fcSingleton<fcUIManager>.Instance.SetUILabel(labels, "lbl_Rank", fcGameText.p_temp_text, false);
		}
	}

	/// <summary>
	/// Builds a 12-hour clock string. For example, 15 and 5 give the PM text, then "03 : 05". Hour
	/// 12 stays 12 and is marked PM.
	/// </summary>
	string GetTimeString(int hour, int minute)
	{
		string time_txt = string.Empty;
		if ( hour >= 12 )
		{
			time_txt = fcSingleton<fcGameText>.Instance.GetText("GT_PM");
		}
		else
		{
			time_txt = fcSingleton<fcGameText>.Instance.GetText("GT_AM");
		}
		time_txt += " ";

		if ( hour > 12 && hour < 24 )
		{
			hour -= 12;
		}
		else if ( hour == 24 )
		{
			hour = 0;
		}
		time_txt = time_txt + hour.ToString("D2") + " : " + minute.ToString("D2");
		return time_txt;
	}

	void _CheckStartBattle()
	{
		fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_StartBattleReq(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._key, false);
	}

	public void SetReward()
	{
		fcSingleton<fcUIManager>.Instance.p_titlebar.AssetCollider(false);
		// Marks the reward as claimed, so the marker hides and later clicks go to the final branch
		// of the reward dialog.
		fcSingleton<fcPlayerInfo>.Instance.p_death_match_reward_type = 1;
		_go_get_reward.SetActive(false);
	}
	#endregion

	#region unity
	void CloseSceneMove(bool close_by_mission = false)
	{
		// The world map scene change runs only after the reverse animation, and only when
		// close_by_mission is false. CloseAni passes true.
		_tp.Reverse(() =>
		{
			if ( close_by_mission == false )
			{
				fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, (int)fcE_UI_PART.WorldMap);
			}
		});
	}

	public void CloseAni()
	{
		fcSingleton<fcUIManager>.Instance.p_stage_ui.p_mission_info.Onback();
		CloseSceneMove(true);
	}
	#endregion

	#region Main Update
	void Update()
	{
		// Counts only while this component is updating, so the ten second throttle covers time
		// spent with the part active.
		_acc_time += Time.deltaTime;
	}

	public void SetRemainTime(ulong second)
	{
		// A zero remaining time shows the plain claim label. Otherwise the label shows the
		// remaining time in short form.
		if ( second <= 0 )
		{
			fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_get_reward, "GT_GetReward");
		}
		else
		{
			fcGameText.SetText("GT_Remain_Time");
			fcGameText.Replace("{Time}", fcSingleton<fcGameText>.Instance.GetTimeShortString(second));
			fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_get_reward, fcGameText.p_temp_text, false);
		}
	}
	#endregion
}
