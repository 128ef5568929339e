/*
 * Merges one chunk of a buddy list reply into the player's friend dictionary, keyed by player
 * number. When the last chunk arrives, it rebuilds the name-keyed game friend list and refreshes
 * the friend UI. The start flag clears the dictionary so a new sequence replaces the old data,
 * chunks in between only add entries, and the end flag triggers the rebuild and the block-list
 * cleanup. All of this happens in SetData, and Update only returns false.
 */
using UnityEngine;

public class fcGM_Net_Packet_BuddyListAck : fcGameMessage
{
    #region ☆ Constructs

    public fcGM_Net_Packet_BuddyListAck()
    {

    }

    #endregion

    #region ☆ Methods

    /// <summary>
    /// 메시지 데이터 설정
    /// </summary>
    public override void SetData(byte[] pData)
    {
        fcPacket_BuddyListAck _packetStruct = new fcPacket_BuddyListAck();
        _packetStruct.ByteToPacket(pData);

        if (_packetStruct.start)
        {
            fcSingleton<fcPlayerInfo>.Instance.p_friend_info._friend_list.Clear();
        }

        for (int i = 0; i < _packetStruct.buddy_count; ++i)
        {
            // An existing entry is removed before Add so that a repeated player number does not
            // throw; the entry that arrives later wins.
            if (fcSingleton<fcPlayerInfo>.Instance.p_friend_info._friend_list.ContainsKey((_packetStruct.buddy_data[i].player_no)) == true)
            {
                fcSingleton<fcPlayerInfo>.Instance.p_friend_info._friend_list.Remove((_packetStruct.buddy_data[i].player_no));
            }

            fcSingleton<fcPlayerInfo>.Instance.p_friend_info._friend_list.Add(_packetStruct.buddy_data[i].player_no, _packetStruct.buddy_data[i]);
        }

        if (_packetStruct.end)
        {
			// The name-keyed list is rebuilt only when the main scene is showing the friend
			// screen; otherwise it keeps its earlier contents. After the refresh, the receive list
			// is requested.
			if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene &&
				fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Friend)
			{
				fcSingleton<fcPlayerInfo>.Instance.p_game_friend_list.Clear();

				foreach (BuddyInfo _buddyInfo in fcSingleton<fcPlayerInfo>.Instance.p_friend_info._friend_list.Values)
				{
					string _name = fcNetManager.ConvertString(_buddyInfo.name);

					// Two buddies whose names convert to the same string collapse into one entry,
					// and the one enumerated last is kept.
					if (fcSingleton<fcPlayerInfo>.Instance.p_game_friend_list.ContainsKey(_name))
					{
						fcSingleton<fcPlayerInfo>.Instance.p_game_friend_list.Remove(_name);
					}

					fcSingleton<fcPlayerInfo>.Instance.p_game_friend_list.Add(_name, _buddyInfo);
				}

				fcSingleton<fcUIManager>.Instance.p_friend_ui.p_part_gamefriend.p_gamefriend_scrollview.AddItemList(fcE_SORT_TYPE.Normal, true);

                //게임친구 들어가면 받기 신청 리스트 요청
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_GetBuddyReceiveListReq();
			}

            // This runs on every end chunk, whatever screen is open: each game friend name still
            // on the block list is removed from it and the block list is saved. It reads
            // p_game_friend_list, which the branch above rebuilds only when the friend screen is
            // open.
            foreach (BuddyInfo _buddyInfo in fcSingleton<fcPlayerInfo>.Instance.p_game_friend_list.Values)
            {
                string _name = fcNetManager.ConvertString(_buddyInfo.name);

                if (fcSingleton<fcUserConfig>.Instance.p_block_name_list.Contains(_name))
                {
                    fcSingleton<fcUserConfig>.Instance.p_block_name_list.Remove(_name);
                    fcSingleton<fcUserConfig>.Instance.SaveBlockName(fcSingleton<fcPlayerInfo>.Instance.p_save_option_key);
                }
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
