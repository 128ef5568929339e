/*
 * Drives the hero info screen's equipment tab. Awake loads the base view, the equipment view and
 * the inventory view limited to equip items, plus an item popup under each of the last two, and
 * wires click and change callbacks into this scene. _ChangeScene publishes the views to the
 * fcUIManager singleton, refreshes them for the player hero and hooks the filter component to
 * UpdateFilter, which relabels the filter and reloads the inventory slots. A clicked inventory
 * item is compared with what sits in the equipped slot of the same equip type. The equipment book
 * panel is created on first click, and _CloseScene withdraws the views and closes any open layers.
 */
using UnityEngine;

public class fcUIM_HeroInfo_Scene_Equip : fcUIScene
{
    fcUIM_HeroInfo_View_Base _base_view;          //영웅공통
    fcUIM_HeroInfo_View_Inven _inven_view;    //장비창과 아이템보여주고 유닛정보보여주고
    fcUIM_HeroInfo_View_Equip _equip_view;   //장비창을 컨트롤한다
    

    fcUIM_Popup_ItemInfo _popup_inven;
    fcUIM_Popup_ItemInfo _popup_equip;

    /// <summary>
    /// Label showing the current filter's name; ResetUILabel sets it to the all-items text.
    /// </summary>
    UILabel _label_filter;

    fcUIM_HeroInfo_View_HeroStatus _status_view;
    
    /// <summary>
    /// Found among existing children; its _update_filter delegate is pointed at UpdateFilter each
    /// time the tab opens.
    /// </summary>
    fcUIM_HeroInfo_View_Filter _filter;

    /// <summary>
    /// Created lazily in Event_Click; the public setter lets other code replace or clear it, so
    /// every use here checks for null.
    /// </summary>
    fcUIM_Equip_Collection _collection;

    /// <summary>
    /// Child object name of the equipment book button, used to register the click, to recognize it
    /// in Event_Click and to set its label.
    /// </summary>
    string _btn_equip_book = "Btn_EquipBook";

