/// <summary>
/// Contract for billing backends: RequestBuy, IsBilling and GetPrice must be implemented, while the
/// other hooks default to doing nothing.
/// </summary>
public abstract class fcPurchaseBase
{
    public virtual void Init() { }
    public virtual void Enable() { }
    public virtual void Disable() { }
    public abstract void RequestBuy(fcDataInfoShop buy_item, int pay_load);
    public virtual void CheckPurchase(fcE_Billing_CheckType check_type) { }
    public virtual void Update() { }
    public abstract bool IsBilling();
    public abstract string GetPrice(fcDataInfoShop buy_item);
    public virtual void Consume(fcDataInfoShop buy_item) { }
}
