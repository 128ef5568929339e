/*
 * Handles two shop replies entirely in SetData, and both Update methods do nothing. A jumping box
 * purchase sets the hero level and marks the product sold out when the shop is visible. A
 * recipient lookup opens the gift view on success, or shows a search error.
 */
using UnityEngine;

public class fcGM_Packet_JumpingBoxPurchaseCashAck : fcGameMessage
{
    public fcGM_Packet_JumpingBoxPurchaseCashAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_JumpingBoxPurchaseCashAck resPacket = new fcPacket_JumpingBoxPurchaseCashAck();
        resPacket.ByteToPacket(pData);

        // The level is applied in every scene, even when the shop UI is not refreshed.
        fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level = resPacket.level;

        if(fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene
          && fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Shop)
        {
            if(fcSingleton<fcUIManager>.Instance.p_shop_ui != null)
            {
                fcSingleton<fcUIManager>.Instance.p_shop_ui.p_scr.SetSoldOut(resPacket.product_type);
            }
        }
    }

    public override bool Update()
    {
        return false;
    }
}

public class fcGM_Packet_GetRecivedPlayerInfoAck : fcGameMessage
{
    public fcGM_Packet_GetRecivedPlayerInfoAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_GetRecivedPlayerInfoAck resPacket = new fcPacket_GetRecivedPlayerInfoAck();
        resPacket.ByteToPacket(pData);
        
        // A reason of zero means success. Any other value shows the search error whichever screen
        // is open.
        if(resPacket.reason == 0.0f)
        {
            // A successful lookup received outside the main scene's shop is dropped without any
            // message.
            if(fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene
                && fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Shop)
            {
                fcSingleton<fcUIManager>.Instance.p_shop_ui.ShowGift(resPacket);
            }
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Search_Error_2");
        }
    }

    public override bool Update()
    {
        return false;
    }
}
