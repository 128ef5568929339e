/*
 * A collapsible ranking tab whose header shows a part name. When the tab opens, a tween reveals a
 * column of sub-tab items that SetData built. Header clicks go to the part scroll view, which
 * calls SetSelect back on every part. Sub-tab lookups by type or by 1-based position walk the same
 * list in creation order.
 */
using UnityEngine;
using System.Collections.Generic;


public class fcUIM_Ranking_PartItem : MonoBehaviour
{
	//============================================================
	//Define
	//============================================================
	const string _btn_bg = "Background";
	//============================================================
	//Local	Value
	//============================================================
	UIPlayTween _tw;
	/// <summary>
	/// Highlight shown while this part is open.
	/// </summary>
	GameObject _go_select;
	GameObject _go_tween;
	/// <summary>
	/// Arrow rotated 180 degrees while the part is open.
	/// </summary>
	GameObject _go_arow;
	/// <summary>
	/// Sub-tab items in the order SetData created them, which is also their vertical order.
	/// </summary>
	List<fcUIM_Ranking_SubPartItem> _list = new List<fcUIM_Ranking_SubPartItem>();
	/// <summary>
	/// Count until SetData assigns a real part.
	/// </summary>
	fcE_RankingPart _part = fcE_RankingPart.Count;
	//============================================================
	//============================================================
	//============================================================
	void Awake()
	{
		fcUIEventButton.EventClick(gameObject, _btn_bg, fcE_SOUND_TYPE.Button);
		fcGameObject.FindComponent<UIPlayTween>(gameObject, _btn_bg, ref _tw);

		_go_tween = fcGameObject.FindChild(gameObject, "Tween");
		_go_arow = fcGameObject.FindChild(gameObject, "Arow");
		_go_select = fcGameObject.FindChild(gameObject, "Select");
		_go_select.SetActive(false);
	}
	//============================================================
	void Event_Click(string strName)
	{
		if (strName == _btn_bg)
		{
			SelectPart();
		}
	}

	//============================================================

	//==============================================================================================================
	public void ResetUILabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Part_Label", "GT_Ranking_Tab_" + _part.ToString(), true);
	}

	//==============================================================================================================
	public void SelectPart(fcE_RANKING_TYPE type = fcE_RANKING_TYPE.None)
	{
		// The scroll view decides whether this opens or closes the part; type None opens the first
		// sub-tab.
		fcSingleton<fcUIManager>.Instance.p_ranking_ui.p_part_scr.SelectPart(_part, type);
	}
	//==============================================================================================================
	public void SetData(fcE_RankingPart part, List<fcE_RANKING_TYPE> list, List<fcE_RANKING_GUILD_TYPE> guild_list, List<fcE_RANKING_GUILDMEMBER_TYPE> guildmember_list)
	{
		_part = part;
		ResetUILabel();

		foreach (fcE_RANKING_TYPE type in list)
		{
			fcUIM_Ranking_SubPartItem ui = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_Ranking_SubPartItem>(_go_tween.transform, "UIM_Ranking_SubPartItem");
			ui.SetData(type);
			_list.Add(ui);

			// At most one guild item is added, directly after the ranking item whose numeric value
			// it matches.
			foreach (fcE_RANKING_GUILD_TYPE guild_type in guild_list)
			{
				if (type != (fcE_RANKING_TYPE)guild_type)
					continue;

				fcUIM_Ranking_SubPartItem ui_guild = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_Ranking_SubPartItem>(_go_tween.transform, "UIM_Ranking_SubPartItem");
				ui_guild.SetData(guild_type);
				_list.Add(ui_guild);
				break;
			}

			// Same rule for the guild member list, whose item follows any guild item.
			foreach (fcE_RANKING_GUILDMEMBER_TYPE guildmember in guildmember_list)
			{
				if (type != (fcE_RANKING_TYPE)guildmember)
					continue;

				fcUIM_Ranking_SubPartItem ui_guild = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_Ranking_SubPartItem>(_go_tween.transform, "UIM_Ranking_SubPartItem");
				ui_guild.SetData(guildmember);
				_list.Add(ui_guild);
				break;
			}
		}

		int count = 0;
		foreach (fcUIM_Ranking_SubPartItem ui in _list)
		{
			// Items stack downward 85 units apart, so the third sits at y = -170.
			float pos = -1 * 85 * count;
			ui.transform.localPosition = new Vector3(0, pos, 0);
			++count;
		}

		// Starts collapsed and unselected.
		_go_tween.SetActive(false);
		SetSelect(false);
	}
	//==============================================================================================================
	public void SetSelect(bool active, fcE_RANKING_TYPE type = fcE_RANKING_TYPE.None)
	{
		_go_select.SetActive(active);

		// 1-based position among sub-tabs whose p_type is not None, or 0 if not found.
		int idx = GetPartIndex(type);
		// Collapses only when closing with no matching sub-tab and while the tween is shown.
		if (idx <= 0 && active == false && _go_tween.activeSelf == true)
			_tw.Play(false);

		if (active == true && _go_tween.activeSelf == false)
			_tw.Play(true);

		_go_arow.transform.localRotation = Quaternion.Euler((active) ? new Vector3(0, 0, 180) : Vector3.zero);
		// A type that is not found gives idx 0, so SelectIndex selects nothing. Without a type,
		// the first counted sub-tab is picked.
		if (active == true && type != fcE_RANKING_TYPE.None)
			SelectIndex(idx);
		else if (active == true)
			SelectIndex(1);
	}
	//==============================================================================================================
	public void SetSelect(fcE_RANKING_TYPE type, fcE_RANKING_GUILD_TYPE guild_type, fcE_RANKING_GUILDMEMBER_TYPE guildmember)
	{
		foreach (fcUIM_Ranking_SubPartItem ui in _list)
		{
			ui.SetSelect(type, guild_type, guildmember);
		}
	}
	//==============================================================================================================
	public bool SelectRanking(fcE_RANKING_TYPE type)
	{
		foreach (fcUIM_Ranking_SubPartItem ui in _list)
		{
			// Sub-tabs whose p_type is None are never matched here.
			if (ui.p_type == fcE_RANKING_TYPE.None)
				continue;

			if (ui.p_type != type)
				continue;

			// Selecting the sub-tab both highlights it and asks the ranking UI for that list.
			ui.SelectPart();
			return true;
		}
		return false;
	}
	//==============================================================================================================
	public void SelectIndex(int no)
	{
		int count = 0;
		foreach (fcUIM_Ranking_SubPartItem ui in _list)
		{
			if (ui.p_type == fcE_RANKING_TYPE.None)
				continue;

			++count;
			// no is 1-based and follows the same counting as GetPartIndex.
			if (count != no)
				continue;

			ui.SelectPart();
		}
	}
	//==============================================================================================================
	int GetPartIndex(fcE_RANKING_TYPE type)
	{
		int count = 0;
		foreach (fcUIM_Ranking_SubPartItem ui in _list)
		{
			if (ui.p_type == fcE_RANKING_TYPE.None)
				continue;

			++count;
			if (ui.p_type != type)
				continue;

			return count;
		}
		return 0;
	}
}
