/*
 * Runs the guild match entry screen. SetGuildInfo fills the match window times, the two guilds'
 * names, flags, emblems, member counts and points. UpDateProgressBar counts down to the _EndTime
 * stored there. SetMeemberList sends member data to the own or enemy scroll list. Member rows call
 * ShowPopup, and the popup's info button requests that player's hero info through _search_no.
 */
using System;
using UnityEngine;

public class fcUIM_GuildMatch_EnterGame : MonoBehaviour
{
	private const string _member_list_btn = "MemberList_Btn";
	private const string _enter_mission_btn = "EnterMission_Btn";
	private const string _popup_info = "Btn_Info";
	private const string _popup_bg = "TouchCollider";
	private const string _reward_btn = "HeroKillReward_Btn";

	private UnityEngine.GameObject _go_popup;
	/// <summary>
	/// The four parts of the guild emblem, found under Icon_01 to Icon_04.
	/// </summary>
	private UITexture[] _icon = new UITexture[4];
	private UITexture _flag;
	private UITexture[] _enemy_icon = new UITexture[4];
	private UITexture _enemy_flag;
	private UISlider _progress_bar;
	private DateTime _EndTime;
	protected fcUITween _ts;
	private fcUIM_GuildMatch_EnterPlayer_Scrollview _scr;
	private fcUIM_GuildMatch_EnterPlayer_Scrollview _enemy_scr;
	private fcUIM_GuildMatch_RewardWindow _reward_window;
	/// <summary>
	/// The player number for the open popup. Zero means none, and the info button then sends no
	/// request.
	/// </summary>
	private ulong _search_no = 0;

	public GameObject p_go_popup
	{
		get
		{
			return _go_popup;
		}
		set
		{
			_go_popup = value;
		}
	}

	public fcUIM_GuildMatch_EnterPlayer_Scrollview p_scr
	{
		get { return _scr; }
		set { _scr = value; }
	}

	public fcUIM_GuildMatch_EnterPlayer_Scrollview p_enemy_scr
	{
		get { return _enemy_scr; }
		set { _enemy_scr = value; }
	}

	public fcUIM_GuildMatch_RewardWindow p_reward_window
	{
		get { return _reward_window; }
		set { _reward_window = value; }
	}

	private void Awake()
	{
		fcUIEventButton.EventClick(gameObject, _member_list_btn, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _enter_mission_btn, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _popup_info, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _popup_bg, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _reward_btn, fcE_SOUND_TYPE.Button);

		_go_popup = fcGameObject.FindChild(gameObject, "GuildMatch_Popup");
		_go_popup.SetActive(false);

		fcGameObject.FindComponent(gameObject, "ScrollView", out _scr);  
		fcGameObject.FindComponent(gameObject, "Enemy_ScrollView", out _enemy_scr); 
		fcGameObject.FindComponent(gameObject, "Tween", out _ts,true); 
		fcGameObject.FindComponent(gameObject, "ProgressBar", out _progress_bar);  
		// The bar starts full until the first UpDateProgressBar call.
		_progress_bar.value = 1f;
		fcGameObject.FindComponent(gameObject, "RewardListWindow", out _reward_window);

		// Stays hidden until the reward button is pressed.
		_reward_window.gameObject.SetActive(false);

		ResetUILabel();
	}

