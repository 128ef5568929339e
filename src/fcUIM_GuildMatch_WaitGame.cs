/*
 * Lobby panel for a guild match that sets the player's guild against the opposing guild and shows
 * a countdown bar and buttons for guild info, member list, buff list and entering the battle
 * mission. SetGuildInfo fills the labels from the player's guild data and the match map table, and
 * stores the battle mission as the selected mission that the enter button later reads back.
 * UpDateProgressBar recalculates the timer through _UpDateTimeInfo, which chooses the wait phase
 * or the battle zone phase by comparing the battle zone end time with the current time. The guild
 * info buttons leave for the guild scene in visit mode after reserving the current scene.
 */
using System;
using System.Linq;
using UnityEngine;

public class fcUIM_GuildMatch_WaitGame : MonoBehaviour
{
	/// <summary>
	/// Child button names, registered in Awake and compared in Event_Click.
	/// </summary>
	const string _guild_info_my = "GuildInfo_Btn";
	const string _guild_info_enemy = "EnemyGuildInfo_Btn";
	const string _member_list_btn = "MemberList_Btn";
	const string _enter_mission_btn = "EnterMission_Btn";
	const string _buff_btn = "BuffList_Btn";

	fcUIM_GuildMatch_BuffListWindow _buff_window;
	public fcUIM_GuildMatch_BuffListWindow p_buff_window { get { return _buff_window; } set { _buff_window = value; } }

	GameObject _go_my_guild;
	GameObject _go_enemy_guild;

	UITexture _flag;
	UITexture _enemy_flag;

	/// <summary>
	/// Four texture slots per guild, filled from the children Icon_01 to Icon_04 and passed
	/// together to SetGuildIcon.
	/// </summary>
	UITexture[] _icon = new UITexture[4];
	UITexture[] _enemy_icon = new UITexture[4];

	UISlider _progress_bar;

	/// <summary>
	/// Set from the opponent's data in SetGuildInfo. It stays 0 until then, and _GuildInfo ignores
	/// values of 0 or less, so the enemy info button does nothing before opponent data is present.
	/// </summary>
	long _enemy_guild_no;
	/// <summary>
	/// Length in seconds of the current phase; the progress ratio divides by it.
	/// </summary>
	int _max_time;

	GameObject _go_active_bg;

	/// <summary>
	/// End time of the current phase. _UpDateTimeInfo compares it with the previous value to skip
	/// rebuilding the bottom text when nothing changed.
	/// </summary>
	DateTime _match_time;

	void Awake()
	{
		fcUIEventButton.EventClick(gameObject, _guild_info_enemy, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _guild_info_my, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _member_list_btn, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _enter_mission_btn, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _buff_btn, fcE_SOUND_TYPE.Button);

		_go_my_guild = fcGameObject.FindChild(gameObject, "MyGuild");
		_go_enemy_guild = fcGameObject.FindChild(gameObject, "EnemyGuild");
		_go_active_bg = fcGameObject.FindChild(gameObject, "ActiveBg");

		fcGameObject.FindComponent<fcUIM_GuildMatch_BuffListWindow>(gameObject, "BuffListWindow", ref _buff_window);

		fcGameObject.FindComponent<UISlider>(gameObject, "ProgressBar", ref _progress_bar);
		// The bar starts empty, and the buff window stays hidden until Show is called.
		_progress_bar.value = 0.0f;
		_buff_window.gameObject.SetActive(false);
	}

