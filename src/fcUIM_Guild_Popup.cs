/*
 * Shows the action popup for one guild member. AddData registers the popup as the guild info's
 * p_select_popup, stores the member and builds the buttons. _SetData picks a button prefab from
 * the visit/rank flags and the viewer's own grade, then registers clicks only for the buttons that
 * prefab has. Actions may clear the guild list's selected-row highlight. Close plays the tween in
 * reverse, clears the registration and destroys the popup.
 */
using UnityEngine;

public class fcUIM_Guild_Popup : MonoBehaviour
{
    private const string _btn_info = "Btn_Info";
    private const string _btn_whisper = "Btn_Whisper";
    private const string _btn_grade = "Btn_Grade";
    private const string _btn_exile = "Btn_Exile";
    private const string _touch_collider = "TouchCollider";

    /// <summary>
    /// The member every action targets. AddData sets it, and it is null before that call.
    /// </summary>
    private GuildMemberInfo _item_info;
    protected fcUITween _ts;

    /// <summary>
    /// Set when the popup is opened from the rank list, which forces the info-only layout used for
    /// visits.
    /// </summary>
    private bool _is_rank;

    private void Awake()
    {
        // Only the touch collider is wired here. The action buttons are wired in _SetData once the
        // chosen prefab exists.
        fcUIEventButton.EventClick(this.gameObject, _touch_collider, fcE_SOUND_TYPE.Button);
    }
    
