/*
 * A popup for choosing one reward from a selection-box item. Show(true, item) activates the popup
 * and plays its tween forward. SetData then fills the scroll view from the item's reward list for
 * the hero's character type. The scroll view selects the first slot through OnSlotClick, which
 * records the chosen reward, moves the highlight and rebuilds the description. The Get button
 * sends a use-item request with the stored item uid and the chosen reward's type and value.
 * Closing plays the tween in reverse and deactivates the popup once it finishes; the back button
 * and a switch to the main scene also close it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 보상상자
/// </summary>
public class fcUIG_SelectBox : fcUIGlobal
{
	/// <summary>
	/// Names of the button children. Awake registers clicks on them, and Event_Click matches the
	/// name it receives against these constants.
	/// </summary>
	private const string _str_btn_close = "Btn_Close";
	private const string _str_btn_get = "Btn_Get";

	// 리워드 스크롤 뷰
	private fcUIG_SelectBox_ScrollView _sv;

	// 설명
	private UILabel _label_desc;
	/// <summary>
	/// The uid of the box item being opened. SetData stores it and the Get request sends it.
	/// </summary>
	private ulong _item_uid;

	// 현재 선택중인 리워드
	private fcRewardData _cur_reward_data;
	// TweenScale
	private fcUITween _ts;

	/// <summary>
	/// Reads activeSelf, so this stays true while the closing tween is still playing.
	/// </summary>
	public bool p_is_show
	{
		get
		{
			return gameObject.activeSelf;
		}
	}
	//----------------------------------------------------------------------------------------------------
	void Awake()
	{
		fcUIEventButton.EventClick(gameObject,  _str_btn_close , fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject,	_str_btn_get , fcE_SOUND_TYPE.Button);

		// 설명
		fcGameObject.FindComponent<UILabel>( gameObject , "Label_OptionInfo", ref _label_desc );
		fcGameObject.FindComponent<fcUIG_SelectBox_ScrollView>( gameObject , "ScrollView" , ref _sv );
		fcGameObject.FindComponent<fcUITween>( gameObject , "UI_SelectBox ", ref _ts, true );

		// Fills the Get button's label from the game text key.
		ResetUILabel();
	}
	//----------------------------------------------------------------------------------------------------
	public void ResetUILabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _str_btn_get, "GT_Get");
	}
	//----------------------------------------------------------------------------------------------------
	/// <summary>
	/// 보상 상자 보기
	/// </summary>
	/// <param name="item_info"></param>
	public void Show( bool is_show, fcItemInfo item_info = null )
	{
		if(is_show)
		{
			// The tween plays forward only when the popup becomes visible. Calling Show(true) on
			// an open popup just reloads the data without replaying the animation.
			if( gameObject.activeSelf == false )
			{
				gameObject.SetActive(true);
				_ts.Forward();
			}
		}		
		else
		{
			// Deactivation waits for the reverse tween to finish. The early return means item_info
			// is ignored when hiding.
			_ts.Reverse(delegate()
			{
				gameObject.SetActive(false);
			});			
			return;
		}

		if(item_info != null)
		{
			SetData( item_info );
		}
	}
	//----------------------------------------------------------------------------------------------------
	public void SetData(fcItemInfo item_info)
	{
		List<fcRewardData> list = new List<fcRewardData>();
		// If the item has no reward list for the hero's character type, a message is shown and the
		// popup closes instead of opening with an empty list.
		if (!item_info.p_data.GetRewardListInSelectBox(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_character_type, ref list))
		{
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Party_Ready_Message", fcE_MESSAGE_BOX_TYPE.OK, null);
			this.Show(false, null);
			return;
		}
		// The uid and title change only when the reward list was found.
		_item_uid = item_info.p_uid;
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Title_Label", item_info.p_item_name);
		// Init rebuilds the slots and selects the first one, which calls back into OnSlotClick and
		// fills the description.
		_sv.Init( list );
	}
	//----------------------------------------------------------------------------------------------------
	private void Event_Click(string event_name)
	{
		if(event_name == _str_btn_close)
		{
			Show(false);
		}
		else if(event_name == _str_btn_get)
		{
			// The reward type goes out as its enum's integer value, together with the reward
			// value. The chosen reward comes from the last OnSlotClick, and Init makes that call
			// for the first slot.
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.Packet_UseItemReq(_item_uid, (int)_cur_reward_data.type, _cur_reward_data.value);
		}
	}
	//----------------------------------------------------------------------------------------------------
	public void OnSlotClick(fcUIG_ItemRewardSlot slot)
	{
		// Every marker is cleared and then only this slot is marked green, so one slot at a time
		// is highlighted.
		_cur_reward_data = slot.p_reward_data;
		_sv.ClearItemMaker();
		slot.SetMarker(true, Color.green);
		SetDesc();
	}
	//----------------------------------------------------------------------------------------------------
	private void SetDesc()
	{
		// fcGameText works as a static text buffer: it is reset here, filled by Append calls, and
		// read back through p_temp_text at the end.
		fcGameText.Reset();

		if (_cur_reward_data.type == fcE_REWARD_TYPE.Item)
		{
			fcItemInfo _item_info = new fcItemInfo( _cur_reward_data.value );

			// 아이템 옵션
			List<fcDataInfoItemOption> opt_list = new List<fcDataInfoItemOption>();
			if (_item_info.p_data._option_group != null)
				_item_info.p_data._option_group.GetItemOptionList(ref opt_list);

			// 아이템 데이터
			fcDataInfoItem data = _item_info.p_data;

			// Equip, Artifact and Avatar items get a colored grade heading and an optional stat
			// line. Other item types show only their name.
			if (data.p_item_type == fcE_ITEM_TYPE.Equip || data.p_item_type == fcE_ITEM_TYPE.Artifact || data.p_item_type == fcE_ITEM_TYPE.Avatar)
			{
				#region 장비 or 유물인 경우 능력치 Text 생성
				// The grade color tag opened here is closed by the "[-]" appended after the name.
				fcGameText.Append(fcItemManager.GetItemGradeColorString(data.p_item_grade, false));		// 등급 색
				fcGameText.Append("[" + data.GetString_GradeType() + "]");									// 등급
				fcGameText.Append(data.p_name + "[-]");												// 이름

				// The stat line is added only for a positive ability value. Otherwise only spacing
				// is written.
				if (data._ability_value > 0)
				{
					fcGameText.Append("\n\n");
					fcGameText.Append(fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_HERO_STATUS_" + data._ability_type.ToString()));
					fcGameText.Append(" " + data._ability_value.ToString());
					fcGameText.Append("\n\n\n");
				}
				else
				{
					fcGameText.Append("\n\n\n");
				}

				#endregion
			}
			else
			{
				fcGameText.Append(data.p_name + "\n\n\n\n");
			}

			// The unique-option block appears only for non-artifact items that have option data.
			if (!data.p_is_artifact && data._item_option_data != null)
			{
				#region 고유 옵션 Text생성
				fcGameText.Append("[FFFFFF]" + fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_Option_Unique") + "\n");
				fcGameText.Append("[ed841a]" + data._item_option_data.ToGameText_Option() + "\n\n");
				#endregion
			}

			#region 옵션 Text 생성
			fcGameText.Append("[7d7aff]");
			// Non-consumables list each option in the shared color. Consumables show their
			// description in white instead.
			if (data.p_item_type != fcE_ITEM_TYPE.Consumable)
			{
				foreach (var opt in opt_list)
				{
					fcGameText.Append(opt.ToGameText_Option() + "\n");
				}
			}
			else
			{
				fcGameText.Append("[FFFFFF]" + data._desc);
			}
			#endregion

			if (data.p_item_type == fcE_ITEM_TYPE.Equip)
			{
				string itemEquipDesc = fcSingleton<fcGameText>.Instance.GetEquipItemString((byte)data.p_item_equip_type);
				// The equip-type text is added only when it is non-empty.
				if (itemEquipDesc.Length > 0)
				{
					fcGameText.Append("\n\n" + itemEquipDesc);
				}
			}
		}
		else if (_cur_reward_data.type == fcE_REWARD_TYPE.AngelStone)
		{
			fcDataInfoSkill dataInfoSkill = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>( _cur_reward_data.value, fcE_DATAINFO_TYPE.Skill);
			// The hero's own skill with the same key is passed, with the hero's level, to
			// ToGameText_Skill to build the skill text.
			fcSkill skill = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.FindSkill(dataInfoSkill._key);

			// 스킬 이름
			string strDataInfo = string.Empty;
			
			strDataInfo = fcSingleton<fcGameText>.Instance.GetAngelStoneNameCount(dataInfoSkill, true) + "\n\n\n\n";
			string strSkillText = string.Empty;
			string strSubInfo = dataInfoSkill.ToGameText_Skill(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level, skill, out strSkillText, false);
			strDataInfo += strSubInfo;

			// The buffer is reset again, and the whole angel-stone text goes in as one string.
			fcGameText.Reset();
			fcGameText.Append(strDataInfo);
		}

		_label_desc.text = fcGameText.p_temp_text;
	}
	//----------------------------------------------------------------------------------------------------
	public override void ChangeScene(fcE_UI_TYPE type, int part)
	{
		// Only a switch to M_Main closes the popup; other UI types leave it as it is.
		switch (type)
		{
		case fcE_UI_TYPE.M_Main:
			if( p_is_show )
			{
				Show(false);
			}
			break;			
		}
	}
	//----------------------------------------------------------------------------------------------------
	/// <summary>
	/// 뒤로가기 처리
	/// </summary>
	/// <returns></returns>
	public override bool OnBack()
	{
		// Returns true when it handled the back press by closing the popup.
		if (gameObject.activeSelf)
		{
			Show(false);
			return true;
		}
		return false;
	}
}