    public fcUIM_Equip_Collection p_equip_collection
    {
        get { return _collection; }
        set { _collection = value; }
    }
    /// <summary>
    /// The button is registered first. The views are then loaded before the popups parented under
    /// them, and the filter and status components are looked up among existing children.
    /// </summary>
    void Awake()
    {
        fcUIEventButton.EventClick(gameObject, _btn_equip_book, fcE_SOUND_TYPE.Button);

        GameObject obj = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(gameObject, "UIM_HeroInfo_View_Base");         
        _base_view = obj.GetComponent<fcUIM_HeroInfo_View_Base>();   

        obj = fcGameObject.FindChild(gameObject, "Center_View");
        _base_view.SetCenterPos(obj);
        obj = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(gameObject, "UIM_HeroInfo_View_Equip");         
        _equip_view = obj.GetComponent<fcUIM_HeroInfo_View_Equip>();        
        
        obj = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(gameObject, "UIM_HeroInfo_View_Inven");            
        _inven_view =  obj.GetComponent<fcUIM_HeroInfo_View_Inven>();
        
        obj = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(_inven_view.gameObject, "UIM_Popup_ItemInfo");
        _popup_inven = obj.GetComponent<fcUIM_Popup_ItemInfo>();
        
        obj = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(_equip_view.gameObject, "UIM_Popup_ItemInfo");
        _popup_equip = obj.GetComponent<fcUIM_Popup_ItemInfo>();
        
        // With the Inven view type and equip items, the shared inventory view lists gear for this
        // tab.
        _inven_view.SetViewType(fcUIM_HeroInfo_View_Inven.eViewType.Inven);
        _inven_view.SetItemType((int)eItemType.equip);
        _inven_view.SetClickCallback(UpdateViewCallback, Inven_ClickCallback);

        _equip_view.SetClickCallback(UpdateViewCallback, Equip_ClickCallback);

        _popup_inven.SetPopupMode(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, fcUIM_Popup_ItemInfo.eItemPopupMode.Inven);
        _popup_equip.SetPopupMode(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, fcUIM_Popup_ItemInfo.eItemPopupMode.Equip);
        
        // The label may be absent, so ResetUILabel and UpdateFilter check it for null.
        fcGameObject.FindComponent<UILabel>(gameObject, "Label_Filter", ref _label_filter);
        _status_view = base.gameObject.GetComponentInChildren<fcUIM_HeroInfo_View_HeroStatus>();
        _filter = base.gameObject.GetComponentInChildren<fcUIM_HeroInfo_View_Filter>();

        ResetUILabel();
    }
    public void ResetUILabel()
    {
        if (_label_filter != null)
            _label_filter.text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_FILTER_ALL");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_equip_book, "GT_Equip_Book");
    }
    /// <summary>
    /// Assigns the manager's equip, inven and base view references, asks it to refresh item slots,
    /// selects the EQUIP tab and shows the player hero. The filter delegate is set again on every
    /// entry, popups are closed and the status tween is reset; iPartType is unused.
    /// </summary>
    public override void _ChangeScene(int iPartType)
    {
        fcSingleton<fcUIManager>.Instance.p_equip_view = _equip_view;
        fcSingleton<fcUIManager>.Instance.p_inven_view = _inven_view;
        fcSingleton<fcUIManager>.Instance.p_base_view = _base_view;
        fcSingleton<fcUIManager>.Instance.UpdateItemSlot(true);//아이템갱신

        _base_view.UpdateSelect((int)fcHeroInfoScene.eScene.EQUIP);
        _base_view.SceneChange();
        _equip_view.SetHeroCharacter(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, fcSingleton<fcPlayerInfo>.Instance.p_base_info.p_level);
        _status_view.SetHeroCharacter(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero);
        _filter._update_filter = UpdateFilter;

        _popup_inven.ClosePopup();
        _popup_equip.ClosePopup();
        _status_view.ResetTween();

    }
    /// <summary>
    /// value is cast straight to eFilterType, so it must follow that enum's numbering. text
    /// replaces the label when there is one, and then the inventory slots are rebuilt under the new
    /// filter.
    /// </summary>
    public void UpdateFilter(int value, string text)
    {
        if (_label_filter != null)
            _label_filter.text = text;
        _inven_view.SetItemFilter((fcUIM_HeroInfo_View_Inven.eFilterType)value);
        _inven_view.UpdateItemSlots(true);
    }
    /// <summary>
    /// Each back press closes one layer, in this order: the inventory popup, the equipment book,
    /// the equip popup, then the status tween. With none open, it exits only when the manager's
    /// current UI type is the equip screen; false leaves the press unhandled.
    /// </summary>
    public override bool OnBack()
    {
        if (_popup_inven.gameObject.activeSelf)
        {
            _popup_inven.ClosePopup();
            return true;
        }
        if (_collection != null && _collection.gameObject.activeSelf)
        {
            _collection.Close();
            return true;
        }
        if (_popup_equip.gameObject.activeSelf)
        {
            _popup_equip.ClosePopup();
            return true;
        }
        if (_status_view.IsTweenTagetEnable())
        {
            _status_view.ResetTween();
            return true;
        }
        if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_HeroInfo_Equip)
        {
            _base_view.OnClick_Exit();
            return true;
        }
        return false;

    }

    /// <summary>
    /// Drops the manager's view references and closes every open layer that OnBack would, all at
    /// once and without leaving the screen.
    /// </summary>
    public override void _CloseScene()
    {        
        fcSingleton<fcUIManager>.Instance.p_equip_view = null;  
        fcSingleton<fcUIManager>.Instance.p_inven_view = null;  
        fcSingleton<fcUIManager>.Instance.p_base_view = null;    

        if (_popup_inven.gameObject.activeSelf)
        {
            _popup_inven.ClosePopup();
        }
        if (_collection != null && _collection.gameObject.activeSelf)
        {
            _collection.Close();
        }
        if (_popup_equip.gameObject.activeSelf)
        {
            _popup_equip.ClosePopup();
        }
        if (_status_view.IsTweenTagetEnable())
        {
            _status_view.ResetTween();
        }
             
    }

    // 도감 보여주기
    void Event_Click(string event_name)
    {
        // Builds the book under this scene on the first click and reuses it afterwards; it is
        // shown without being passed to SetCenterPos.
        if (event_name == _btn_equip_book)
        {
            if (_collection == null)
            {
                _collection = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_Equip_Collection>(gameObject.transform, "UIM_Equip_Collection");
            }
            _collection.Show();
        }
    }
    /// <summary>
    /// A null slot or a slot without an item closes the inventory popup.
    /// </summary>
    void Inven_ClickCallback(fcUIM_ItemSlot slot)
    {
        if (slot == null || slot.p_item_info == null)
        {
            _popup_inven.ClosePopup();
            return;
        }
        SetInvenPopupItem(slot.p_item_info);
    }
    /// <summary>
    /// Null closes the popup. Equipment looks up the equipped slot of its equip type: a filled slot
    /// gives a comparison popup linked to _popup_equip, and an empty one gives a single-item popup.
    /// Any other item is shown alone.
    /// </summary>
    public void SetInvenPopupItem(fcItemInfo item)
    {
        if (item == null)
        {
            _popup_inven.ClosePopup();
        }
        else if (item.IsEquipItem())
        {
            fcUIM_ItemSlot temp_select_slot = (item.IsEquipItem() ? _equip_view.GetEquipItemSlot(item.p_data.p_item_equip_type) : null);

            if (temp_select_slot != null && temp_select_slot.p_item_info != null)
                _popup_inven.ShowPopup(item, temp_select_slot.p_item_info, _popup_equip);
            else
                _popup_inven.ShowPopup(item);
        }
        else
        {
            _popup_inven.ShowPopup(item);
        }
    }


    /// <summary>
    /// Empty equipped slots are ignored, so the equip popup keeps whatever it showed.
    /// </summary>
    void Equip_ClickCallback(fcUIM_ItemSlot slot)
    {
        if (slot.p_item_info != null)
        {
            _popup_equip.ShowPopup(slot.p_item_info);
        }
    }
    /// <summary>
    /// Both views call this after a change. Each popup with a stored uid other than 0 and not in
    /// sync mode is rebuilt from current data: the equip one from the hero equipment manager, and
    /// the inventory one through SetInvenPopupItem, which closes it if the lookup yields null. The
    /// status view is then refreshed for the player hero.
    /// </summary>
    void UpdateViewCallback()
    {
        if (_popup_equip.p_item_uid != 0 && !_popup_equip.p_is_sync_popup)
        {
            _popup_equip.ShowPopup(fcSingleton<fcPlayerInfo>.Instance.p_hero_equip_manamger.FindItem(_popup_equip.p_item_uid));
        }
        if (_popup_inven.p_item_uid != 0 && !_popup_inven.p_is_sync_popup)
        {
            SetInvenPopupItem(fcSingleton<fcPlayerInfo>.Instance.p_inven_item_manamger.FindItem(_popup_inven.p_item_uid));
        }
        if (_status_view != null)
        {
            _status_view.SetHeroCharacter(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero);
        }
    }
}
