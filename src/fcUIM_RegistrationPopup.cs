/*
 * Trade-market registration popup. It embeds an inventory view and an item-info popup loaded from
 * prefab files, plus a check popup found among its children. Clicking a slot that holds an item
 * opens the item-info popup in sell mode. UpdateItemSlots refreshes the inventory and the check
 * popup if it is open, then re-shows the item-info popup with the item looked up again by uid.
 * Hiding reverses the tween, then deactivates the popup and closes any child popups that are still
 * open.
 */
using UnityEngine;

public class fcUIM_RegistrationPopup : MonoBehaviour
{
    const string _btn_close = "Btn_Exit";
    
    GameObject _go_desc;
    fcUIM_HeroInfo_View_Inven _inven_view;
    fcUIM_Popup_ItemInfo _popup_inven;
    fcUITween _ts;
    fcUIM_RegistrationPopup_CheckPopup _check_popup;

    public fcUIM_RegistrationPopup_CheckPopup p_check_popup { get { return _check_popup; } set { _check_popup = value; } }

    void Awake()
    {
        fcGameObject.FindComponent(this.gameObject, "Popup_Tween", ref _ts, true);
        fcGameObject.FindComponent(this.gameObject, "RegistrationPopup", ref _check_popup);
        // The check popup starts hidden.
        _check_popup.gameObject.SetActive(false);

        _go_desc = fcGameObject.FindChild(this.gameObject, "Desc");

        fcUIEventButton.EventClick(this.gameObject, _btn_close, fcE_SOUND_TYPE.Button);

        _inven_view = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(this.gameObject, "UIM_HeroInfo_View_Inven").GetComponent< fcUIM_HeroInfo_View_Inven>();

        // Every UIPanel in the loaded inventory view has its depth raised by 17. In NGUI, higher
        // depth draws on top.
        UIPanel[] panel = _inven_view.gameObject.GetComponentsInChildren<UIPanel>();
        if (panel != null)
        {
            for (int i = 0; i < panel.Length; i++)
                panel[i].depth += 17;
        }

        _popup_inven = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(this.gameObject, "UIM_Popup_ItemInfo").GetComponent<fcUIM_Popup_ItemInfo>();
        _popup_inven.gameObject.SetActive(false);
        // UpdateViewCallback is empty, so only slot clicks have an effect.
        _inven_view.SetClickCallback(UpdateViewCallback, ClickCallback);

        ResetUILabel();
    }

    public void ResetUILabel()
    {
        fcSingleton<fcUIManager>.Instance.SetUILabel(_go_desc, "Label_Name", "GT_TradeMarket_Sell_Desc_Title");
        fcSingleton<fcUIManager>.Instance.SetUILabel(_go_desc, "Label_OptionInfo", "GT_TradeMarket_Sell_Desc");

        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Label_Desc", "GT_TradeMarket_Sell_Able");
    }
    public void Show(bool is_show)
    {
        if(is_show)
        {
            if(this.gameObject.activeSelf == false)
            {
                this.gameObject.SetActive(true);
                _ts.Forward();
                // Unlike the exchange popup, the contents refresh only on first activation, not on
                // a repeated Show(true).
                UpdateInfo();
            }
        }
        else
        {
            _ts.Reverse(() => 
            {
                this.gameObject.SetActive(false);

                // Child popups are closed only after the hide animation has finished.
                if (_popup_inven.gameObject.activeSelf) { _popup_inven.ClosePopup(); }
                if (_check_popup != null && _check_popup.gameObject.activeSelf) { _check_popup.Show(false); }
            });
        }
    }

    public void UpdateInfo()
    {
        // The view type and popup mode are set before the slots refresh, so the refresh uses the
        // sell-popup mode.
        _inven_view.SetViewType(fcUIM_HeroInfo_View_Inven.eViewType.TradeMarket_Sell_Popup);
        _popup_inven.SetPopupMode(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, fcUIM_Popup_ItemInfo.eItemPopupMode.TradeMarket_Sell_Popup);
        _inven_view.UpdateItemSlots(true);
    }

    void Event_Click(string name)
    {
        if(name == _btn_close)
        {
            Show(false);
        }
    }
    void UpdateViewCallback()
    {
    }
    void ClickCallback(fcUIM_ItemSlot slot)
    {
        if (slot.p_item_info == null) return;
        _popup_inven.ShowPopup(slot.p_item_info);
    }

    public void UpdateItemSlots()
    {
        if (_inven_view != null) _inven_view.UpdateItemSlots(false);
        if (_check_popup.gameObject.activeSelf == true) _check_popup.Updateinfo();

        // A uid of 0 means the info popup shows no item. If the item can't be found again, the
        // popup keeps its old content.
        if ((_popup_inven.gameObject.activeSelf) && (_popup_inven.p_item_uid != 0))
        {
            fcItemInfo item_info = fcSingleton<fcPlayerInfo>.Instance.FindItem(_popup_inven.p_item_uid);
            if (item_info != null) _popup_inven.ShowPopup(item_info);
        }
    }
}
