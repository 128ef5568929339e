/*
 * Shows one page of entries for a chosen player, guild or guild member ranking. An Init overload
 * picks one of the three kinds and clears the others. _SetData then sends the matching request
 * unless that kind and page were already requested. Replies arrive through CreateRankItem in one
 * or more chunks: the start chunk clears the list, and the end chunk sorts it and turns it into
 * rows. The player's own entry goes to the my-info panel instead of a row, and the page buttons
 * keep _page between 1 and _end_page.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Ranking_ScrollView : fcUIScrollView
{
	//============================================================
	//Local	Value
	//============================================================	
	int						_page = 1;
	/// <summary>
	/// Last page, as set by _SetTotalCount.
	/// </summary>
	int						_end_page = 1;
	fcE_RANKING_TYPE		_type;
	fcE_RANKING_GUILD_TYPE	_type_guild;
	fcE_RANKING_GUILDMEMBER_TYPE _type_guildmember;

	/// <summary>
	/// Kind last requested; paired with _old_page to skip repeated requests.
	/// </summary>
	fcE_RANKING_TYPE		_select_type;
	fcE_RANKING_GUILD_TYPE	_select_type_guild;
	fcE_RANKING_GUILDMEMBER_TYPE _select_type_guildmember;

	int _old_page = -1;

	List<RankingInfo>		_ranking_data = new List<RankingInfo>();
	List<GuildRankingInfo>	_ranking_guild_data = new List<GuildRankingInfo>();
	//============================================================
	//============================================================
	//============================================================
	public override void Init()
	{
		// Forgets the last request, so the next Init sends a new one.
		_old_page = -1;
		_select_type		 = fcE_RANKING_TYPE.None;
		_select_type_guild   = fcE_RANKING_GUILD_TYPE.None;
		_select_type_guildmember = fcE_RANKING_GUILDMEMBER_TYPE.None;
	}
	//============================================================
	public void Init(fcE_RANKING_TYPE type)
	{
		_page				 = 1;
		_end_page			 = 1;
		_type				 = type;
		_type_guild			 = fcE_RANKING_GUILD_TYPE.None;
		_type_guildmember	 = fcE_RANKING_GUILDMEMBER_TYPE.None;
		_SetData();
	}
	//============================================================
	public void Init(fcE_RANKING_GUILD_TYPE type)
	{
		_page				 = 1;
		_end_page			 = 1;
		_type_guild			 = type;
		_type				 = fcE_RANKING_TYPE.None;
		_type_guildmember	 = fcE_RANKING_GUILDMEMBER_TYPE.None;
		_SetData();
	}
	//============================================================
	public void Init(fcE_RANKING_GUILDMEMBER_TYPE type)
	{
		_page				 = 1;
		_end_page			 = 1;
		_type_guildmember	 = type;
		_type_guild			 = fcE_RANKING_GUILD_TYPE.None;
		_type				 = fcE_RANKING_TYPE.None;
		_SetData();
	}
	//============================================================
	void _SetData(int page = 0)
	{
		// Page 0 keeps the current page, and the Init overloads pass 0.
		if (page != 0)
			_page = page;

		// After Init only one of the three types is non-None, so only one branch runs.
		if (_type != fcE_RANKING_TYPE.None)
		{
			// Calling Init again with the same type and page 0 sends nothing. The early return
			// also leaves _old_page unchanged.
			if (_select_type == _type && _old_page == page)
				return;

			// The my-info panel is hidden before each request.
			fcSingleton<fcUIManager>.Instance.p_ranking_ui.p_go_my_info.SetActive(false);
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_GetRankingListReq(_type, _page);
			_select_type = _type;
			_select_type_guild   = fcE_RANKING_GUILD_TYPE.None;
			_select_type_guildmember = fcE_RANKING_GUILDMEMBER_TYPE.None;
		}

		if (_type_guild != fcE_RANKING_GUILD_TYPE.None)
		{
			if (_select_type_guild == _type_guild && _old_page == page)
				return;

			fcSingleton<fcUIManager>.Instance.p_ranking_ui.p_go_my_info.SetActive(false);
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_GetGuildRankingListReq(_type_guild, _page);
			_select_type_guild = _type_guild;
			_select_type = fcE_RANKING_TYPE.None;
			_select_type_guildmember = fcE_RANKING_GUILDMEMBER_TYPE.None;
		}

		if (_type_guildmember != fcE_RANKING_GUILDMEMBER_TYPE.None)
		{
			if (_select_type_guildmember == _type_guildmember && _old_page == page)
				return;

			fcSingleton<fcUIManager>.Instance.p_ranking_ui.p_go_my_info.SetActive(false);
			// The guild member request takes no page.
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_GetGuildMemberRankingListReq(_type_guildmember);
			_select_type_guildmember = _type_guildmember;
			_select_type = fcE_RANKING_TYPE.None;
			_select_type_guild = fcE_RANKING_GUILD_TYPE.None;
		}
		_old_page = page;
	}
	//==============================================================================================================
	public void CreateRankItem(fcPacket_GetRankingListAck ack)
	{
		// start marks the first chunk of a reply.
		if (ack.start == true)
		{
			_ranking_data.Clear();
			DeleteItemAll();
			_SetTotalCount(ack.total_count);
			fcSingleton<fcUIManager>.Instance.p_ranking_ui.p_page_label.text = _page + " / " + _end_page;
		}

		for (int i = 0; i < ack.ranking_count; ++i)
		{
			RankingInfo info = ack.rankings[i];
			// Contains keeps an entry repeated across chunks from being listed twice.
			if (_ranking_data.Contains(info) == false)
				_ranking_data.Add(info);
		}

		// Rows are built once, on the last chunk.
		if (ack.end == true)
		{
			// This comparer orders the entries by ascending rank.
			_ranking_data.Sort(delegate(RankingInfo x, RankingInfo y)
			{
				if (x._rank < y._rank)
					return -1;
				else if (x._rank > y._rank)
					return 1;
				else
					return 0;
			});

			bool find = false;
			foreach (RankingInfo info in _ranking_data)
			{
				// Only the first entry with the player's number goes to the my-info panel and is
				// left out of the list.
				if (info._player_no == fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no && find == false)
				{
					fcSingleton<fcUIManager>.Instance.p_ranking_ui.SetMyLaking(info, _type);
					find = true;
					continue;
				}

				fcUIM_RankItem ui = AddItem<fcUIM_RankItem>("UIM_Ranking_Item");
				ui.SetData(info, _type);
			}
		}
		AfterDo();
	}

	//==============================================================================================================
	public void CreateRankItem(fcPacket_GetGuildRankingListAck ack)
	{
		if (ack.start == true)
		{
			_ranking_guild_data.Clear();
			_ranking_data.Clear();
			DeleteItemAll();
			_SetTotalCount(ack.total_count);
			fcSingleton<fcUIManager>.Instance.p_ranking_ui.p_page_label.text = _page + " / " + _end_page;
		}

		for (int i = 0; i < ack.ranking_count; ++i)
		{
			GuildRankingInfo info = ack.rankings[i];
			if (_ranking_guild_data.Contains(info) == false)
				_ranking_guild_data.Add(info);
		}

		if (ack.end == true)
		{
			_ranking_guild_data.Sort(delegate(GuildRankingInfo x, GuildRankingInfo y)
			{
				if (x._guild_rank < y._guild_rank)
					return -1;
				else if (x._guild_rank > y._guild_rank)
					return 1;
				else
					return 0;
			});

			bool find = false;
			foreach (GuildRankingInfo info in _ranking_guild_data)
			{
				// The player's guild goes to the my-info panel once and is still listed as a row.
				if (info._guild_no == fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no)
				{
					if (find)
						continue;

					fcSingleton<fcUIManager>.Instance.p_ranking_ui.SetMyGuildLaking(info, _type_guild);
					find = true;
				}

				fcUIM_RankItem ui = AddItem<fcUIM_RankItem>("UIM_Ranking_Item");
				ui.SetData(info, _type_guild);
			}
		}
		AfterDo();
	}

	//==============================================================================================================
	public void CreateRankItem(fcPacket_GetGuildMemberRankingListAck ack)
	{
		if (ack.start == true)
		{
			_ranking_guild_data.Clear();
			_ranking_data.Clear();
			DeleteItemAll();
			// Guild member replies carry no total, so _end_page becomes 0.
			_SetTotalCount(0);
			fcSingleton<fcUIManager>.Instance.p_ranking_ui.p_page_label.text = _page + " / " + _end_page;
		}

		for (int i = 0; i < ack.ranking_count; ++i)
		{
			RankingInfo info = ack.rankings[i];
			if (_ranking_data.Contains(info) == false)
				_ranking_data.Add(info);
		}

		if (ack.end == true)
		{
			_ranking_data.Sort(delegate(RankingInfo x, RankingInfo y)
			{
				if (x._rank < y._rank)
					return -1;
				else if (x._rank > y._rank)
					return 1;
				else
					return 0;
			});

			bool find = false;
			// Guild member entries are shown with their type converted by number to the player
			// ranking type.
			int type = (int)_type_guildmember;
			foreach (RankingInfo info in _ranking_data)
			{
				if (info._player_no == fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no && find == false)
				{
					fcSingleton<fcUIManager>.Instance.p_ranking_ui.SetMyLaking(info, (fcE_RANKING_TYPE)type);
					find = true;
					continue;
				}

				fcUIM_RankItem ui = AddItem<fcUIM_RankItem>("UIM_Ranking_Item");
				ui.SetData(info, (fcE_RANKING_TYPE)type);
			}
		}
		AfterDo();
	}
	//============================================================
	void _SetTotalCount(int total_count)
	{
		// Each page holds 50 entries, up to 20 pages. Example: 120 entries give 2 full pages plus
		// a remainder of 20, so 3 pages.
		int count = total_count / 50;
		int sub = total_count % 50;
		if (sub > 0)
			++count;

		if (count >= 20)
			count = 20;

		_end_page = count;
	}
	//============================================================
	public void SetStart()
	{
		// Does nothing while already on the first page.
		if (_page <= 1)
			return;

		_SetData(1);
	}
	//============================================================
	public void SetEnd()
	{
		// Jumps to the last page unless already there.
		if (_page >= _end_page)
			return;

		_SetData(_end_page);
	}
	//============================================================
	public void SetPrev()
	{
		// Stops at page 1.
		int page = _page - 1;
		if (page < 1)
			return;

		_SetData(page);
	}
	//============================================================
	public void SetNext()
	{
		// Does nothing past _end_page, so with _end_page 0 there is never a next page.
		int page = _page + 1;
		if (page > _end_page)
			return;

		_SetData(page);
	}
}
