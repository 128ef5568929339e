/*
 * Handles the server's reply to deleting a buddy. SetData stores the result code and the deleted
 * player's number, and Update acts on them later, so SetData must run before Update.
 */
using UnityEngine;

public class fcGM_Net_Packet_DeleteBuddyAck : fcGameMessage
{
    private int _result;
    private ulong _player_no;

    #region ☆ Constructs

    public fcGM_Net_Packet_DeleteBuddyAck()
    {

    }

    #endregion

    #region ☆ Methods

    /// <summary>
    /// 메시지 데이터 설정
    /// </summary>
    public override void SetData(byte[] pData)
    {
        fcPacket_DeleteBuddyAck _packetStruct = new fcPacket_DeleteBuddyAck();
        _packetStruct.ByteToPacket(pData);

        _result = _packetStruct.result;
        _player_no = _packetStruct.buddy_player_no;
    }

    /// <summary>
    /// 실제 로직이 실행 되는 부분
    /// </summary>
    public override bool Update()
    {
        // Result 0 is success. Result 1 shows its own error text, and any other value shows the
        // default text.
        if (_result == 0)
        {
			// If the friend window is active, the scroll view removes the item by player number.
			// Otherwise the name-keyed list is searched for that player number and the entry is
			// removed by its converted name.
			if (fcSingleton<fcUIManager>.Instance.p_friend_ui.gameObject.activeSelf == true)
			{
				fcSingleton<fcUIManager>.Instance.p_friend_ui.p_part_gamefriend.p_gamefriend_scrollview.DeleteItem(_player_no);
			}
			else
			{
				string _name = string.Empty;
				foreach (BuddyInfo _buddyInfo in fcSingleton<fcPlayerInfo>.Instance.p_game_friend_list.Values)
				{
					if (_buddyInfo.player_no == _player_no)
					{
						_name = fcNetManager.ConvertString(_buddyInfo.name);
						break;
					}
				}

				// An empty name means no game friend had that player number, so nothing is
				// removed.
				if (string.IsNullOrEmpty(_name) == false)
				{
					fcSingleton<fcPlayerInfo>.Instance.p_game_friend_list.Remove(_name);
				}
			}
        }
        else if (_result == 1)
        {
            ((fcUIG_BoxBase)fcSingleton<fcUIManager>.Instance.p_message_box).ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Friend_Delete_Error_1"), fcE_MESSAGE_BOX_TYPE.OK);
        }
        else
        {
            ((fcUIG_BoxBase)fcSingleton<fcUIManager>.Instance.p_message_box).ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Friend_Delete_Default"), fcE_MESSAGE_BOX_TYPE.OK);
        }

        return false;
    }

    #endregion
}
