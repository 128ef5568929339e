/*
 * Drives the deck selection toggles of a hero info view. Awake registers toggles Btn_1 to Btn_3.
 * UpdataInfo shows or hides the panel depending on other windows and then checks the current
 * deck's toggle one fixed update later. A click is checked against the VIP deck allowance and then
 * either requests a deck change or sets the ranking-match equip UI's deck.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 히어로 인포 뷰, 아이템 덱
/// </summary>
public class fcUIM_HeroInfo_View_Item_Deck : MonoBehaviour
{
	fcE_ITEM_DECK_TYPE _cur_type;

	bool _is_rankingmatch;
	public bool p_is_rankingmatch { get { return _is_rankingmatch; } set { _is_rankingmatch = value; } }

	List<UIToggle> _select_button_list = new List<UIToggle>();

	void Awake()
	{
		UIToggle select_toggle = null;
		// The scan stops at the first missing toggle, so list index i-1 always matches button i.
		for (int i = 1; i < 4; ++i)
		{
			select_toggle = null;
			fcGameObject.FindComponent<UIToggle>(this.gameObject, "Btn_" + i.ToString(), ref select_toggle, false);
			if (select_toggle == null)
				break;

			fcUIEventButton.EventClick(this.gameObject, "Btn_" + i.ToString(), fcE_SOUND_TYPE.Button);

			select_toggle.gameObject.SetActive(true);
			_select_button_list.Add(select_toggle);
		}
	}

	/// <summary>
	/// 정보 갱신
	/// </summary>
	public void UpdataInfo()
	{
		this.gameObject.SetActive(IsActive());
		// This is cleared on every refresh, so ranking-match mode has to be set again after each
		// call.
		_is_rankingmatch = false;

		if (this.gameObject.activeSelf)
			StartCoroutine(DeckUpdate());
	}

	IEnumerator DeckUpdate()
	{
		yield return new WaitForFixedUpdate();

        // Deck types are 1-based here. For example, type 2 maps to index 1, and anything below 1
        // clamps to 0.
        int deck_idx = ((int)fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_cur_deck_type - 1 < 0) ? 0 : (int)fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_cur_deck_type - 1;

		_select_button_list[deck_idx].value = true;
	}

	/// <summary>
	/// 활성화 체크
	/// </summary>
	bool IsActive()
	{
		// While another window covers the title bar, the panel shows only if the skill selection's
		// equip UI is open.
		if (fcSingleton<fcUIManager>.Instance.p_titlebar.p_active_other_window)
		{
			if (fcSingleton<fcUIManager>.Instance.p_select_skill != null && fcSingleton<fcUIManager>.Instance.p_select_skill.p_equip_ui.gameObject.activeSelf)
				return true;

			return false;
		}
		else if (fcSingleton<fcUIManager>.Instance.p_spare_skill != null && fcSingleton<fcUIManager>.Instance.p_spare_skill.gameObject.activeSelf && (fcSingleton<fcUIManager>.Instance.p_spare_skill.p_ui_type == fcUIG_Spare_Skill.UIType.M_Save))
			return false;
		return true;
	}

	void Event_Click(string str_name)
	{
		//덱 변경
		if (str_name.Contains("Btn_"))
		{
			for (int i = 1; i < 4; ++i)
			{
				if (str_name == "Btn_" + i.ToString())
				{
					fcDataInfoVIP data = fcSingleton<fcDataManager>.Instance.GetVipContentsData(fcSingleton<fcPlayerInfo>.Instance.p_base_info._vip, fcE_VIP_CONTENTS_TYPE.DeckSaveRight);
					// This value acts as the highest allowed deck number. With 2, clicking Btn_3
					// shows the error and re-checks the current deck's toggle.
					if (data._int < i)
					{
						fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_EquipDeckSave_VIP_Error", fcE_MESSAGE_BOX_TYPE.OK);
						int deck_idx = ((int)fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_cur_deck_type - 1 < 0) ? 0 : (int)fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_cur_deck_type - 1;
						_select_button_list[deck_idx].value = true;
						return;
					}

					ProcessDeckChange((fcE_ITEM_DECK_TYPE)i);

					break;
				}
			}
		}
	}

	/// <summary>
	/// 덱 타입 처리
	/// </summary>
	void ProcessDeckChange(fcE_ITEM_DECK_TYPE type)
	{
		//모드 별 처리 분기
		if (!_is_rankingmatch)
		{
			//만약에 선택 된 덱과 다르면 해당 덱으로 변경함
			if (type != fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_cur_deck_type)
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.Packet_UpdateItemDeckReq(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_Uid, type);
		}
		else
		{
			// No packet is sent in this mode, and the change applies only while skill selection is
			// active.
			if (type != fcSingleton<fcUIManager>.Instance.p_select_skill.p_equip_ui.p_select_item_deck)
			{
				if (fcSingleton<fcUIManager>.Instance.p_select_skill.gameObject.activeSelf)
					fcSingleton<fcUIManager>.Instance.p_select_skill.p_equip_ui.p_select_item_deck = type;
			}
		}
	}
}
