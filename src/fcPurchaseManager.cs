/// <summary>
/// Singleton front for billing. Init creates the fcPurchaseAnySDK backend once, and every other
/// call forwards to it after a null check, so calls before Init do nothing or return fallbacks.
/// RequestBuy and Consume first look up the shop entry by item key and drop unknown keys.
/// </summary>
public class fcPurchaseManager : fcSingleton<fcPurchaseManager>
{
    private fcPurchaseBase _purchase = null;

    public fcPurchaseManager() : base() { }

    public void Init()
	{
        // A repeated Init returns here, so the backend is not created or enabled a second time.
        if (null != _purchase)
            return;

        _purchase = new fcPurchaseAnySDK();
        if (null == _purchase) return;

        // The backend is enabled before its Init runs.
        _purchase.Enable();
        _purchase.Init();
    }

    public void RequestBuy(int item_key, int pay_load)
    {
        if (null == _purchase) return;

        fcDataInfoShop buy_item = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoShop>(item_key, fcE_DATAINFO_TYPE.Shop);
        if (null == buy_item) return;

        _purchase.RequestBuy(buy_item, pay_load);
    }

    public void Enable()
    {
        if (null == _purchase)
            return;

        _purchase.Enable();
    }

    public void Disable()
    {
        if (null == _purchase)
            return;

        _purchase.Disable();
    }

	public bool IsBilling()
	{
		if (null == _purchase ) return false;
		return _purchase.IsBilling();
	}

    public void CheckPurchase( fcE_Billing_CheckType check_type )
    {
        if (null == _purchase) return;
        _purchase.CheckPurchase(check_type);
    }

    public void Update()
    {
        if (null == _purchase) return;
        _purchase.Update();
    }
    
    public void Consume(int item_key)
    {
        if (null == _purchase) return;

        fcDataInfoShop buy_item = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoShop>(item_key, fcE_DATAINFO_TYPE.Shop);
        if (null == buy_item) return;

        _purchase.Consume(buy_item);
    }

	public string GetPrice(fcDataInfoShop shop_info)
	{
		// Before Init the table price is shown instead; a _shop_buy_value of 100 returns "100".
		if( null == _purchase )
			return shop_info._shop_buy_value.ToString();

		return _purchase.GetPrice(shop_info);
	}
}
