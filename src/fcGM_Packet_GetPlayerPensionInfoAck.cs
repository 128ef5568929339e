/*
 * Keeps the player's map from pension product key to remaining days, filled from a list that can
 * span several packets. The start packet clears the map, and every packet adds its own entries.
 * Update then refreshes the package pension view if the main scene is showing UI type 54 and the
 * shop UI exists.
 */
using UnityEngine;

/**
 * @brief 패키지 - 다원지(연금) 구매 정보 
 * @ref fcPacket_GetPlayerPensionInfoAck
*/
public class fcGM_Packet_GetPlayerPensionInfoAck : fcGameMessage
{
    //------------------------------------------------------------------------
    public fcGM_Packet_GetPlayerPensionInfoAck()
    {
    }
    //------------------------------------------------------------------------
    public override void SetData(byte[] pData)
    {
        fcPacket_GetPlayerPensionInfoAck packet = new fcPacket_GetPlayerPensionInfoAck();
        packet.ByteToPacket(pData);
        // Only the packet flagged start clears the map, so later packets extend it.
        if(packet.start == true)
        {
            fcSingleton<fcPlayerInfo>.Instance.p_package_pension_remain_day.Clear();
        }

        for(int i = 0; i < packet.pension_count; ++i)
        {
            PensionInfo pInfo = packet.pension_info[i];
            // Both key and day count are cast to int. A key already present keeps its first
            // remaining-day value.
            if(fcSingleton<fcPlayerInfo>.Instance.p_package_pension_remain_day.ContainsKey((int)pInfo._pension_product_key) == false)
            {
                fcSingleton<fcPlayerInfo>.Instance.p_package_pension_remain_day.Add((int)pInfo._pension_product_key, (int)pInfo._pension_remain_day);
            }
        }
    }
    //------------------------------------------------------------------------
    public override bool Update()
    {
        // The shop view is redrawn only in the main scene with UI type 54 and a non-null shop UI.
        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene)
        {
            if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == 54)
            {
                if (fcSingleton<fcUIManager>.Instance.p_shop_ui != null)
                {
                    fcSingleton<fcUIManager>.Instance.p_shop_ui.p_scr.UpdatePackagePensionUI();
                }
            }
            
        }
        return false;
    }
}
