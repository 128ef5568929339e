/*
 * Marks one tutorial, given by the packet key, as finished in the tutorial manager. Once tutorial
 * 1 counts as complete, it turns on the player's chat connection flag. Update does nothing, and
 * the int constructor ignores its argument.
 */
using UnityEngine;

/**
 * @brief 튜토리얼 완료 추가 응답
 * @ref fcPacket_TutorialCompleteAck
*/
public class fcGM_Packet_TutorialCompleteAck : fcGameMessage
{
    //------------------------------------------------------------------------
    public fcGM_Packet_TutorialCompleteAck()
    {
    }
    //------------------------------------------------------------------------
    public fcGM_Packet_TutorialCompleteAck(int key)
    {
        
    }
    //------------------------------------------------------------------------
    public override void SetData(byte[] pData)
    {
        fcPacket_TutorialCompleteAck packet = new fcPacket_TutorialCompleteAck();
        packet.ByteToPacket(pData);

        // The key is narrowed to int before it is passed on.
        fcSingleton<fcTutorialManager>.Instance.EndAckTutorial((int)packet.key);

        // This check runs after EndAckTutorial, so the tutorial just finished can satisfy it.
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
