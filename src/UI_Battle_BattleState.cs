/*
 * Shows an in-battle scoreboard of six rows, each driven by an fcUIB_BattleStateItem added to a
 * Player1 to Player6 child in Awake. Show opens the board, limits server score requests in PVP
 * missions, and calls UpdateScore. UpdateScore filters and sorts the battle manager's score list,
 * puts the local hero's entry first, and pages the rest into the rows. The page index, the gold
 * flag and the request timestamp are shared across Show, UpdateScore, Event_Click and
 * UpdateBattleScoreReq. Each row's SetData takes name colour, guild, flag and battle point from
 * local player data or from party info.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcUIB_BattleState : MonoBehaviour 
{
	/// <summary>
	/// One row component per Player child, filled in Awake; when the viewer is not an observer,
	/// index 0 is kept for the local hero.
	/// </summary>
	private fcUIB_BattleStateItem[] _player_info = new fcUIB_BattleStateItem[PLAYER_COUNT];
	/// <summary>
	/// Static, so it is set before the instance array above is sized from it.
	/// </summary>
	private static int PLAYER_COUNT		= 6;

	private const string _btn_prev		= "Btn_Prev";
	private const string _btn_next		= "Btn_Next";
	private const string _back_bg		= "FullBG_Back";

	/// <summary>
	/// Realtime of the last score request; Show requests again only once more than 10 seconds have
	/// passed since this value.
	/// </summary>
	private float _score_delay_time;
	
	/// <summary>
	/// True only in BattleZone and GuildBattleZone sub-missions; controls the Gold column header,
	/// the Dot5 child and each row's gold label.
	/// </summary>
	private bool _use_gold;

	private UILabel _desc;

	private GameObject _page_ui;
	private UILabel _page_label;
	private UISprite _page_prev;
	private UISprite _page_next;
	/// <summary>
	/// Zero-based page shown in the rows; reset to 0 on every Show.
	/// </summary>
	private int _current_page;

	private GameObject _go_player_count_ui;

	private void Awake()
	{
		if (fcBattleManager.Instance._mission_data != null)
        {
			if (fcBattleManager.Instance._mission_data._sub_mission_type == fcE_SUB_MISSION_TYPE.BattleZone ||
			    fcBattleManager.Instance._mission_data._sub_mission_type == fcE_SUB_MISSION_TYPE.GuildBattleZone)
		    	_use_gold = true;
		}

		// Runs after _use_gold is decided because the Gold header text depends on it.
		ResetUILabel();

		for (int i = 0; i < PLAYER_COUNT; i++)
		{
			// Rows are looked up by one-based child name, Player1 to Player6.
			GameObject player_ui = fcGameObject.FindChild(gameObject, "Player" + (i + 1).ToString());
			_player_info[i] = player_ui.AddComponent<fcUIB_BattleStateItem>();
		}

		GameObject dot5 = fcGameObject.FindChild(gameObject, "Dot5");
		if (dot5 != null)
			dot5.SetActive(_use_gold);

		fcGameObject.FindComponent<UILabel>(gameObject, "Desc", ref _desc);
		if (_desc != null)
			_desc.gameObject.SetActive(false);

		_page_ui = fcGameObject.FindChild(gameObject, "PageUI");
		if (_page_ui != null)
		{
			fcGameObject.FindComponent<UILabel>(_page_ui, "Page_Label", ref _page_label);
			fcGameObject.FindComponent<UISprite>(_page_ui, _btn_prev, ref _page_prev);
			fcGameObject.FindComponent<UISprite>(_page_ui, _btn_next, ref _page_next);
			// The page buttons and the background are registered as click sources by name;
			// Event_Click compares against the same constants.
			fcUIEventButton.EventClick(gameObject, _btn_prev, fcE_SOUND_TYPE.Button);
			fcUIEventButton.EventClick(gameObject, _btn_next, fcE_SOUND_TYPE.Button);
			// Paging stays hidden until UpdateScore finds more entries than rows while the viewer
			// is observing.
			_page_ui.SetActive(false);
		}

		fcUIEventButton.EventClick(gameObject, _back_bg, fcE_SOUND_TYPE.Button);

		// 길드 매치 
		_go_player_count_ui = fcGameObject.FindChild(gameObject, "PlayerCountUI");
		_go_player_count_ui.SetActive(false);
	}

	public void ResetUILabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Level", "GT_Battle_Zone_Score_BattlePoint");
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Name", "GT_Battle_Zone_Score_Name");
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Kill", "GT_Battle_Zone_Score_Kill");
		// The Gold header gets the resolved text only when _use_gold is set, otherwise an empty
		// string.
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Gold", _use_gold == true ? fcSingleton<fcGameText>.Instance.GetText("GT_Battle_Zone_Score_Gold"): string.Empty, false); // 'GT_Battle_Zone_Score_Gold
	}

	public void Show(bool show)
	{
		if (fcBattleManager.Instance._mission_data != null)
        {
			if (fcBattleManager.Instance._mission_data._is_pvp_mission_type == true)
            {
				if (show == true)
                {	// 파티별 점수 요청은 최초 요청 시로부터 10초 딜레이
					// Example: if the board opens at 100 s after a request at 95 s, the difference
					// is 5, so no packet is sent. At 106 s the difference is 11, so a request goes
					// out and the timestamp moves to 106. The rows are refreshed from the cached
					// scores either way.
					if ((Time.realtimeSinceStartup - _score_delay_time) > 10.0f)
                    {
						_score_delay_time = Time.realtimeSinceStartup;
				        fcNetManager.Instance.m_PacketHandler_Battle.Packet_BattleScoreReq();
                    }
			    }
		    }
		}

		if (show == true)
		{
			gameObject.SetActive(true);
			// Opening always returns to the first page.
			_current_page = 0;
			UpdateScore();
		}
		else
			gameObject.SetActive(false);
	}

	public void UpdateScore()
	{
		// Hidden first, so it shows again only when the guild match branch below re-enables it.
		_go_player_count_ui.SetActive(false);

		// Nothing is rebuilt while the board is closed; Show calls this again after activating it.
		if (gameObject.activeSelf == false)
			return;

		List<fcBattleZoneScoreInfo> temp_list = new List<fcBattleZoneScoreInfo>();

		bool is_training_zone = fcBattleManager.Instance._mission_data._mission_type == fcE_MISSION_TYPE.TrainingZone ;
		is_training_zone |= fcBattleManager.Instance._mission_data._mission_type == fcE_MISSION_TYPE.GuildMatch ;
		
		List<fcBattleZoneScoreInfo> zone_score_list = fcBattleManager.Instance.p_battle_score_info_list;
		// Keeps only other player heroes that have a live character and are not observers; the
		// local hero is added back at index 0 after sorting.
		foreach (fcBattleZoneScoreInfo info in zone_score_list)
		{
			// 본인 제외. 내 정보는 별도로 한단계 위의 칸에 넣는다.
			if (info._battle_uid == fcPlayerInfo.Instance.m_PlayerHero.p_battle_uid)
				continue;
			
			fcCharacter ch = fcBattleManager.Instance.GetCharacter(info._battle_uid);
			if (ch == null || ch.p_IsPlayerHero == false || ch.p_is_observer == true)
				continue;

			temp_list.Add(info);
		}

		// 내 정보는 별도로 한단계 위의 칸에 넣는다.
		temp_list.Sort(
			(x, y) => 
			{
				// 수련장인 경우 kill 수로만 비교.
				if (is_training_zone == true)
				{
					// In TrainingZone and GuildMatch, rows are ordered by kills, highest first,
					// with ties broken by ascending battle uid. Example: kills 3, 7, 7 with uids
					// 5, 9, 2 sort as uid 2, 9, 5.
					if (y._kill == x._kill)
						return x._battle_uid.CompareTo(y._battle_uid);

					return y._kill.CompareTo(x._kill);
				}

				// In other missions, a score whose character can no longer be found sorts after
				// the others. Allies of the local hero come before enemies, and each group is in
				// ascending battle uid.
				fcCharacter x_character = fcBattleManager.Instance.GetCharacter(x._battle_uid);
				if (x_character == null)
					return 1;

				fcCharacter y_character = fcBattleManager.Instance.GetCharacter(y._battle_uid);
				if (y_character == null)
					return -1;


				// 아군이면...
				if (x_character.p_team_id == fcPlayerInfo.Instance.m_PlayerHero.p_team_id)
				{	// y도 아군이면 battle_uid 순으로...				
					if (y_character.p_team_id == fcPlayerInfo.Instance.m_PlayerHero.p_team_id)
						return x._battle_uid.CompareTo(y._battle_uid);

					return -1;
				}
				else
				{	// 아군이라면 y가 우선순위로...
					if (y_character.p_team_id == fcPlayerInfo.Instance.m_PlayerHero.p_team_id)
						return 1;

					return x._battle_uid.CompareTo(y._battle_uid);
				}
			}
		);

       // The local hero's entry is looked up in the unfiltered list, so it lands at index 0 even
       // though the filter above skipped it.
       fcBattleZoneScoreInfo my_info = zone_score_list.Find((fcBattleZoneScoreInfo item) => item._battle_uid == fcPlayerInfo.Instance.m_PlayerHero.p_battle_uid);
       if (my_info != null)
           temp_list.Insert(0, my_info);

		int start_index = 0;
		int max_player_count = PLAYER_COUNT;
		// Non-observers pin row 0 to temp_list[0] and page the remaining five rows; observers page
		// all six rows.
		if (fcPlayerInfo.Instance.m_PlayerHero.p_is_observer == false && temp_list.Count > 0)
		{	// 첫번째는 내 정보가 나온다.
			_player_info[0].SetData(temp_list[0], _use_gold);
			start_index = 1;
			max_player_count = PLAYER_COUNT - 1;
		}
		int list_count = temp_list.Count;
		for (int i = start_index; i < PLAYER_COUNT; i++)
		{
			// Example for a non-observer: page 0 fills rows 1 to 5 with entries 1 to 5, and page 1
			// fills them with entries 6 to 10. Slots past the end of the list get null, which
			// blanks the row.
			int index = i + (_current_page * max_player_count);
			if (index < list_count)
				_player_info[i].SetData(temp_list[index], _use_gold);
			else
				_player_info[i].SetData(null, _use_gold);
		}


		_page_ui.gameObject.SetActive(false);
		_desc.gameObject.SetActive(false);
		// Overflow is judged against all six rows, including the hero's own.
		if (temp_list.Count > PLAYER_COUNT)
		{
			// Example: 9 entries puts 3 in the {Count} placeholder shown to non-observers.
			int etc_count = temp_list.Count - PLAYER_COUNT;
			
			if (fcPlayerInfo.Instance.m_PlayerHero.p_is_observer == true)
			{	// 옵저버
				_page_ui.gameObject.SetActive(true);

				_page_label.text = (_current_page + 1).ToString();

				_page_prev.enabled = true;
				_page_next.enabled = true;
				_page_prev.color = Color.white;
				_page_next.color = Color.white;
				// Prev is disabled and greyed on the first page, and Next on the last page
				// reported by _GetPageCount.
				if (_current_page <= 0)
				{
					_page_prev.enabled = false;
					_page_prev.color = Color.gray;
				}
				int page_count = _GetPageCount();

				if (_current_page >= ((int)page_count - 1))
				{
					_page_next.enabled = false;
					_page_next.color = Color.gray;
				}
			}
			else
			{
           		string desc = fcSingleton<fcGameText>.Instance.GetText("GT_Battle_State_Etc");
           		desc = desc.Replace("{Count}", etc_count.ToString());
           		_desc.text = desc;

				_desc.gameObject.SetActive(true);
			}
		}

		// 길드 매치 인원 수 표시
		if (fcBattleManager.Instance._mission_data._mission_type == fcE_MISSION_TYPE.GuildMatch)
		{
			if (_go_player_count_ui != null)
			{
				_go_player_count_ui.SetActive(true);

				// Counts every score entry that has a live character, including the local hero and
				// observers, by team id. Id 10 feeds RedCount_Label, 11 feeds BlueCount_Label, and
				// other ids are ignored.
				int red_kill_member_count	= 0;
				int blue_kill_member_count	= 0;
				foreach (fcBattleZoneScoreInfo info in fcBattleManager.Instance.p_battle_score_info_list)
				{
					fcCharacter ch = fcBattleManager.Instance.GetCharacter(info._battle_uid);
					if (ch == null)
						continue;

					int team_number = ch.p_team_id - 10;
					if (team_number == 0)
						red_kill_member_count++;

					if (team_number == 1)
						blue_kill_member_count++;
				}

				int hero_kill_count	= 0;
				int enemy_kill_count = 0;
				// p_guildmatch_hero_kill goes to RedKillCount_Label when the hero's team id is 10
				// and to BlueKillCount_Label otherwise; p_guildmatch_hero_kill_enemy goes to the
				// other label.
				int sideIndex = fcPlayerInfo.Instance.m_PlayerHero.p_team_id - 10;
				if (sideIndex == 0)
				{	// 레드 팀
					hero_kill_count = fcUIManager.Instance.p_battle_ui.p_guildmatch_hero_kill;
					enemy_kill_count = fcUIManager.Instance.p_battle_ui.p_guildmatch_hero_kill_enemy;
				}
				else
				{
					hero_kill_count = fcUIManager.Instance.p_battle_ui.p_guildmatch_hero_kill_enemy;
					enemy_kill_count = fcUIManager.Instance.p_battle_ui.p_guildmatch_hero_kill;
				}
				fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "RedCount_Label",	red_kill_member_count.ToString(), false);
				fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "BlueCount_Label",	blue_kill_member_count.ToString(), false);
				fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "RedKillCount_Label",	hero_kill_count.ToString(), false);
				fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "BlueKillCount_Label",	enemy_kill_count.ToString(), false);
			}
		}
	}

    /// <summary>
    /// Requests fresh scores in PVP missions and moves the timestamp back by 10 seconds, so an
    /// earlier request does not hold back the next Show.
    /// </summary>
    public void UpdateBattleScoreReq()
    {
	    if (fcBattleManager.Instance._mission_data == null)
		    return;
	    
	    if (fcBattleManager.Instance._mission_data._is_pvp_mission_type == false)
		    return;
	    
	    // 최초 호출 시에는 무조건 요청할 수 있게 초기화
	    _score_delay_time = Time.realtimeSinceStartup - 10f;

	    // While the board is closed only the timestamp is reset; the request then happens on the
	    // next Show.
	    if (gameObject.activeSelf == false)
		    return;

	    fcNetManager.Instance.m_PacketHandler_Battle.Packet_BattleScoreReq();
    }

	private void Event_Click(string click_name)
	{
		// Prev and Next stop at the first and last page, matching the disabled button state, then
		// rebuild the rows for the new page.
		if (click_name == _btn_prev)
		{
			if (_current_page <= 0)
				return;
			_current_page--;

			UpdateScore();
		}
		else if (click_name == _btn_next)
		{
			int page_count = _GetPageCount();

			if (_current_page >= ((int)page_count - 1))
				return;
			_current_page++;

			UpdateScore();
		}
		else if (click_name == _back_bg)
		{
			// Clicking the background closes the board.
			Show(false);
		}
	}

	/// <summary>
	/// Ceiling division of the score count by the rows available for paging. It counts the whole
	/// score list, not UpdateScore's filtered list. A non-observer subtracts one entry for the
	/// pinned own row and pages by five. Example: 13 entries for a non-observer gives 12 / 5 = 2
	/// remainder 2, so 3 pages; for an observer 13 / 6 = 2 remainder 1, also 3 pages.
	/// </summary>
	private int _GetPageCount()
	{
		int total_count = fcBattleManager.Instance.p_battle_score_info_list.Count;
		int max_player_count = PLAYER_COUNT;
		if (fcPlayerInfo.Instance.m_PlayerHero.p_is_observer == false)
		{
			total_count = fcBattleManager.Instance.p_battle_score_info_list.Count - 1;
			max_player_count = PLAYER_COUNT - 1;
		}

		int page_count = (int)total_count / max_player_count;
		int remain_count = total_count % max_player_count;
		if (remain_count != 0)
			page_count++;
		return page_count;
	}
}

///

public class fcUIB_BattleStateItem : MonoBehaviour 
{
	/// <summary>
	/// Cached widgets of one scoreboard row, found by child name in Awake.
	/// </summary>
	private UILabel _name;
	private UILabel _level;
	private UILabel _kill;
	private UILabel _gold;

	private UILabel _guild_name;
	private UITexture _flag;
	/// <summary>
	/// Four symbol layers, looked up as Icon_01 to Icon_04 and passed together to SetGuildIcon.
	/// </summary>
	private UITexture[] _guild_icon = new UITexture[4];
	private GameObject _guild_ui;
	private GameObject _guild_none;
	private GameObject _flag_bg;

	private void Awake()
	{
		fcGameObject.FindComponent<UILabel>(gameObject, "Name", ref _name);
		fcGameObject.FindComponent<UILabel>(gameObject, "Level", ref _level);
		fcGameObject.FindComponent<UILabel>(gameObject, "Kill", ref _kill);
		fcGameObject.FindComponent<UILabel>(gameObject, "Gold", ref _gold);

		fcGameObject.FindComponent<UILabel>(gameObject, "Guild_Label", ref _guild_name);
		fcGameObject.FindComponent<UITexture>(gameObject, "Flag", ref _flag);
		for (int i = 0; i < 4; i++)
		{
			fcGameObject.FindComponent<UITexture>(gameObject, "Icon_" + (i + 1).ToString("00"), ref _guild_icon[i]); 
		}

		_guild_ui	= fcGameObject.FindChild(gameObject, "Guild");
		_guild_none = fcGameObject.FindChild(gameObject, "None_Guild");
		_flag_bg = fcGameObject.FindChild(gameObject, "FlagBG");
	}

	public void SetData(fcBattleZoneScoreInfo info, bool use_gold)
	{
		// Null blanks the row by hiding the labels, the guild block and the flag background.
		// Otherwise the row is shown and filled from the live character. If that character cannot
		// be found, the method returns after activating the row, so the labels keep their previous
		// text.
		if (info == null)
		{
			_name.gameObject.SetActive(false);
			_level.gameObject.SetActive(false);
			_kill.gameObject.SetActive(false);
			_gold.gameObject.SetActive(false);

			_guild_ui.SetActive(false);
			_flag_bg.SetActive(false);
		}
		else
		{
			_name.gameObject.SetActive(true);
			_level.gameObject.SetActive(true);
			_kill.gameObject.SetActive(true);
			_gold.gameObject.SetActive(use_gold);

			_guild_ui.SetActive(true);
			_flag_bg.SetActive(true);

			fcCharacter character = fcBattleManager.Instance.GetCharacter(info._battle_uid);
			if (character == null)
				return;

			string name = string.Empty;
			string temp = "Lv.";
			temp += character.p_level.ToString();
			temp += " ";
			temp += character.p_name;

			// Observers see two colours, chosen by whether the team id is 10. Players see enemies
			// and themselves in different colours and allies uncoloured. The [-] suffix ends the
			// colour set by the prefix.
			if (fcPlayerInfo.Instance.m_PlayerHero.p_is_observer == true)
			{	// 옵저버는 편이 나뉨.
				name = (character.p_team_id == 10) ? fcColor._team_enemy : fcColor._team_our;
				name += temp;
				name += "[-]";
			}
			else
			{
				if (character.p_team_id != fcPlayerInfo.Instance.m_PlayerHero.p_team_id)
				{	// 친구가 아니면 빨간 색.
					name = fcColor._team_enemy + temp + "[-]";
				}
				else if (fcPlayerInfo.Instance.m_PlayerHero == character)
				{	// 나 자신이면 하늘색.
					name = fcColor._my_color + temp + "[-]";
				}
				else
				{
					name = temp;
				}
			}

			_name.text = name;

			int battle_point = 0;
			int nation_code = 0;
			string guild_name = string.Empty;
			short[] guild_symbol = null;
			// The hero's guild, nation and battle point come from local player info. Other
			// players' values come from their party info, or stay empty and zero when none is
			// found.
			if (fcPlayerInfo.Instance.m_PlayerHero == character) 
			{	// 나 자신 정보.
				if (fcPlayerInfo.Instance.p_guild_info._guild_no > 0)
				{	// 길드 가입됨.
					guild_name		= fcPlayerInfo.Instance.p_guild_info._guild_name;
					guild_symbol	= fcPlayerInfo.Instance.p_guild_info._guild_info.public_info.symbol.symbol;
				}
				nation_code	= fcPlayerInfo.Instance._user_country;
				battle_point = fcPlayerInfo.Instance.GetBattlePoint(fcBattleManager.Instance._mission_data._deck_type);
			} 	// 상대 정보.
			else
			{
				fcSimplePartyUserInfo simple_party_user_info = fcBattleManager.Instance.GetPlayerPartyUserInfo(character.p_battle_uid);
				if (simple_party_user_info != null)
				{
					if (simple_party_user_info.guild_name.Length > 0)
					{	// 길드 가입됨.
						guild_name		= simple_party_user_info.guild_name;
						guild_symbol	= simple_party_user_info.guild_symbol.symbol;
					}
					if (simple_party_user_info.nation_code > 0)
					{	// 국가
						nation_code		= (int)simple_party_user_info.nation_code;
					}


					// A live entry in p_character_list supplies the current battle point; the
					// party info value is the fallback.
					if (fcBattleManager.Instance.p_character_list.ContainsKey(character.p_battle_uid) == false)
					{
						battle_point = simple_party_user_info.battle_point;
					}
					else
					{
						battle_point= fcBattleManager.Instance.p_character_list[character.p_battle_uid].p_battle_point;
					}
				}
			}

			// A guild name without a symbol shows the None_Guild placeholder instead of icons.
			// With no guild, the name is replaced by the GT_Guild_NotGuild text as well.
			if (guild_name.Length > 0)
			{
				if (guild_symbol != null)
				{
					fcSingleton<fcUIManager>.Instance.SetGuildIcon(_guild_icon, guild_symbol);

					_guild_none.SetActive(false);
				}
				else
				{	// 아이콘 알수 없음.
					_guild_none.SetActive(true);
				}
			}
			else
			{
				guild_name		= fcSingleton<fcGameText>.Instance.GetText("GT_Guild_NotGuild");
				_guild_none.SetActive(true);
			}
			_guild_name.text = guild_name;

			// A nation code of 0 hides the flag.
			if (nation_code > 0)
			{
				fcSingleton<fcUIManager>.Instance.SetFlagDataUI(_flag, nation_code);
			}
			else
			{	// 국적 알수 없음.
				_flag.gameObject.SetActive(false);
			}

			// The battle point is shown after the BattleScore emoticon; gold text is written only
			// when the row shows gold.
			_level.text = fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.BattleScore) + battle_point.ToString();

			_kill.text = info._kill.ToString();
			if (use_gold == true)	
				_gold.text = info._gold.ToString();
		}
	}
}
