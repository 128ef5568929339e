/*
 * Asks the player, in a review-link message box, whether to write a review, and reports the answer
 * to the server. SetData only decodes the packet. Update returns true and does nothing until the
 * main scene is active, UI type 41 is not current and no other message box is open. It returns
 * false once the prompt is shown.
 */
using UnityEngine;

/**
 * @brief 리뷰 관련 패킷 Ack
 * @ref fcPacket_ReviewAck
*/
public class fcGM_Packet_ReviewAck : fcGameMessage
{
    //------------------------------------------------------------------------
    public fcGM_Packet_ReviewAck()
    {
        // Sets the inherited _delay_time to 0.5 for this message.
        _delay_time = 0.5f;
    }
    //------------------------------------------------------------------------
    public override void SetData(byte[] pData)
    {
        fcPacket_ReviewAck packet = new fcPacket_ReviewAck();
        packet.ByteToPacket(pData);
    }
    //------------------------------------------------------------------------
    public override bool Update()
    {
        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.MainScene)
        {
            return true;
        }

        if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == 41)
        {
            return true;
        }

        if (fcSingleton<fcUIManager>.Instance.p_message_box.p_is_show == true)
        {
            return true;
        }

        // The callback runs when the player answers, and either answer is sent to the server as a
        // review write request.
        fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Review_Link", fcE_MESSAGE_BOX_TYPE.OK_CANCEL, (fcE_MESSAGE_BOX_CONFIRM_TYPE type) =>
        {
            fcPacket_ReviewWriteReq req = new fcPacket_ReviewWriteReq();
            // is_ok is true only for OK; any other confirm type sends false.
            req.is_ok = (type == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK) ? true : false;
            fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte(), false, 10f);

            if (req.is_ok)
            {
                // Only an OK answer opens the app store link.
                WebViewObject.OpenURL(fcVersionInfo.s_AppStoreLink);
            }
        });

        return false;
    }
    //------------------------------------------------------------------------
}
