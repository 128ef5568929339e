/*
 * Collects chunks of the outgoing buddy request list into a name-keyed dictionary, clearing it on
 * the start flag. On the end flag, the request scroll view is refreshed if it is the visible view.
 */
using UnityEngine;

public class fcGM_Net_Packet_GetBuddyRequestListAck : fcGameMessage
{
    #region ☆ Constructs

    public fcGM_Net_Packet_GetBuddyRequestListAck()
    {

    }

    #endregion

    #region ☆ Methods

    /// <summary>
    /// 메시지 데이터 설정
    /// </summary>
    public override void SetData(byte[] pData)
    {
        fcPacket_GetBuddyRequestListAck _packetStruct = new fcPacket_GetBuddyRequestListAck();
        _packetStruct.ByteToPacket(pData);

        if (_packetStruct.start)
        {
            fcSingleton<fcPlayerInfo>.Instance.p_request_friend_list.Clear();
        }

        for (int i = 0; i < _packetStruct.buddy_count; ++i)
        {
            string _name = fcNetManager.ConvertString(_packetStruct.buddy_data[i].name);
            // A name already present is skipped, so the first entry received for that name is
            // kept.
            if (fcSingleton<fcPlayerInfo>.Instance.p_request_friend_list.ContainsKey(_name) == false)
            {
                fcSingleton<fcPlayerInfo>.Instance.p_request_friend_list.Add(_name, _packetStruct.buddy_data[i]);;
            }
        }

        if (_packetStruct.end == true)
        {
            // The refresh happens only when all three hold: the friend screen is current, its
            // Notify part is current, and the request-list sub-tab is selected.
            if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Friend &&
                fcSingleton<fcUIManager>.Instance.m_iCurPart == (int)fcE_UI_PART.Notify &&
                 (fcE_Friend_SubPart)fcSingleton<fcUIManager>.Instance.p_friend_ui.p_part_notify.p_now_subTab == 
                fcE_Friend_SubPart.Tab_RequestList)
            {
                fcSingleton<fcUIManager>.Instance.p_friend_ui.p_part_notify.p_request_scrollview.AddItemList();
            }
        }
    }

    /// <summary>
    /// 실제 로직이 실행 되는 부분
    /// </summary>
    public override bool Update()
    {
        return false;
    }

    #endregion
}