	public void ResetUILabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _guild_info_my, "GT_Guild_InfoView");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _guild_info_enemy, "GT_Guild_InfoView");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _member_list_btn, "GT_GuildMatch_MemberList");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _enter_mission_btn, "GT_Enter");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _buff_btn, "GT_GuildMatch_BuffInfo");
	}

	void Event_Click(string strName)
	{
		if (strName == _guild_info_my)
			_GuildInfo(fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no);
		else if (strName == _guild_info_enemy)
			_GuildInfo(_enemy_guild_no);
		else if (strName == _buff_btn)
			_buff_window.Show();
		else if (strName == _member_list_btn)
		{
			fcSingleton<fcUIManager>.Instance.p_stage_ui.p_guild_match.ReqMemberList();
		}
		else if (strName == _enter_mission_btn)
		{
			// Entry stops silently when no mission is selected (SetGuildInfo sets it), when the
			// battle zone has already ended, or when CheckStartSingle refuses. A hero level that
			// is too low instead shows a message with the required entry level substituted for
			// {Value}.
			fcDataInfoMission p_data = fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data;
			if (p_data == null)
				return;

			if (fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guildmatch_battlezone_end_time < DateTime.Now)
				return;

			if (fcPlayerInfo.CheckStartSingle(p_data) == false){
				return;
			}

			if (p_data.CheckMissionEnterLevel(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level) == false)
			{
				fcGameText.SetText("GT_Mission_Message_01");
				fcGameText.Append("\n" + fcSingleton<fcGameText>.Instance.GetText("GT_Mission_Enter", true));
				fcGameText.Replace("{Value}", p_data._start_enter_level.ToString());

				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK);
				return;
			}

			// Skill selection opens with the mission's deck type. Its callback checks the end time
			// again because the player may confirm after the battle zone has closed, then sends
			// the start-battle request for the battle zone key mapped to the guild's continent;
			// without a map entry nothing is sent.
			fcSingleton<fcUIManager>.Instance.p_select_skill.Show(true, p_data._deck_type, delegate
			{

				if (fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guildmatch_battlezone_end_time < DateTime.Now)
					return;

				fcOtherData.fcGuildMatchMapInfo map_info;
				if (fcSingleton<fcDataManager>.Instance._other_data.p_guildmatch_map_info.TryGetValue(fcSingleton<fcPlayerInfo>.Instance.p_guild_info._continent_key, out map_info) == true)
				{
					fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_StartBattleReq(map_info._guildmatch_battlezone_key);
					return;
				}
			});
		}
	}

	/// <summary>
	/// The order matters: the current scene is reserved first, then the guild scene opens on the
	/// info part, and only then is visit mode set on the guild UI.
	/// </summary>
	void _GuildInfo(long guild_no)
	{
		if (guild_no <= 0)
			return;

		fcSingleton<fcUIManager>.Instance.SetReservationScene((fcE_UI_TYPE)fcSingleton<fcUIManager>.Instance.m_iCurUIType, fcSingleton<fcUIManager>.Instance.m_iCurPart);
		fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Guild, (int)fcE_UI_PART.GuildInfo);
		fcSingleton<fcUIManager>.Instance.p_guild_ui.SetSceneType(guild_no, true);
	}

	/// <summary>
	/// Rebuilds the whole lobby. Labels and the progress bar are refreshed before the early
	/// returns, so they still update when map or mission data is missing; without enemy data only
	/// the enemy's part is skipped.
	/// </summary>
	public void SetGuildInfo()
	{
		ResetUILabel();
		UpDateProgressBar();
		fcSingleton<fcUIManager>.Instance.p_titlebar.SetStaminaInfo(fcE_STAMINA_TYPE.GuildMatch);

		// 1. ³»°¡ ¼ÓÇÑ ±æµå
		// 2. ³»°¡ ¼ÓÇÑ ±æµå Á¤º¸
		fcOtherData.fcGuildMatchMapInfo map_info;
		if (fcSingleton<fcDataManager>.Instance._other_data.p_guildmatch_map_info.TryGetValue(fcSingleton<fcPlayerInfo>.Instance.p_guild_info._continent_key, out map_info) == false)
			return;

		// The mission is looked up by the battle zone key of the continent's map entry. Its
		// stamina cost is shown, and it becomes the selected mission that the enter button uses.
		fcDataInfoMission mission_info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMission>(map_info._guildmatch_battlezone_key, fcE_DATAINFO_TYPE.Mission);
		if (mission_info == null)
			return;

		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Stamina_Label", mission_info._stamina_value.ToString());

		fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data = mission_info;


		GuildWarOpponent guild_info = fcSingleton<fcPlayerInfo>.Instance.p_guild_info._enemy_guild_info;
		int buff;
		if (guild_info != null)
		{
			_enemy_guild_no = guild_info.guild_no;

			// ±æµå - »ó´ë±æµå
			for (int i = 0; i < 4; i++)
				fcGameObject.FindComponent<UITexture>(_go_enemy_guild, "Icon_0" + (i + 1), ref _enemy_icon[i]);

			fcSingleton<fcUIManager>.Instance.SetUILabel(_go_enemy_guild, "GuildName_Label", fcNetManager.ConvertString(guild_info.guild_name));
			fcSingleton<fcUIManager>.Instance.SetUILabel(_go_enemy_guild, "Win_Label", fcSingleton<fcGameText>.Instance.GetNumberComma(guild_info.guild_war_win_count));
			fcSingleton<fcUIManager>.Instance.SetUILabel(_go_enemy_guild, "Lose_Label", fcSingleton<fcGameText>.Instance.GetNumberComma(guild_info.guild_war_lose_count));
			fcGameObject.FindComponent<UITexture>(_go_enemy_guild, "Flag", ref _enemy_flag);
			fcSingleton<fcUIManager>.Instance.SetFlagDataUI(_enemy_flag, (int)guild_info.guild_nation_code);
			fcSingleton<fcUIManager>.Instance.SetGuildIcon(_enemy_icon, guild_info.guild_symbol.symbol);

			// Buff points default to 0 when the buff table has no entry for this guild. The label
			// shows the step that GetGuildMatchBuffInfo returns for those points, followed by the
			// raw points in parentheses; for 12 points it ends in (12).
			buff = 0;
			if (fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guildmatch_buff_info.ContainsKey(guild_info.guild_no) == true)
				buff = fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guildmatch_buff_info[guild_info.guild_no].buff_point;

			fcGameText.SetText("GT_GuildMatch_Use_Buff");
			fcGameText.Append(" : " + fcSingleton<fcGameText>.Instance.GetText("GT_Shop_Step", true));
			fcGameText.Replace("{Value}", fcSingleton<fcDataManager>.Instance._other_data.GetGuildMatchBuffInfo(buff).ToString());
			fcSingleton<fcUIManager>.Instance.SetUILabel(_go_enemy_guild, "Buff_Label", fcGameText.p_temp_text + "(" + buff + ")");
		}


		// ±æµå - ³»±æµå
		for (int i = 0; i < 4; i++)
			fcGameObject.FindComponent<UITexture>(_go_my_guild, "Icon_0" + (i + 1), ref _icon[i]);

		// The player's own record comes from _guildmatch_win and _guildmatch_lose, while the
		// opponent's comes from its war win and lose counts.
		fcSingleton<fcUIManager>.Instance.SetUILabel(_go_my_guild, "GuildName_Label", fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_name);
		fcSingleton<fcUIManager>.Instance.SetUILabel(_go_my_guild, "Win_Label", fcSingleton<fcGameText>.Instance.GetNumberComma(fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guildmatch_win));
		fcSingleton<fcUIManager>.Instance.SetUILabel(_go_my_guild, "Lose_Label", fcSingleton<fcGameText>.Instance.GetNumberComma(fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guildmatch_lose));
		fcGameObject.FindComponent<UITexture>(_go_my_guild, "Flag", ref _flag);
		fcSingleton<fcUIManager>.Instance.SetFlagDataUI(_flag, (int)fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_info.public_info.nation_code);
		fcSingleton<fcUIManager>.Instance.SetGuildIcon(_icon, fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_info.public_info.symbol.symbol);

		// Same buff text for the player's own guild, looked up by the player's guild number.
		buff = 0;
		if (fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guildmatch_buff_info.ContainsKey(fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no) == true)
			buff = fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guildmatch_buff_info[fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no].buff_point;

		fcGameText.SetText("GT_GuildMatch_Use_Buff");
		fcGameText.Append(" : " + fcSingleton<fcGameText>.Instance.GetText("GT_Shop_Step", true));
		fcGameText.Replace("{Value}", fcSingleton<fcDataManager>.Instance._other_data.GetGuildMatchBuffInfo(buff).ToString());
		fcSingleton<fcUIManager>.Instance.SetUILabel(_go_my_guild, "Buff_Label", fcGameText.p_temp_text + "(" + buff + ")");
	}

	/// <summary>
	/// The bar drains as the phase runs out. For example, with _max_time 3600 and 900 seconds left,
	/// now_time is 2700, per is 0.75 and the bar shows 0.25. Once no time is left the bar still
	/// updates, but the time label keeps its last text.
	/// </summary>
	public void UpDateProgressBar()
	{
		_UpDateTimeInfo();

		TimeSpan time_span = _match_time - DateTime.Now;
		double now_time = _max_time - time_span.TotalSeconds;

		float per = (float)now_time / (float)_max_time;
		_progress_bar.value = 1.0f - per;

		if (time_span.TotalSeconds <= 0.0)
			return;

		string time_text = fcSingleton<fcGameText>.Instance.GetTimeString(time_span.TotalSeconds);
		fcGameText.SetText("GT_Remain_Time");
		fcGameText.Replace("{Time}", time_text);
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Time_Label", fcGameText.p_temp_text);
	}

	/// <summary>
	/// While the battle zone end time lies in the past, the phase is the wait until
	/// _guildmatch_wait_time, and its length is the configured value multiplied by 60. Otherwise
	/// the phase runs from the matching time to the battle zone end.
	/// </summary>
	void _UpDateTimeInfo()
	{
		fcGameText.Reset();

		string label1 = string.Empty;
		string label2 = string.Empty;

		DateTime temp_time = _match_time;

		if (fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guildmatch_battlezone_end_time < DateTime.Now)
		{
			_match_time = fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guildmatch_wait_time;
			_max_time = fcSingleton<fcDataManager>.Instance._other_data._guildmatch_battlezone_end_time * 60;
		}
		else
		{
			_match_time = fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guildmatch_battlezone_end_time;
			TimeSpan span = fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guildmatch_battlezone_end_time - fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guildmatch_matching_time;
			_max_time = (int)span.TotalSeconds;
		}

		// When the phase end is unchanged since the last call, the bottom text and background are
		// left alone. On the first call the field still holds the default DateTime, so the text
		// gets built unless the new end time is also the default.
		if (temp_time == _match_time)
			return;

		// The active background is shown only during the wait phase.
		if (fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guildmatch_battlezone_end_time < DateTime.Now)
		{
			_go_active_bg.SetActive(true);
			label2 = fcSingleton<fcGameText>.Instance.GetText("GT_GuildMatch_WaitTime_Contents", true);
		}
		else
		{
			_go_active_bg.SetActive(false);
			label2 = fcSingleton<fcGameText>.Instance.GetText("GT_GuildMatch_BattleZone_Time", true);
		}

		// The shared text buffer first collects the phase end as a date plus HH : mm, and then
		// that string replaces {Time} in the phase's text.
		fcGameText.Append(fcSingleton<fcGameText>.Instance.GetDateYMDW(_match_time, false, false));
		fcGameText.Append(" " + _match_time.ToString("HH : mm"));
		label1 = fcGameText.p_temp_text;

		fcGameText.Reset();
		fcGameText.Append(label2);
		fcGameText.Replace("{Time}", label1);
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "BottomContents_Label", fcGameText.p_temp_text);
	}
}
