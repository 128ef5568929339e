/*
 * Guild screen controller that owns three sub-panels (info, skill, rank) and four tab buttons, and
 * turns tab clicks into UI manager scene requests. _ChangeScene receives a part number, highlights
 * the matching tab and refreshes the button labels. SetSceneType records which guild is shown and
 * whether it is a visit to another guild; during a visit it hides the rank and search tabs and
 * passes the same values to the info panel. OnBack asks each panel in turn whether it consumes the
 * back action.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Guild : fcUIScene
{
	/// <summary>
	/// Child button names; each one is registered for clicks in Awake, compared in Event_Click and
	/// used to set that button's label.
	/// </summary>
	const string _tab_guild_info = "GuildInfo";
	const string _tab_guild_skill = "GuildSkill";
	const string _tab_guild_rank = "GuildRank";
	const string _tab_guild_search = "GuildSearch";

	public fcUIM_Guild_GuildInfo p_guild_info { get { return _guild_info; } set { _guild_info = value; } }
	public fcUIM_Guild_GuildSkill p_guild_skill { get { return _guild_skill; } set { _guild_skill = value; } }
	public fcUIM_Guild_GuildRank p_guild_rank { get { return _guild_rank; } set { _guild_rank = value; } }
	public fcE_GUILD_MEMBER_GRADE p_my_grade { get { return _my_grade; } set { _my_grade = value; } }
	public bool p_is_visite { get { return _is_visite; } set { _is_visite = value; } }
	public long p_guild_no { get { return _guild_no; } set { _guild_no = value; } }
	public GuildInfo p_other_guild_info { get { return _other_guild_info; } set { _other_guild_info = value; } }

	fcUIM_Guild_GuildInfo _guild_info;
    fcUIM_Guild_GuildSkill _guild_skill;
	fcUIM_Guild_GuildRank _guild_rank;

	/// <summary>
	/// Kept from Awake so that SetSceneType can hide the rank and search tabs while another guild
	/// is being visited.
	/// </summary>
	GameObject _tab_rank;
	GameObject _tab_search;

	/// <summary>
	/// Holds the panel currently shown, so a click on the tab that is already active does not
	/// request the same scene again; starts as GuildInfo.
	/// </summary>
	fcE_UI_PART _now_type = fcE_UI_PART.GuildInfo;
	/// <summary>
	/// Every child named Tab_Select; _SelectButton matches each one's parent name against a tab
	/// name.
	/// </summary>
	List<GameObject> _select = new List<GameObject>();

	fcE_GUILD_MEMBER_GRADE _my_grade;

	bool _is_visite;

	long _guild_no;
	GuildInfo _other_guild_info;

	void Awake()
	{
		_guild_info = FindPart<fcUIM_Guild_GuildInfo>((int)fcE_UI_PART.GuildInfo, "Part_GuildInfo");
		_guild_skill = FindPart<fcUIM_Guild_GuildSkill>((int)fcE_UI_PART.GuildSkill, "Part_GuildSkill");
		_guild_rank = FindPart<fcUIM_Guild_GuildRank>((int)fcE_UI_PART.GuildRank, "Part_GuildRank");

		fcUIEventButton.EventClick(gameObject, _tab_guild_info, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _tab_guild_skill, fcE_SOUND_TYPE.Button);
		// Only the rank and search button objects are kept, because SetSceneType toggles them.
		_tab_rank = fcUIEventButton.EventClick(gameObject, _tab_guild_rank, fcE_SOUND_TYPE.Button);
		_tab_search = fcUIEventButton.EventClick(gameObject, _tab_guild_search, fcE_SOUND_TYPE.Button);

		fcGameObject.FindChilds(gameObject, "Tab_Select", ref _select);
	}

	public void ResetUILabel()
    {
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _tab_guild_info, "GT_Guild_GuildInfo");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _tab_guild_skill, "GT_Guild_GuildSkill");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _tab_guild_rank, "GT_Guild_GuildRank");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _tab_guild_search, "GT_Guild_Search");
	}

	/// <summary>
	/// The enum member's name is used as the tab name, so highlighting works only if the tab
	/// objects carry the enum names; for example, GuildSkill matches the button named GuildSkill.
	/// </summary>
	public override void _ChangeScene(int iPartType)
	{
		fcE_UI_PART temp_type = (fcE_UI_PART)iPartType;
		_SelectButton(temp_type.ToString());
		_now_type = temp_type;

		ResetUILabel();
	}

	public override void _CloseScene()
	{

	}

	/// <summary>
	/// Panels are asked in the order info, skill, rank; the first one that returns true ends the
	/// chain and the back action counts as handled.
	/// </summary>
	public override bool OnBack()
	{
		if (p_guild_info.OnBack())
			return true;

		if (p_guild_skill.OnBack())
			return true;

		if (p_guild_rank.OnBack())
			return true;

		return false;
	}

	/// <summary>
	/// The info, skill and rank tabs change scene only when their panel is not already current; the
	/// search tab always opens the guild list.
	/// </summary>
	void Event_Click(string strName)
	{
		// ±æµåÁ¤º¸
		if (strName == _tab_guild_info)
		{
			if (_now_type != fcE_UI_PART.GuildInfo)
			{
				fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Guild, (int)fcE_UI_PART.GuildInfo);
			}
		}
		// ±æµå½ºÅ³
		else if (strName == _tab_guild_skill)
		{
			if (_now_type != fcE_UI_PART.GuildSkill)
			{
				fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Guild, (int)fcE_UI_PART.GuildSkill);
			}
		}
		// ±æµå ·©Å· (ÀÚ½Å ±æµå¸¸)
		else if (strName == _tab_guild_rank)
		{
			if (_now_type != fcE_UI_PART.GuildRank)
			{
				fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Guild, (int)fcE_UI_PART.GuildRank);
			}
		}
		// ±æµå °Ë»ö
		else if(strName == _tab_guild_search)
		{
			// The current UI type and part are stored as a reservation before the guild list scene
			// opens at part 0.
			fcSingleton<fcUIManager>.Instance.SetReservationScene((fcE_UI_TYPE)fcSingleton<fcUIManager>.Instance.m_iCurUIType, fcSingleton<fcUIManager>.Instance.m_iCurPart);
			fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Guild_GuildList, 0);
		}
	}

	/// <summary>
	/// A true visite hides the rank and search tabs. It needs Awake to have run, because the tab
	/// references are set there.
	/// </summary>
	public void SetSceneType(long guild_no, bool visite = false)
	{
		_is_visite = visite;
		_guild_no = guild_no;

		_tab_rank.SetActive((_is_visite) ? false : true);
		_tab_search.SetActive((_is_visite) ? false : true);

		p_guild_info.SetSceneType(_guild_no, _is_visite);
	}

	/// <summary>
	/// Activates only the markers whose parent is named TabName and deactivates every other one.
	/// </summary>
	void _SelectButton(string TabName)
	{
		foreach (GameObject go in _select)
		{
			go.SetActive(go.transform.parent.name == TabName ? true : false);
		}
	}

	public void OnClick_Exit()
	{
		fcSingleton<fcUIManager>.Instance.MovePrevScene();
	}
}
