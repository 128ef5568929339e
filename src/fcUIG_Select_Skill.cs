/*
 * Wraps the skill equip panel. It remembers the last deck type asked for and passes show or hide,
 * that deck type and a close callback on to the panel. A scene change hides the panel and
 * refreshes the deck type from the selected mission. OnBack closes things in this order: the spare
 * skill panel (except in the skill inherit option UI), then the recommend popup, then the panel
 * itself.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 스킬 장착하는 UI
/// </summary>
public class fcUIG_Select_Skill : fcUIGlobal
{
	private fcUIG_Select_Skill_Equip _equip_ui;
	/// <summary>
	/// Holds the last deck type other than None. A Show call with None reuses it.
	/// </summary>
	private fcE_DECK_TYPE _type = fcE_DECK_TYPE.None;
	public fcUIG_Select_Skill_Equip p_equip_ui
	{
		get
		{
			return _equip_ui;
		}
	}
	void Awake()
	{
		fcGameObject.FindComponent<fcUIG_Select_Skill_Equip>(gameObject, "UI_SelectSkill", ref _equip_ui);
	}
	//----------------------------------------------------------------------------------------------------
	public override void ChangeScene(fcE_UI_TYPE type, int part)
	{
		// 현재 미션의 천사석 덱 붙여준다.
		fcDataInfoMission mission_data = fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data;
		// With no mission selected, None is passed and the previous deck type stays.
		Show(false, mission_data != null ? mission_data._deck_type : fcE_DECK_TYPE.None);
	}
	//----------------------------------------------------------------------------------------------------
	public override bool OnBack()
	{
		if ((int)fcE_UI_TYPE.M_SkillInheritOption != fcSingleton<fcUIManager>.Instance.m_iCurUIType &&
			fcSingleton<fcUIManager>.Instance.p_spare_skill.OnBack())
			return true;

		if( p_equip_ui.gameObject.activeSelf )
		{
			if (p_equip_ui.p_skill_recommend_popup.gameObject.activeSelf)
			{
				p_equip_ui.p_skill_recommend_popup.Show(false);
				return true;
			}

			Show(false);
			return true;
		}
		return false;
	}
	//----------------------------------------------------------------------------------------------------
	public void Show(bool show, fcE_DECK_TYPE type = fcE_DECK_TYPE.None, Callback cb = null )
	{
		if(type != fcE_DECK_TYPE.None)
			_type = type;

		// The close callback is replaced on every call, including a hide with no callback.
		p_equip_ui.p_On_Close = cb;
		p_equip_ui.Show(show, _type);
	}
	public bool CheckSkillStone( fcE_DECK_TYPE type , bool message = true)
	{
		List<fcSkillSlotInfo> pDeck = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.GetSkillDeckList(type);
		// A null deck and an empty deck both count as having no skill stone. The message is shown
		// only when asked for.
		if( pDeck == null || pDeck.Count == 0 )
		{
			if( message )
			{
				// 확인 메세지 필요
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Check_SkillStone", fcE_MESSAGE_BOX_TYPE.OK);
			}
			return false;
		}
		return true;
	}
}
