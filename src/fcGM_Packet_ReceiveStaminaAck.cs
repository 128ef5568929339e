/*
 * After a stamina claim reply, marks the daily stamina entry complete, updates the player's daily
 * stamina info and refreshes the quest UI notification. All three steps are skipped when the quest
 * UI has no daily stamina element.
 */
using UnityEngine;

/**
 * @brief Stamina 수령 응답
 * @ref fcPacket_ReceiveStaminaAck
*/
public class fcGM_Packet_ReceiveStaminaAck : fcGameMessage
{
    //------------------------------------------------------------------------
    public fcGM_Packet_ReceiveStaminaAck()
    {
    }
    //------------------------------------------------------------------------
    public override void SetData(byte[] pData)
    {
        fcPacket_ReceiveStaminaAck packet = new fcPacket_ReceiveStaminaAck();
        packet.ByteToPacket(pData);

        // The packet's contents are not used; only the presence of the daily stamina element
        // decides whether anything happens.
        if (fcSingleton<fcUIManager>.Instance.p_quest_ui.p_scr.p_daily_stamina != null)
        {
            fcSingleton<fcUIManager>.Instance.p_quest_ui.p_scr.p_daily_stamina.SetDailyStaminaComplete();
            // Player info is updated after the UI entry is marked complete, and the notification
            // is refreshed last.
            fcSingleton<fcPlayerInfo>.Instance.SetDailyStaminaInfo();
            fcSingleton<fcUIManager>.Instance.p_quest_ui.SetNotify();
        }
    }
    //------------------------------------------------------------------------
    public override bool Update()
    {

        return false;
    }
    //------------------------------------------------------------------------
}
