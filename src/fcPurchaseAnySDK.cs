/// <summary>
/// Billing backend built on fcJalvetixSDK. Enable subscribes the success and fail handlers to the
/// SDK instance. RequestBuy stores the item and payload and starts payment. On success the purchase
/// is saved locally before the server is asked to consume it, and Consume deletes that saved
/// record. Prices come from the SDK's _lst_product, keyed by the product's Android ID.
/// </summary>
public class fcPurchaseAnySDK : fcPurchaseBase
{
    fcDataInfoShop _buy_item = null;
    /// <summary>
    /// Payload from the latest RequestBuy; the success handler reads it, so it always pairs with
    /// the most recent request.
    /// </summary>
    private int _pay_load = 0;

    public fcPurchaseAnySDK() : base(){}

    public override void Init()
    {
    }

    public override void Enable()
    {
        if (null == fcJalvetixSDK.p_instance)
            return;

        fcJalvetixSDK.p_instance._callback_purchase_success += PrechseSuccess;
        fcJalvetixSDK.p_instance._callback_purchase_fail += PrechseFail;
    }

    private void PrechseSuccess( string item_id, string purchase_id )
    {
        // Saved before the connection check, so the purchase record is kept even when the server
        // cannot be reached now.
        fcSingleton<fcUserConfig>.Instance.Save_PurchaseAnySDK(item_id, _pay_load, purchase_id);
        
        // 생각해보니까 연결 끊겨서 실패 할 수도 있네...
        if (fcSingleton<fcNetManager>.Instance.IsConnected())
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Shop.Packet_ConsumeAnySdkCashItemReq(item_id, _pay_load, purchase_id, fcJalvetixSDK.GetChannelCode());
        }
    }

    private void PrechseFail( string item_id, string purchase_id )
    {
        // On failure the loading display is turned off, and the server is told only while
        // connected.
        if (fcSingleton<fcUIManager>.Instance.p_loading != null)
            fcSingleton<fcUIManager>.Instance.p_loading.Show(false, false, 10.0f);

        if (fcSingleton<fcNetManager>.Instance.IsConnected())
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Shop.Packet_FailPurchaseCashItemReq();
    }

    public override void RequestBuy(fcDataInfoShop buy_item, int pay_load)
    {
        _buy_item = buy_item;
        _pay_load = pay_load;

        // Passes a quantity of 1, the price stored for the product, and the player's world, ID,
        // name, hero level and VIP level as strings.
        fcJalvetixSDK.Pay_JalvetixSDK( fcSingleton<fcPlayerInfo>.Instance.p_auth_credentials.ToString(), buy_item._android_product, buy_item.p_name, fcJalvetixSDK._lst_product[buy_item._android_product], 1, string.Empty, fcSingleton<fcGameText>.Instance.GetText("GT_Carat", true), 1,
            fcSingleton<fcPlayerInfo>.Instance.p_world_no.ToString(), fcSingleton<fcPlayerInfo>.Instance.p_player_id, fcSingleton<fcPlayerInfo>.Instance.p_name, fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level.ToString(), string.Empty, fcSingleton<fcPlayerInfo>.Instance.p_base_info._vip.ToString(), string.Empty );
    }

    public override bool IsBilling()
    {
        // Billing counts as available only when the SDK instance exists and at least one product
        // price has been loaded.
        if( null == fcJalvetixSDK.p_instance || null == fcJalvetixSDK._lst_product || 0 >= fcJalvetixSDK._lst_product.Count )
            return false;

        return true;
    }

    public override string GetPrice(fcDataInfoShop buy_item)
    {
        int price = 0;

        // try 해야함. 없는 아이템 일 수 있으므로.
        if (fcJalvetixSDK._lst_product.TryGetValue(buy_item._android_product, out price))
            return price.ToString();

        // A product missing from _lst_product shows "-" instead of a price.
        return "-";
    }

    public override void Consume(fcDataInfoShop buy_item)
    {
        fcSingleton<fcUserConfig>.Instance.Delete_PurchaseAnySDK();
    }
}