	public void ResetUILabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _member_list_btn, "GT_GuildMatch_MemberList", true);
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _enter_mission_btn, "GT_Enter", true);
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _popup_info, "GT_Guild_InfoView", true);
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _reward_btn, "GT_GuildMatch_HeroKill_Reward", true);
	}

	private void Event_Click(string strName)
	{
		if(strName == _member_list_btn)
		{
			fcSingleton<fcUIManager>.Instance.p_stage_ui.p_guild_match.ReqMemberList();
		}
		else if(strName == _enter_mission_btn)
		{
			// Entering first opens skill selection for the GuildMatch deck. The enter request is
			// sent only from its callback.
			fcSingleton<fcUIManager>.Instance.p_select_skill.Show(true, fcE_DECK_TYPE.GuildMatch, 
			                                                      delegate
			{
				fcSingleton<fcNetManager>.Instance.m_packetHandler_GuildMatch.Packet_EnterGuildWarReq();
			});
		}
		else if(strName == _reward_btn)
		{
			_reward_window.Show();
		}

		else if(strName == _popup_info)
		{
			// The info request is sent only when a player is chosen. The popup closes either way.
			if(_search_no > 0 )
			{
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_GetHeroInfoReq(_search_no, 0, fcE_HERO_INFO_TYPE.Normal, fcE_PLAYER_INFO_TYPE.InfoPopup);
			}

			ClosePopup();
		}
		else if(strName == _popup_bg)
		{
			ClosePopup();
		}

	}

	public void SetBottomUI(ulong time)
	{
		fcGameText.SetText("GT_GuildMatch_EnterTime_Contents");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, "BottomContents_Label", fcGameText.p_temp_text);
	}

	public void SetGuildInfo()
	{
		UpDateProgressBar();
		fcSingleton<fcUIManager>.Instance.p_titlebar.SetStaminaInfo(fcE_STAMINA_TYPE.None, null);

		fcGameText.SetText("GT_GuildMatch_EnterTime_Contents");
		// The window starts at the stored wait time and ends play-time minutes later. For example,
		// a play time of 30 adds 1800 seconds.
		DateTime now = fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guildmatch_wait_time;
		fcGameText.Replace("{Time}" , fcSingleton<fcGameText>.Instance.GetDateYMDW(now,false,true));
		now = now.AddSeconds((int)fcSingleton<fcDataManager>.Instance._other_data._guildmatch_play_time*60);
		fcGameText.Replace("{Time2}" , fcSingleton<fcGameText>.Instance.GetDateYMDW(now,false,true));
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "BottomContents_Label",fcGameText.p_temp_text);
		_EndTime = now;

		fcOtherData.fcGuildMatchStage stage_info = fcSingleton<fcDataManager>.Instance._other_data.p_guildmatch_stage_info;

		fcOtherData.fcGuildMatchMapInfo map_data = null;
		// With no map for the guild's continent key, the method returns here and the guild labels
		// below are left unchanged.
		if (fcSingleton<fcDataManager>.Instance._other_data.p_guildmatch_map_info.TryGetValue(fcSingleton<fcPlayerInfo>.Instance.p_guild_info._continent_key,out map_data) == false)
			return;

		// The chosen mission is stored in the player info for the entry that follows.
		fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMission>(map_data._guildmatch_key,fcE_DATAINFO_TYPE.Mission);

		if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data == null)
			return;

		// Both sides first show "0 / stage count" and 0 points, so a side with no battle entry
		// still shows zeros.
		fcGameText.SetText("GT_Involved_Member");
		fcGameText.Append(" : " + 0 + " / " + stage_info._count.ToString());
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Member_Label", fcGameText.p_temp_text);
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Point_Label", fcSingleton<fcGameText>.Instance.GetNumberComma(0));

		fcGameText.SetText("GT_Involved_Member");
		fcGameText.Append(" : " + 0 + " / " + stage_info._count.ToString());
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Enemy_Member_Label", fcGameText.p_temp_text);
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Enemy_Point_Label", fcSingleton<fcGameText>.Instance.GetNumberComma(0));

		// Entries with guild_no of zero or less are skipped. The own guild's entry fills the own
		// labels and any other entry fills the enemy labels. If more than one other entry exists,
		// the last one wins.
		foreach(GuildWarBattleInfo data in fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guildmatch_battle_info.Values)
		{
			if(data.guild_no <= 0)
				continue;

			if(data.guild_no == fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no)
			{
				fcGameText.SetText("GT_Involved_Member");
				fcGameText.Append(" : " + data.player_count + " / " + stage_info._count.ToString());
				fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Member_Label", fcGameText.p_temp_text);
				fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Point_Label", fcSingleton<fcGameText>.Instance.GetNumberComma(data.point));
			}
			else
			{
				fcGameText.SetText("GT_Involved_Member");
				fcGameText.Append(" : " + data.player_count + " / " + stage_info._count.ToString());
				fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Enemy_Member_Label", fcGameText.p_temp_text);
				fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Enemy_Point_Label", fcSingleton<fcGameText>.Instance.GetNumberComma(data.point));
			}
		}



		GuildWarOpponent enemy_info = fcSingleton<fcPlayerInfo>.Instance.p_guild_info._enemy_guild_info;
		// The enemy name, flag and emblem are updated only when enemy info exists.
		if(enemy_info != null)
		{
			for ( int icon_index = 0; icon_index < 4; icon_index++ )
			{
				fcGameObject.FindComponent(gameObject, string.Format("Enemy_Icon_0{0}",(icon_index+1)), out _enemy_icon[icon_index]);  
			}

			fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Enemy_GuildName_Label", fcNetManager.ConvertString(enemy_info.guild_name));
			fcGameObject.FindComponent(gameObject, "Enemy_Flag", out _enemy_flag);  
			fcSingleton<fcUIManager>.Instance.SetFlagDataUI(_enemy_flag, (int)enemy_info.guild_nation_code);
			fcSingleton<fcUIManager>.Instance.SetGuildIcon(_enemy_icon, enemy_info.guild_symbol.symbol);
		}

		for ( int icon_index = 0; icon_index < 4; icon_index++ )
		{
			fcGameObject.FindComponent(gameObject, string.Format("Icon_0{0}",(icon_index+1)), out _icon[icon_index]);  
		}
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "GuildName_Label", fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_name);
		fcGameObject.FindComponent(gameObject, "Flag", out _flag);  
		fcSingleton<fcUIManager>.Instance.SetFlagDataUI(_flag, (int)fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_info.public_info.nation_code);
		fcSingleton<fcUIManager>.Instance.SetGuildIcon(_icon, fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_info.public_info.symbol.symbol);

		// A refresh closes an open popup and clears the chosen player.
		if(_go_popup != null && _go_popup.activeSelf == true)
		{
			_search_no = 0;
			ClosePopup();
		}
	}

	/// <summary>
	/// Compares the packet's guild number with the player's guild to choose the list.
	/// </summary>
	public void SetMeemberList(fcPacket_GetGuildWarInfoBattleMembersAck data)
	{
		if(data.guild_no == fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no)
		{
			_scr.CreateMemberList(data.guild_war_member_count,data.guild_war_members);
		}
		else
		{
			_enemy_scr.CreateMemberList(data.guild_war_member_count,data.guild_war_members);
		}
	}

	/// <summary>
	/// The bar value is the remaining seconds divided by the total play seconds. For example, 900
	/// seconds left of 1800 gives 0.5. Once time has run out, the bar is still set but the time
	/// label is not updated.
	/// </summary>
	public void UpDateProgressBar()
	{
		TimeSpan span = _EndTime - DateTime.Now;
		int ftime = (int)fcSingleton<fcDataManager>.Instance._other_data._guildmatch_play_time*60;
		int time = (int)span.TotalSeconds;
		
		float check_time = (float)time / (float)ftime;
		
		_progress_bar.value = check_time;
		
		if (span.TotalSeconds <= 0)
			return;
		
		string check = fcSingleton<fcGameText>.Instance.GetTimeString(span.TotalSeconds);
		fcGameText.SetText("GT_Remain_Time");
		fcGameText.Replace("{Time}" , check);
		
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Time_Label",fcGameText.p_temp_text);
	}

	/// <summary>
	/// Opens the popup for a player. The name passed in is shown as it is.
	/// </summary>
	public void ShowPopup(string name,ulong player_no)
	{
		_go_popup.SetActive(true);
		_search_no = player_no;

		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "NickName_Label", name);

		if(_ts != null)
		{
			_ts.Forward(null);
		}
	}

	public void ClosePopup()
	{
		if(_ts != null)
		{
			// The popup is hidden only after the reverse tween finishes.
			_ts.Reverse(delegate{
				_go_popup.SetActive(false);
			});
		}
	}
}
