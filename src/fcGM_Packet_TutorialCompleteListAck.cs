/*
 * Rebuilds tutorial progress from the server's full list of finished tutorial keys. SetData resets
 * the tutorial manager, clears its update flag and delayed-removal key, marks each listed key
 * finished, and then enables the chat flag if tutorial 1 is complete. Update does nothing, and the
 * list constructor ignores its argument.
 */
using UnityEngine;
using System.Collections.Generic;
/**
 * @brief 튜토리얼 목록 응답
 * @ref fcPacket_TutorialCompleteListAck
*/
public class fcGM_Packet_TutorialCompleteListAck : fcGameMessage
{
    //------------------------------------------------------------------------
    /// 생성자
    public fcGM_Packet_TutorialCompleteListAck()
    {
    }
    //------------------------------------------------------------------------
    public fcGM_Packet_TutorialCompleteListAck(List<int> key_list)
    {
        
    }
    //------------------------------------------------------------------------
    public override void SetData(byte[] pData)
    {
        fcPacket_TutorialCompleteListAck packet = new fcPacket_TutorialCompleteListAck();
        packet.ByteToPacket(pData);

        // Resetting first means the resulting state reflects only the keys in this packet.
        fcSingleton<fcTutorialManager>.Instance.Init(0);    // 튜토리얼 정보 초기화
        fcSingleton<fcTutorialManager>.Instance.p_update_tutorial = false;
        fcSingleton<fcTutorialManager>.Instance.p_delay_remove_key = 0;
        for (int i = 0; i < packet.key_count; ++i)
        {
            fcSingleton<fcTutorialManager>.Instance.EndAckTutorial((int)packet.key[i]);
        }

        // This check runs after every key has been applied, so tutorial 1 anywhere in the list
        // enables chat.
        if (fcSingleton<fcTutorialManager>.Instance.IsComplete(1) == true)
        {
            fcSingleton<fcPlayerInfo>.Instance.p_connect_chat = true;
        }
    }
    //------------------------------------------------------------------------
    public override bool Update()
    {
        return false;
    }
}
