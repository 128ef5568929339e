/*
 * Sets the player's frame key and refreshes the frame display when the main scene is showing UI
 * type 56. The key comes from the int constructor or from the packet's frame_no in SetData, and
 * Update applies it.
 */
using UnityEngine;

/**
 * @brief 프레임 정보 갱신 응답
 * @ref fcPacket_UpdateFrameInfoAck
*/
public class fcGM_Packet_UpdateFrameInfoAck : fcGameMessage
{
    /// <summary>
    /// This is the frame key to apply; it stays 0 if neither the int constructor nor SetData sets
    /// it.
    /// </summary>
    int _frame_key;

    //------------------------------------------------------------------------
    public fcGM_Packet_UpdateFrameInfoAck()
    {
    }
    //------------------------------------------------------------------------
    public fcGM_Packet_UpdateFrameInfoAck(int frame_key)
    {
        _frame_key = frame_key;        
    }
    //------------------------------------------------------------------------
    public override void SetData(byte[] pData)
    {
        fcPacket_UpdateFrameInfoAck packet = new fcPacket_UpdateFrameInfoAck();
        packet.ByteToPacket(pData);
        // frame_no is narrowed to int.
        _frame_key = (int)packet.frame_no;
    }
    //------------------------------------------------------------------------
    public override bool Update()
    {
        // The key is stored in every scene, while the redraw below depends on the scene and UI
        // type.
        fcSingleton<fcPlayerInfo>.Instance.p_base_info.p_frame_key = _frame_key;
        
        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene)
        {
            if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == 56)
            {
                fcSingleton<fcUIManager>.Instance.p_main_ui.UpdateFrameInfo();
            }
        }

        return false;
    }
    //------------------------------------------------------------------------
}
