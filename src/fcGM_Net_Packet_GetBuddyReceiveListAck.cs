/*
 * Collects chunks of the received buddy request list into a dictionary keyed by converted name.
 * The dictionary is cleared when a chunk carries the start flag. On the end flag, whichever UI is
 * currently showing this data is refreshed.
 */
using UnityEngine;

public class fcGM_Net_Packet_GetBuddyReceiveListAck : fcGameMessage
{
    #region ☆ Constructs

    public fcGM_Net_Packet_GetBuddyReceiveListAck()
    {

    }

    #endregion

    #region ☆ Methods

    /// <summary>
    /// 메시지 데이터 설정
    /// </summary>
    public override void SetData(byte[] pData)
    {
        fcPacket_GetBuddyReceiveListAck _packetStruct = new fcPacket_GetBuddyReceiveListAck();
        _packetStruct.ByteToPacket(pData);

        if (_packetStruct.start)
        {
            fcSingleton<fcPlayerInfo>.Instance.p_friend_info._receive_friend_list.Clear();
        }

        for (int i = 0; i < _packetStruct.buddy_count; ++i)
        {
            string _name = fcNetManager.ConvertString(_packetStruct.buddy_data[i].name);
            // Duplicate names are skipped, so the first entry for a name is kept. The buddy list
            // handler does the opposite and keeps the later one.
            if (fcSingleton<fcPlayerInfo>.Instance.p_friend_info._receive_friend_list.ContainsKey(_name) == false)
            {
                fcSingleton<fcPlayerInfo>.Instance.p_friend_info._receive_friend_list.Add(_name, _packetStruct.buddy_data[i]);
            }
        }

        // On the last chunk, the main screen runs FriendCheck, and the friend screen refreshes the
        // receive scroll view only when its Notify part is open. In any other UI state the data
        // waits in the dictionary until it is read.
        if ((bool)_packetStruct.end == true)
        {
            //자기 정보창보다 먼저 받을경우를 대비해 만들어 놓음
            if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Main)
            {
                //main ui 상태에서 친구 전체 리스트
                fcSingleton<fcUIManager>.Instance.p_main_ui.FriendCheck();
            }
            else if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Friend)
            {
                //friend ui 들어왔을때
                //친구 받기신청 리스트
                if (fcSingleton<fcUIManager>.Instance.m_iCurPart == (int)fcE_UI_PART.Notify)
                    fcSingleton<fcUIManager>.Instance.p_friend_ui.p_part_notify.p_receive_scrollview.AddItemList();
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
