/*
 * One sub-tab under a ranking part, holding a single ranking, guild or guild member type set by
 * one SetData overload. Its label text key is built from that type's name. Clicking it tells the
 * part scroll view to select it and the ranking UI to load that ranking.
 */
using UnityEngine;

public class fcUIM_Ranking_SubPartItem : MonoBehaviour
{
	//============================================================
	//Define
	//============================================================
	const string _btn_bg = "Background";
	//============================================================
	//Local	Value
	//============================================================	
	GameObject _go_select;
	/// <summary>
	/// Only the field set by SetData is assigned; p_type exposes just the player ranking one.
	/// </summary>
	fcE_RANKING_TYPE			_type;
	fcE_RANKING_GUILD_TYPE		_type_guild;
	fcE_RANKING_GUILDMEMBER_TYPE _type_guildmember;
	//============================================================
	//============================================================
	//============================================================
	public fcE_RANKING_TYPE p_type
	{
		get { return _type; }
	}

	void Awake()
	{
		fcUIEventButton.EventClick(gameObject, _btn_bg, fcE_SOUND_TYPE.Button);
		_go_select = fcGameObject.FindChild(gameObject, "Select");
	}
	//============================================================
	void Event_Click(string strName)
	{
		if (strName == _btn_bg)
			SelectPart();
	}

	//============================================================

	//==============================================================================================================
	public void ResetUILabel()
	{
		// Each non-None type writes the same label, so a later one overwrites an earlier one.
		if (_type != fcE_RANKING_TYPE.None)
			fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "SubPart_Label", "GT_Ranking_SubTab_" + _type.ToString(), true);

		if (_type_guild != fcE_RANKING_GUILD_TYPE.None)
			fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "SubPart_Label", "GT_Ranking_SubTab_" + _type_guild.ToString(), true);

		if (_type_guildmember != fcE_RANKING_GUILDMEMBER_TYPE.None)
			fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "SubPart_Label", "GT_Ranking_SubTab_" + _type_guildmember.ToString(), true);
	}

	//==============================================================================================================
	public void SelectPart()
	{
		// Selection is updated before the ranking is loaded.
		fcSingleton<fcUIManager>.Instance.p_ranking_ui.p_part_scr.SelectSubPart(_type, _type_guild, _type_guildmember);
		fcSingleton<fcUIManager>.Instance.p_ranking_ui.SetRanking(_type, _type_guild, _type_guildmember);
	}
	//==============================================================================================================
	public void SetData(fcE_RANKING_TYPE type)
	{
		_type	   = type;
		// New sub-tabs start without the highlight.
		_go_select.SetActive(false);
		ResetUILabel();
	}
	//==============================================================================================================
	public void SetData(fcE_RANKING_GUILD_TYPE type)
	{
		_type_guild	   = type;
		_go_select.SetActive(false);
		ResetUILabel();
	}
	//==============================================================================================================
	public void SetData(fcE_RANKING_GUILDMEMBER_TYPE type)
	{
		_type_guildmember = type;
		_go_select.SetActive(false);
		ResetUILabel();
	}
	//==============================================================================================================
	public void SetSelect(fcE_RANKING_TYPE type, fcE_RANKING_GUILD_TYPE guild_type, fcE_RANKING_GUILDMEMBER_TYPE guildmember_type)
	{
		// Each non-None argument sets the highlight, so when several are given the last check
		// decides. For example, a matching guild_type turns the highlight on even after a
		// non-matching type turned it off.
		if (type != fcE_RANKING_TYPE.None)
			_go_select.SetActive(type == _type ? true : false);

		if (guild_type != fcE_RANKING_GUILD_TYPE.None)
			_go_select.SetActive(_type_guild == guild_type ? true : false);

		if (guildmember_type != fcE_RANKING_GUILDMEMBER_TYPE.None)
			_go_select.SetActive(_type_guildmember == guildmember_type ? true : false);
	}
}