    private void Event_Click(string strName)
    {
        if (strName == _btn_info)
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_GetHeroInfoReq(_item_info.player_no, 0, fcE_HERO_INFO_TYPE.Normal, fcE_PLAYER_INFO_TYPE.InfoPopup);

            // Clears the selected-row highlight if there is one. The info, whisper, exile and
            // touch branches all do this.
            if (null != fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.p_select_item)
            {
                fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.p_select_item.SetActive(false);
            }

            Close();
        }
        else if (strName == _btn_whisper)
        {
            fcSingleton<fcUIManager>.Instance.p_chat.SetUserWhisper( fcNetManager.ConvertString(_item_info.name));

            if (null != fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.p_select_item)
            {
                fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.p_select_item.SetActive(false);
            }

            Close();
        }
        else if (strName == _btn_grade)
        {
            // Grade changes are handed to the guild info view with this member. This branch only
            // closes the popup.
            fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.ChangeGrade(_item_info);

            Close();
        }
        else if (strName == _btn_exile)
        {
            // The exile prompt shows the member's name in its VIP colour. The callback clears the
            // highlight and closes the popup for any answer, but only OK sends
            // Packet_QuitGuildReq.
            fcGameText.SetText("GT_Guild_Message_10");
            fcGameText.Replace("{Value}", fcSingleton<fcUIManager>.Instance.GetVIPNameColor(fcNetManager.ConvertString(_item_info.name), (int)_item_info.vip_point));
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK_CANCEL, delegate(fcE_MESSAGE_BOX_CONFIRM_TYPE confirm)
            {
                if (confirm == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
	            {
                    fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.Packet_QuitGuildReq(_item_info.player_no);
                }

                if (null != fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.p_select_item)
                {
                    fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.p_select_item.SetActive(false);
                }

                Close();
            });
        }
        else if (strName == _touch_collider)
        {
            if (null != fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.p_select_item)
            {
                fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.p_select_item.SetActive(false);
            }

            Close();
        }
    }

    public void AddData(GuildMemberInfo Data, bool is_rank = false)
    {
        // The popup registers itself before it builds anything, and Close clears the registration
        // when the popup is destroyed.
        fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.p_select_popup = this;
        _item_info = Data;
        _is_rank = is_rank;

        _SetData();
    }

    void _SetData()
    {
        // Visits and rank rows get the info-only prefab. Otherwise the viewer's grade decides the
        // layout: MASTER gets all four buttons; STAFF gets info and whisper for members whose
        // grade is 1 or 2, and exile as well for other grades; every other grade gets info and
        // whisper.
        if (fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.p_is_visit || _is_rank)
        {
			_LoadPrefab("UIM_Guild_Button");
            fcUIEventButton.EventClick(this.gameObject, _btn_info, fcE_SOUND_TYPE.Button);
        }
		else
		{
			switch( fcSingleton<fcUIManager>.Instance.p_guild_ui.p_my_grade )
			{
			case fcE_GUILD_MEMBER_GRADE.MASTER:

                _LoadPrefab("UIM_Guild_MasterButton");
                fcUIEventButton.EventClick(this.gameObject, _btn_info, fcE_SOUND_TYPE.Button);
                fcUIEventButton.EventClick(this.gameObject, _btn_whisper, fcE_SOUND_TYPE.Button);
                fcUIEventButton.EventClick(this.gameObject, _btn_grade, fcE_SOUND_TYPE.Button);
                fcUIEventButton.EventClick(this.gameObject, _btn_exile, fcE_SOUND_TYPE.Button);
                
				break;
				case fcE_GUILD_MEMBER_GRADE.STAFF:

                if (_item_info.grade == 1 || _item_info.grade == 2)
                {
                    _LoadPrefab("UIM_Guild_MemberButton");
                    fcUIEventButton.EventClick(this.gameObject, _btn_info, fcE_SOUND_TYPE.Button);
                    fcUIEventButton.EventClick(this.gameObject, _btn_whisper, fcE_SOUND_TYPE.Button);
                }
                else
                {
                    _LoadPrefab("UIM_Guild_PartMasterButton");
                    fcUIEventButton.EventClick(this.gameObject, _btn_info, fcE_SOUND_TYPE.Button);
                    fcUIEventButton.EventClick(this.gameObject, _btn_whisper, fcE_SOUND_TYPE.Button);
                    fcUIEventButton.EventClick(this.gameObject, _btn_exile, fcE_SOUND_TYPE.Button);
                }
                
				break;
				default:

                _LoadPrefab("UIM_Guild_MemberButton");
                fcUIEventButton.EventClick(this.gameObject, _btn_info, fcE_SOUND_TYPE.Button);
                fcUIEventButton.EventClick(this.gameObject, _btn_whisper, fcE_SOUND_TYPE.Button);

				break;
			 }

            // _LoadPrefab hides "rock" first, so it reappears only in this branch and only when
            // logout_time_seconds is non-zero.
            if (_item_info.logout_time_seconds != 0)
            {
               GameObject rock = fcGameObject.FindChild(this.gameObject, "rock");
                rock.SetActive(true);
            }
            
		}
        // The tween is looked up after the prefab is created, and Forward runs only when one is
        // found.
        _ts = fcGameObject.FindComponent<fcUITween>(this.gameObject, "button", ref _ts, true);
		if (_ts != null) _ts.Forward();

		SetLabel();
    }

	void _LoadPrefab(string PrefabName)
	{ 
		// The prefab is created under the popup, and then the popup is moved under the guild UI
		// root. Unity keeps the world position on reparent, so localPosition is now relative to
		// the guild UI.
		fcSingleton<fcUIManager>.Instance.CreateUI(this.gameObject.transform, PrefabName);
         GameObject obj;
        obj = this.gameObject;
		obj.transform.parent = fcSingleton<fcUIManager>.Instance.p_guild_ui.gameObject.transform;

        if (fcGameObject.FindChild(this.gameObject, "rock"))
        {
            fcGameObject.FindChild(this.gameObject, "rock").SetActive(false);
        }

        // Clamps the vertical position. A y of 140 or more snaps to 160, for example 150 becomes
        // 160, and a y of -230 or less becomes -230. Z is reset to 0.
        Vector3 pos = this.gameObject.transform.localPosition;
       if( this.gameObject.transform.localPosition.y >= 140.0f)
       {
            this.gameObject.transform.localPosition = new Vector3(pos.x, 160.0f, 0);
       }
       if (this.gameObject.transform.localPosition.y <= -230.0f)
       {
           this.gameObject.transform.localPosition = new Vector3(pos.x, -230.0f, 0);
       }
	}

    /// <summary>
    /// The button labels follow the same visit and grade split as the layouts. The name label
    /// always uses the member's VIP colour.
    /// </summary>
    void SetLabel()
    {
        if(fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.p_is_visit)
        {
            fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_info, "GT_Guild_InfoView");
        }
        else
        {
            switch (fcSingleton<fcUIManager>.Instance.p_guild_ui.p_my_grade)
            {
                case fcE_GUILD_MEMBER_GRADE.MASTER:
                    fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_info, "GT_Guild_InfoView");
                    fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_whisper, "GT_Chat_Tap_Whisper");
                    fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_grade, "GT_Guild_GradeChange");
                    fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_exile, "GT_Guild_GuildOut");
                    break;
                case fcE_GUILD_MEMBER_GRADE.STAFF:
                    fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_info, "GT_Guild_InfoView");
                    fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_whisper, "GT_Chat_Tap_Whisper");
                    fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_exile, "GT_Guild_GuildOut");
                    break;
                default:
                    fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_info, "GT_Guild_InfoView");
                    fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_whisper, "GT_Chat_Tap_Whisper");
                    break;
            }
        }
        
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "NickName_Label", fcSingleton<fcUIManager>.Instance.GetVIPNameColor(fcNetManager.ConvertString(_item_info.name), (int)_item_info.vip_point), false);
    }

    /// <summary>
    /// Unlike the option panel, this popup is destroyed after its tween, not just hidden, so each
    /// click on a row creates a new one.
    /// </summary>
    public void Close()
    {
        _ts.Reverse(() => 
		{
            fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.p_select_popup = null;
			Destroy(this.gameObject);
        });
    }
}
