/*
 * Passes a decoded guild ranking list to the ranking UI's CreateRankItem. This happens only in the
 * main scene, with UI type 62 current and the ranking UI present; otherwise the data is discarded.
 * Update does nothing.
 */
using UnityEngine;

/**
 * @brief 길드 랭킹표시하는 추가
 * @ref fcPacket_GetGuildRankingListAck
*/
public class fcGM_Packet_GetGuildRankingListAck : fcGameMessage
{
    //------------------------------------------------------------------------
    public fcGM_Packet_GetGuildRankingListAck()
    {
    }
    //------------------------------------------------------------------------
    public override void SetData(byte[] pData)
    {
        fcPacket_GetGuildRankingListAck packet = new fcPacket_GetGuildRankingListAck();
        packet.ByteToPacket(pData);
        // All three checks must pass, in this order: main scene, then UI type 62, then a non-null
        // ranking UI.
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
