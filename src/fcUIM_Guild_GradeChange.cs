/*
 * Popup for changing one guild member's grade. SetData opens it with a tween, fills the labels
 * with the member's name and marks the button for the current grade. Grade buttons only move the
 * marker and record the choice; confirm shows an OK/Cancel message and, on confirmation, sends
 * either a grade change request or a master hand-over request and closes. Closing plays the tween
 * in reverse, and at its end hides the guild info panel's selected item, re-enables the title bar
 * collider and deactivates the popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Guild_GradeChange : MonoBehaviour 
{
	/// <summary>
	/// Child button names; a click on FullBG closes the popup the same way as the exit button.
	/// </summary>
	const string _btn_exit = "Btn_Exit";
	const string _btn_member = "Btn_Member";
	const string _btn_part_master = "Btn_PartMaster";
	const string _btn_master = "Btn_Master";
	const string _btn_confirm = "Btn_Confirm";
	const string _bg = "FullBG";

	GuildMemberInfo _item_info;
	/// <summary>
	/// Defaults to the enum's zero value; SetData sets it to the member's current grade and a grade
	/// button press replaces it.
	/// </summary>
	fcE_GUILD_MEMBER_GRADE _check_grade;

	/// <summary>
	/// Markers named Select; _SelectButton shows the one whose parent matches the button name.
	/// </summary>
	List<GameObject> _select = new List<GameObject>();
	protected fcUITween _ts;

	void Awake()
	{
		fcUIEventButton.EventClick(gameObject, _btn_exit, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _btn_member, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _btn_part_master, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _btn_master, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _btn_confirm, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _bg, fcE_SOUND_TYPE.Button);

		// The tween found on BG drives opening in SetData and closing in Close.
		_ts = fcGameObject.FindComponent<fcUITween>(gameObject, "BG", ref _ts, true);
		fcGameObject.FindChilds(gameObject, "Select", ref _select);
	}
	
	void Event_Click(string strName)
	{
		if (strName == _btn_exit || _bg == strName)
			Close();
		else if (strName == _btn_member)
		{
			_SelectButton(_btn_member);
			_check_grade = fcE_GUILD_MEMBER_GRADE.MEMBER;
		}
		else if (strName == _btn_part_master)
		{
			_SelectButton(_btn_part_master);
			_check_grade = fcE_GUILD_MEMBER_GRADE.STAFF;
		}
		else if (strName == _btn_master)
		{
			_SelectButton(_btn_master);
			_check_grade = fcE_GUILD_MEMBER_GRADE.MASTER;
		}
		else if(strName == _btn_confirm)
			_SetChangeLabel(_check_grade);
	}

	/// <summary>
	/// A grade value outside the three cases leaves every marker as it was.
	/// </summary>
	public void SetData(GuildMemberInfo Data)
	{
		if (_ts != null)
			_ts.Forward();

		_item_info = Data;
		_SetLabel();

		_check_grade = (fcE_GUILD_MEMBER_GRADE)Data.grade;
		switch((fcE_GUILD_MEMBER_GRADE)Data.grade)
		{
		case fcE_GUILD_MEMBER_GRADE.MASTER: _SelectButton(_btn_master); break;
		case fcE_GUILD_MEMBER_GRADE.MEMBER: _SelectButton(_btn_member); break;
		case fcE_GUILD_MEMBER_GRADE.STAFF: _SelectButton(_btn_part_master); break;
		}
	}

	void _SetLabel()
	{
		fcGameText.SetText("GT_Guild_Message_6");
		fcGameText.Replace("{Value}", fcSingleton<fcUIManager>.Instance.GetVIPNameColor(fcNetManager.ConvertString(_item_info.name), (int)_item_info.vip_point));

		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Title_Label", "GT_Guild_GradeChange", true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Contents_Label", fcGameText.p_temp_text);
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_member, "GT_Guild_MEMBER");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_part_master, "GT_Guild_STAFF");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_master, "GT_Guild_ChangeMaster");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_confirm, "GT_Select");
	}

	/// <summary>
	/// Confirming the unchanged grade still asks again. Each case fills {Value} with the
	/// VIP-coloured name and {Grade} with the grade text. The MASTER case first shows a follow-up
	/// message and then sends a hand-over by player number instead of a grade change. Any other
	/// grade shows nothing.
	/// </summary>
	void _SetChangeLabel(fcE_GUILD_MEMBER_GRADE Grade)
	{
		fcGameText.SetText("GT_Guild_Message_7");
		fcGameText.Replace("{Value}", fcSingleton<fcUIManager>.Instance.GetVIPNameColor(fcNetManager.ConvertString(_item_info.name), (int)_item_info.vip_point));
		
		switch(Grade)
		{
		case fcE_GUILD_MEMBER_GRADE.MEMBER:
			fcGameText.Replace("{Grade}", fcSingleton<fcGameText>.Instance.GetText("GT_Guild_MEMBER", true));
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK_CANCEL, delegate(fcE_MESSAGE_BOX_CONFIRM_TYPE confirm) { if(confirm != fcE_MESSAGE_BOX_CONFIRM_TYPE.Confirm) return;
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.Packet_SetGuildMemberGradeReq(_item_info, fcE_GUILD_MEMBER_GRADE.MEMBER);
				Close();
			});
			break;
		case fcE_GUILD_MEMBER_GRADE.STAFF:
			fcGameText.Replace("{Grade}", fcSingleton<fcGameText>.Instance.GetText("GT_Guild_STAFF", true));
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK_CANCEL, delegate(fcE_MESSAGE_BOX_CONFIRM_TYPE confirm) { if(confirm != fcE_MESSAGE_BOX_CONFIRM_TYPE.Confirm) return;
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.Packet_SetGuildMemberGradeReq(_item_info, fcE_GUILD_MEMBER_GRADE.STAFF);
				Close();
			});
			break;
		case fcE_GUILD_MEMBER_GRADE.MASTER:
			fcGameText.Replace("{Grade}", fcSingleton<fcGameText>.Instance.GetText("GT_Guild_MASTER", true));
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK_CANCEL, delegate(fcE_MESSAGE_BOX_CONFIRM_TYPE confirm) { if(confirm != fcE_MESSAGE_BOX_CONFIRM_TYPE.Confirm) return;
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Guild_Message_8", fcE_MESSAGE_BOX_TYPE.OK);
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.Packet_HandOverGuildMasterReq(_item_info.player_no);
				Close();
			});
			break;
		}
	}

	void _SelectButton(string TabName)
	{
		foreach (GameObject go in _select)
		{
			go.SetActive(go.transform.parent.name == TabName ? true : false);
		}
	}

	/// <summary>
	/// Cleanup runs in the tween's completion callback, so the popup stays visible until the
	/// reverse tween finishes.
	/// </summary>
	public void Close()
	{
		_ts.Reverse(delegate ()
		{
			fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.p_select_item.SetActive(false);
			fcSingleton<fcUIManager>.Instance.p_titlebar.AssetCollider(true);
			gameObject.SetActive(false);
		});
	}
}
