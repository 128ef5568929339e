/*
 * Passes a decoded guild-member ranking list to the ranking UI so it can create rank items. This
 * happens only while the main scene is showing UI type 62 and the ranking UI exists; otherwise the
 * packet is dropped. Update does nothing.
 */
using UnityEngine;

/**
 * @brief 길드원 랭킹표시하는 추가
 * @ref fcPacket_GetGuildMemberRankingListAck
*/
public class fcGM_Packet_GetGuildMemberRankingListAck : fcGameMessage
{
    //------------------------------------------------------------------------
    public fcGM_Packet_GetGuildMemberRankingListAck()
    {
    }
    //------------------------------------------------------------------------
    public override void SetData(byte[] pData)
    {
        fcPacket_GetGuildMemberRankingListAck packet = new fcPacket_GetGuildMemberRankingListAck();
        packet.ByteToPacket(pData);
        // Nothing is kept when the ranking view is not open, so the data is lost rather than saved
        // for later.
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
