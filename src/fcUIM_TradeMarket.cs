/*
 * Runs the trade market scene, which has three parts (purchase list, sell list and trade history)
 * plus a tab list that switches between them. Awake finds the part components among the scene's
 * children. ChangeScene builds the tabs once, highlights the chosen one, shows the one matching
 * part and, for sell or history, asks the server for fresh data. The other methods pass
 * back-navigation, scene close and item refreshes on to the parts, and to the sell part's
 * registration popup when it is open.
 */
using UnityEngine;


public class fcUIM_TradeMarket : fcUIScene 
{
    fcUIM_TradeMarket_History _part_history;
    fcUIM_TradeMarket_Purchase _part_purchase;
    fcUIM_TradeMarket_Sell _part_sell;
    fcUIM_ExchagePopup _exchange_popup;

    GameObject _go_part_history;
    GameObject _go_part_purchase;
    GameObject _go_part_sell;
    fcUIM_TradeMarket_PartScrollView _part_sv;



    public fcUIM_TradeMarket_History p_part_history { get { return _part_history; } }
    public fcUIM_TradeMarket_Purchase p_part_purchase { get { return _part_purchase; } }
    public fcUIM_TradeMarket_Sell p_part_sell { get { return _part_sell; } }



    void Awake()
    {
        fcGameObject.FindComponent(gameObject, "RecentHistory", out _part_history);
        fcGameObject.FindComponent(gameObject, "PurchaseList", out _part_purchase);
        fcGameObject.FindComponent(gameObject, "SellItemList", out _part_sell);

        fcGameObject.FindComponent(gameObject, "Part_ScrollView", out _part_sv);
    }


    public void ResetUILabel()
    {
    }

    public override void _ChangeScene(int iPartType)
    {
    }

    /// <summary>
    /// Back is handled in priority order: the purchase part first, then the sell part, then the
    /// exchange popup. False leaves back handling to the caller.
    /// </summary>
    public override bool OnBack()
    {
        if(_part_purchase.gameObject.activeSelf && _part_purchase.OnBack())         return true;
        else if(_part_sell.gameObject.activeSelf && _part_sell.OnBack())            return true;
        else if(_exchange_popup != null && _exchange_popup.gameObject.activeSelf)
        {
            _exchange_popup.Show(false);
            return true;
        }


        return false;
    }

    public override void _CloseScene()
    {
        _part_purchase.CloseScene();
        _part_sell.CloseScene();

    }

    public void ChangeScene(fcE_UI_PART part)
    {
        // Any part from 1 to 10 passes this check, but only parts 1 to 3 turn a view back on; for
        // the rest, all three stay hidden after the lines below.
        if (part < fcE_UI_PART.TradeMarketPart_1 || part > fcE_UI_PART.TradeMarketPart_10)
            return;


        // CreateItem returns early once the tabs exist, so calling it on every switch is cheap.
        _part_sv.CreateItem();
        _part_sv.SetActive(part);

        // All three parts are hidden first, so at most one stays visible.
        _part_history.gameObject.SetActive(false);
        _part_purchase.gameObject.SetActive(false);
        _part_sell.gameObject.SetActive(false);

        if (part == fcE_UI_PART.TradeMarketPart_1)
        {
            _part_purchase.gameObject.SetActive(true);
        }
        else if (part == fcE_UI_PART.TradeMarketPart_2)
        {
            _part_sell.gameObject.SetActive(true);

            // The sell and history views request their data each time they are opened; the
            // purchase view sends no request here.
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Trade.Packet_GetTradeSellListReq();
        }
        else if (part == fcE_UI_PART.TradeMarketPart_3)
        {
            _part_history.gameObject.SetActive(true);

            fcSingleton<fcNetManager>.Instance.m_packetHandler_Trade.Packet_GetTradeHistoryReq();
        }
    }


    /// <summary>
    /// Forwards the item to the check popup only when the sell part's registration popup is open;
    /// otherwise the call does nothing.
    /// </summary>
    public void SetSellRegist(fcItemInfo item_info)
    {
        if (_part_sell.p_registration_popup.gameObject.activeSelf)
        {
            _part_sell.p_registration_popup.p_check_popup.Show(true, item_info);
        }
    }


    public void UpdateItemSlots()
    {
        if (_part_sell.gameObject.activeSelf)
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Trade.Packet_GetTradeSellListReq();
        }
        // The registration popup is refreshed separately, because it can be open as well as the
        // sell list.
        if (_part_sell.p_registration_popup != null && _part_sell.p_registration_popup.gameObject.activeSelf)
        {
            _part_sell.p_registration_popup.UpdateItemSlots();
        }
    }
}
