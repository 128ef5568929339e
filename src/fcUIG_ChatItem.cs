/*
 * Renders one chat line and turns clicks on it into actions. SetMsg stores the line's chat type
 * and prefixes the text with the chat window's color string for that type, while the public sender
 * fields are filled elsewhere. Clicking a party or guild line first switches the chat window to
 * that tab. Clicking it again once the tab matches, or clicking a line of any other type, opens
 * the player-select popup for the sender.
 */
using UnityEngine;
using System;

public class fcUIG_ChatItem : MonoBehaviour 
{
    private fcE_CHAT_TYPE _type;
    public fcE_CHAT_TYPE p_type { get { return _type; } }
    private UILabel _msg;
    public UInt64 _sender_no = 0;
    public string _sender = String.Empty;

    void Awake()
    {
        fcGameObject.FindComponent<UILabel>(gameObject, "Msg", ref _msg);
    }

    public void SetMsg(fcE_CHAT_TYPE type, string strMsg)
    {
        _type   = type;
        _msg.text = fcUIManager.Instance.p_chat.GetChatColorString(type) + strMsg;
    }

    void OnClick()
    {
        if (_type == fcE_CHAT_TYPE.Party)
        {
            if (fcUIManager.Instance.p_chat.p_chat_type != fcE_CHAT_TYPE.Party)
            {
                fcUIManager.Instance.p_chat.ChangeUI(fcE_CHAT_TYPE.Party);
            }
            else
            {
                SetWhisper();
            }
        }
        else if (_type == fcE_CHAT_TYPE.Guild)
        {
            if (fcUIManager.Instance.p_chat.p_chat_type != fcE_CHAT_TYPE.Guild)
            {
                fcUIManager.Instance.p_chat.ChangeUI(fcE_CHAT_TYPE.Guild);
            }
            else
            {
                SetWhisper();
            }
        }
        else
        {
            SetWhisper();
        }
    }

    private void SetWhisper()
    {
        // A line with no sender name, or one sent by the local player, opens no popup.
        if (_sender.Length == 0 || fcPlayerInfo.Instance.p_base_info.m_name == _sender)
            return;

        // The popup is created once, parented to the chat window's transform, and reused by every
        // later click.
        if (fcUIManager.Instance.p_chat.p_select_popup == null)
        {
            fcUIManager.Instance.p_chat.p_select_popup = fcUIManager.Instance.CreateUI<fcUIG_Chat_PlayerSelect_Popup>(fcUIManager.Instance.p_chat.transform, "UIG_Chat_PlayerSelect_Popup");
        }

        fcUIManager.Instance.p_chat.p_select_popup.SetData(_sender, _sender_no);
    }
}
