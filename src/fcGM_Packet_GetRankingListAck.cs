/*
 * Passes a decoded hero power ranking list to the ranking UI's CreateRankItem, but only in the
 * main scene with UI type 62 current and a ranking UI present. In any other state the list is
 * dropped. Update does nothing.
 */
using UnityEngine;

/**
 * @brief Hero Power랭킹표시하는 추가
 * @ref fcPacket_GetRankingListAck
*/
public class fcGM_Packet_GetRankingListAck : fcGameMessage
{
    //------------------------------------------------------------------------
    public fcGM_Packet_GetRankingListAck()
    {
    }
    //------------------------------------------------------------------------
    public override void SetData(byte[] pData)
    {
        fcPacket_GetRankingListAck packet = new fcPacket_GetRankingListAck();
        packet.ByteToPacket(pData);
        // The packet is fully decoded before these checks, even when it ends up unused.
        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene)
        {
            if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == 62)
            {
                if (fcSingleton<fcUIManager>.Instance.p_ranking_ui != null)
                {
                    fcSingleton<fcUIManager>.Instance.p_ranking_ui.p_scr.CreateRankItem(packet);
                }
            }
        }
    }
    //------------------------------------------------------------------------
    public override bool Update()
    {

        return false;
    }
}
