/*
 * Drops one buff from the player's buff list. SetData decodes the packet and removes the entry
 * matching its buff_key, then Update refreshes the buff display if the main scene is showing UI
 * type 56.
 */
using UnityEngine;

/**
 * @brief buff 정보 제거 응답
 * @ref fcPacket_BuffRemoveAck
*/
public class fcGM_Packet_BuffRemoveAck : fcGameMessage
{
    //------------------------------------------------------------------------
    /// 생성자
    public fcGM_Packet_BuffRemoveAck()
    {
    }
    //------------------------------------------------------------------------
    /** 게임 메세지에 데이터 설정
     * @param pData 데이터 바이트 배열 포인터
    */
    public override void SetData(byte[] pData)
    {
        fcPacket_BuffRemoveAck packet = new fcPacket_BuffRemoveAck();
        packet.ByteToPacket(pData);

        // A key that is not in the list is ignored, so removing an unknown or already-removed buff
        // changes nothing.
        if (fcSingleton<fcPlayerInfo>.Instance.p_buff_list.ContainsKey(packet.buff_list.buff_key) == true)
        {
            fcSingleton<fcPlayerInfo>.Instance.p_buff_list.Remove(packet.buff_list.buff_key);
        }
    }
    //------------------------------------------------------------------------
    public override bool Update()
    {
        // Outside the main scene with UI type 56, the list changes here without any redraw.
        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene)
        {
            if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == 56)
            {
                fcSingleton<fcUIManager>.Instance.p_main_ui.p_buff.UpdateBuff();
            }
        }
        return false;
    }
    //------------------------------------------------------------------------
}
