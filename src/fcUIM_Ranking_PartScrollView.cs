/*
 * Builds the list of ranking parts in the scroll view and keeps one part and one sub-tab selected.
 * CreateItem turns each sort-order entry into a part item, with sub-tabs taken from ranges of the
 * ranking, guild and guild member enums. SelectPart opens or closes parts, then scrolls to the
 * chosen one after a frame and a short delay. SelectSubPart tracks which of the three sub-tab
 * kinds is current and pushes the highlight to every part.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class fcUIM_Ranking_PartScrollView : fcUIScrollView
{
	//============================================================
	//Local	Value
	//============================================================
	fcE_RANKING_TYPE _select_sub_part = fcE_RANKING_TYPE.None;
	fcE_RANKING_GUILD_TYPE _select_sub_part_guild = fcE_RANKING_GUILD_TYPE.None;
	fcE_RANKING_GUILDMEMBER_TYPE _select_sub_part_guildmember = fcE_RANKING_GUILDMEMBER_TYPE.None;

	/// <summary>
	/// Looked up on the first Move.
	/// </summary>
	fcUIScrollViewMove _svm;
	/// <summary>
	/// Part that Move scrolls to.
	/// </summary>
	GameObject _go;

	Dictionary<fcE_RankingPart, fcUIM_Ranking_PartItem> _parts = new Dictionary<fcE_RankingPart,fcUIM_Ranking_PartItem>();

	/// <summary>
	/// Open part, or Count when none is open.
	/// </summary>
	fcE_RankingPart _select_part = fcE_RankingPart.Count;

	//============================================================
	//============================================================
	//============================================================
	public void CreateItem()
	{
		// Runs once; later calls keep the existing items.
		if (_parts.Count > 0)
			return;

		System.Array array = System.Enum.GetValues(typeof(fcRankingPartSort));
		foreach (fcRankingPartSort s in array)
		{
			// Sort entries map to parts by name. A name with no matching part gives Count and is
			// skipped.
			fcE_RankingPart part = _GetRankingPartSort(s.ToString());
			if (part == fcE_RankingPart.Count || part == fcE_RankingPart.WorldBoss)
				continue;

			if (fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.Deathmatch) == false && part == fcE_RankingPart.DeathMatch)
				continue;

			List<fcE_RANKING_TYPE> list = _GetRankingPart(part);
			List<fcE_RANKING_GUILD_TYPE> guild_list = _GetRankingGuildPart(part);
			List<fcE_RANKING_GUILDMEMBER_TYPE> guildmember_list = new List<fcE_RANKING_GUILDMEMBER_TYPE>();
			// Guild member sub-tabs appear only for players in a guild.
			if (fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no > 0)
			   guildmember_list = _GetRankingGuildMemberPart(part);

			// The lists come from WorldBossOther's range, but the item is stored and labelled as
			// WorldBoss.
			if (part == fcE_RankingPart.WorldBossOther)
				part = fcE_RankingPart.WorldBoss;

			fcUIM_Ranking_PartItem ui = AddItem<fcUIM_Ranking_PartItem>("UIM_Ranking_PartItem");
			ui.SetData(part, list, guild_list, guildmember_list);

			// A repeated part replaces the earlier dictionary entry.
			if (_parts.ContainsKey(part))
				_parts.Remove(part);

			_parts.Add(part, ui);
		}

		AfterDo();
	}
	//============================================================
	List<fcE_RANKING_TYPE> _GetRankingPart(fcE_RankingPart out_part)
	{
		// The range ends at the enum value named after the part plus "Count". With no such value,
		// null is returned.
		fcE_RANKING_TYPE count_type = fcDataType.GetRankingType(out_part.ToString() + "Count");
		if (count_type == fcE_RANKING_TYPE.None || count_type == fcE_RANKING_TYPE.Count)
			return null;

		// Example: part value 2000 and count value 2005 give candidates 2000 to 2004, minus any
		// whose name contains "Count".
		int count = (int)count_type - (int)out_part;
		List<fcE_RANKING_TYPE> list = new List<fcE_RANKING_TYPE>();
		for (int i = 0; i < count; ++i)
		{
			fcE_RANKING_TYPE type = (fcE_RANKING_TYPE)((int)out_part + i);
			if (type.ToString().Contains("Count") == true)
				continue;

			if (list.Contains(type) == false)
				list.Add(type);
		}

		if (out_part == fcE_RankingPart.WorldBossOther)
		{
			count = 4;
			for (int i = 0; i < count; ++i)
			{
				fcE_RANKING_TYPE type = (fcE_RANKING_TYPE)(123000 + i);
				if (type.ToString().Contains("Count") == true)
					continue;

				if (list.Contains(type) == false)
					list.Add(type);
			}
		}
		return list;
	}
	//============================================================
	List<fcE_RANKING_GUILD_TYPE> _GetRankingGuildPart(fcE_RankingPart out_part)
	{
		fcE_RANKING_GUILD_TYPE count_type = fcDataType.GetRankingGuildType(out_part.ToString() + "Count");
		if (count_type == fcE_RANKING_GUILD_TYPE.None || count_type == fcE_RANKING_GUILD_TYPE.Count)
			return null;

		int count = (int)count_type - (int)out_part;
		List<fcE_RANKING_GUILD_TYPE> list = new List<fcE_RANKING_GUILD_TYPE>();
		for (int i = 0; i < count; ++i)
		{
			// Values in the range that the guild enum does not define come back as None and are
			// skipped.
			fcE_RANKING_GUILD_TYPE type = _GetRankingGuildType((int)out_part + i);
			if (type == fcE_RANKING_GUILD_TYPE.None)
				continue;

			if (type.ToString().Contains("Count") == true)
				continue;

			if (list.Contains(type) == false)
				list.Add(type);
		}
		return list;
	}
	//============================================================
	List<fcE_RANKING_GUILDMEMBER_TYPE> _GetRankingGuildMemberPart(fcE_RankingPart out_part)
	{
		fcE_RANKING_GUILDMEMBER_TYPE count_type = fcDataType.GetRankingGuildMemberType(out_part.ToString() + "Count");
		if (count_type == fcE_RANKING_GUILDMEMBER_TYPE.None || count_type == fcE_RANKING_GUILDMEMBER_TYPE.Count)
			return null;

		int count = (int)count_type - (int)out_part;
		List<fcE_RANKING_GUILDMEMBER_TYPE> list = new List<fcE_RANKING_GUILDMEMBER_TYPE>();
		for (int i = 0; i < count; ++i)
		{
			fcE_RANKING_GUILDMEMBER_TYPE type = _GetRankingGuildMemberType((int)out_part + i);
			if (type == fcE_RANKING_GUILDMEMBER_TYPE.None)
				continue;

			if (type.ToString().Contains("Count") == true)
				continue;

			if (list.Contains(type) == false)
				list.Add(type);
		}

		if (out_part == fcE_RankingPart.WorldBossOther)
		{
			count = -22998;
			for (int i = 0; i < count; ++i)
			{
				fcE_RANKING_GUILDMEMBER_TYPE type = (fcE_RANKING_GUILDMEMBER_TYPE)(123000 + i);
				if (type.ToString().Contains("Count") == true)
					continue;

				if (list.Contains(type) == false)
					list.Add(type);
			}
		}
		return list;
	}
	//============================================================
	fcE_RANKING_GUILD_TYPE _GetRankingGuildType(int type)
	{
		// Linear scan over the defined values; an int with no defined value returns None.
		System.Array array = System.Enum.GetValues(typeof(fcE_RANKING_GUILD_TYPE));
		foreach (fcE_RANKING_GUILD_TYPE t in array)
		{
			if ((int)t == type)
				return t;
		}
		return fcE_RANKING_GUILD_TYPE.None;
	}
	//============================================================
	fcE_RANKING_GUILDMEMBER_TYPE _GetRankingGuildMemberType(int type)
	{
		System.Array array = System.Enum.GetValues(typeof(fcE_RANKING_GUILDMEMBER_TYPE));
		foreach (fcE_RANKING_GUILDMEMBER_TYPE t in array)
		{
			if ((int)t == type)
				return t;
		}
		return fcE_RANKING_GUILDMEMBER_TYPE.None;
	}
	//============================================================
	public void SelectPart(fcE_RankingPart part, fcE_RANKING_TYPE type)
	{
		StartCoroutine(SelectPartUI(part, type));
	}
	//============================================================
	IEnumerator SelectPartUI(fcE_RankingPart part, fcE_RANKING_TYPE type)
	{
		// Choosing a new part opens it and closes all the others.
		if (_select_part != part)
		{
			_select_part = part;
			foreach (fcE_RankingPart p in _parts.Keys)
			{
				_parts[p].SetSelect((p == part), type);
				if (p == part)
					_go = _parts[p].gameObject;
			}
		}
		else
		{
			// Choosing the open part again closes it when no sub-tab is requested. Either way, the
			// next choice always counts as new.
			if (_parts.ContainsKey(part) == true)
			{
				if (type == fcE_RANKING_TYPE.None)
					_parts[part].SetSelect((type != fcE_RANKING_TYPE.None), type);
				_go = _parts[part].gameObject;
			}
			_select_part = fcE_RankingPart.Count;
		}
		// Reposition runs first, and Move is delayed by one frame plus 0.3 s, so it reads the
		// part's position after that.
		Reposition();
		yield return null;
		Invoke("Move", 0.3f);
	}
	//============================================================
	void Move()
	{
		if (_svm == null)
			fcGameObject.FindComponent<fcUIScrollViewMove>(gameObject, "Part_ScrollView", ref _svm);

		// Nothing is scrolled before a part has been chosen.
		if (_go != null)
			_svm.Move(_go.transform.position);

	}
	//==============================================================================================================
	public void SelectSubPart(fcE_RANKING_TYPE part, fcE_RANKING_GUILD_TYPE guild_part, fcE_RANKING_GUILDMEMBER_TYPE guildmember_type)
	{
		// Clicking the sub-tab that is already selected returns without touching any highlights.
		if (part != fcE_RANKING_TYPE.None)
		{
			if (_select_sub_part == part)
				return;

			_select_sub_part		 = part;
			_select_sub_part_guild	 = fcE_RANKING_GUILD_TYPE.None;
			_select_sub_part_guildmember = fcE_RANKING_GUILDMEMBER_TYPE.None;
		}

		if (guild_part != fcE_RANKING_GUILD_TYPE.None)
		{
			if (guild_part == _select_sub_part_guild)
				return;

			_select_sub_part_guild		 = guild_part;
			_select_sub_part			 = fcE_RANKING_TYPE.None;
			_select_sub_part_guildmember = fcE_RANKING_GUILDMEMBER_TYPE.None;
		}

		if (guildmember_type != fcE_RANKING_GUILDMEMBER_TYPE.None)
		{
			if (guildmember_type == _select_sub_part_guildmember)
				return;

			_select_sub_part_guildmember = guildmember_type;
			_select_sub_part			 = fcE_RANKING_TYPE.None;
			_select_sub_part_guild		 = fcE_RANKING_GUILD_TYPE.None;
		}

		// Each part updates its own sub-tab highlights with the same three values.
		foreach (fcUIM_Ranking_PartItem ui in _parts.Values)
		{
			ui.SetSelect(part, guild_part, guildmember_type);
		}
	}
	//============================================================
	public void SelectRanking(fcE_RANKING_TYPE type)
	{
		foreach (fcUIM_Ranking_PartItem ui in _parts.Values)
		{
			// The first part that owns the type selects that sub-tab, then opens itself on it.
			if (ui.SelectRanking(type) == false)
				continue;

			ui.SelectPart(type);
			break;
		}
	}
	//============================================================
	fcE_RankingPart	_GetRankingPartSort(string strType)
	{
		// Lookup by name; returns Count when no part name matches.
		System.Array array = System.Enum.GetValues(typeof(fcE_RankingPart));
		foreach (fcE_RankingPart part in array)
		{
			if (part.ToString() == strType)
				return part;
		}
		return fcE_RankingPart.Count;
	}
}
