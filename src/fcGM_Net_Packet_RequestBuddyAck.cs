/*
 * Handles the reply to a buddy request. SetData keeps the result code and the target's name
 * characters, and Update later turns the code into UI feedback, so Update relies on SetData having
 * run first.
 */
using UnityEngine;

public class fcGM_Net_Packet_RequestBuddyAck : fcGameMessage
{
    private int    _result;
    /// <summary>
    /// SetData replaces this initial 17-element array with the packet's buddy_name array.
    /// </summary>
    private char[] _name = new char[17];
    #region ☆ Constructs

    public fcGM_Net_Packet_RequestBuddyAck()
    {

    }

    #endregion

    #region ☆ Methods

    /// <summary>
    /// 메시지 데이터 설정
    /// </summary>
    public override void SetData(byte[] pData)
    {
        fcPacket_RequestBuddyAck _packetStruct = new fcPacket_RequestBuddyAck();
        _packetStruct.ByteToPacket(pData);

        _result = _packetStruct.result;
        _name = _packetStruct.buddy_name;
    }

    /// <summary>
    /// 실제 로직이 실행 되는 부분
    /// </summary>
    public override bool Update()
    {
        // On success, the recommend list is told about the request only if that sub-tab is
        // visible, and a confirmation starting with the name is always shown. Codes 1 to 8 choose
        // a numbered text key; for example, 3 reads GT_Friend_Request_Error_3. Negative codes and
        // codes of 9 or more use the default text.
        if (_result == 0)
        {
            string _name_string = fcNetManager.ConvertString(_name);

            if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Friend &&
                fcSingleton<fcUIManager>.Instance.m_iCurPart == (int)fcE_UI_PART.Notify &&
                fcSingleton<fcUIManager>.Instance.p_friend_ui.p_part_notify.p_now_subTab == fcE_Friend_SubPart.Tab_RecommendFriend)
            {
                fcSingleton<fcUIManager>.Instance.p_friend_ui.p_part_notify.p_recommend_scrollview.RequestFriend(_name_string);
            }

            string _msg = _name_string;
            _msg += fcSingleton<fcGameText>.Instance.GetText("GT_Friend_RequestContents");
            ((fcUIG_BoxBase)fcSingleton<fcUIManager>.Instance.p_message_box).ShowMessage(_msg, fcE_MESSAGE_BOX_TYPE.OK);
        }
        else if (_result > 0 && _result < 9)
        {
            ((fcUIG_BoxBase)fcSingleton<fcUIManager>.Instance.p_message_box).ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Friend_Request_Error_" + _result), fcE_MESSAGE_BOX_TYPE.OK);
        }
        else
        {
            ((fcUIG_BoxBase)fcSingleton<fcUIManager>.Instance.p_message_box).ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Friend_Request_Error_Default"), fcE_MESSAGE_BOX_TYPE.OK);
        }

        return false;
    }

    #endregion
}
