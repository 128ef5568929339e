/*
 * Drives the hero info screen's avatar tab. Awake loads the base view, the avatar equipment view
 * and the inventory view limited to avatar items, plus one item popup under each of the two views,
 * and wires their callbacks into this scene. _ChangeScene hands these views, including the base
 * view, to the fcUIManager singleton and resets the tab for the player hero; _CloseScene takes
 * them back. A clicked avatar item in the inventory is compared with the item in the matching
 * avatar slot, and UpdateViewCallback reloads open popups after the views report a change.
 */
using UnityEngine;
public class fcUIM_HeroInfo_Scene_Avatar : fcUIScene
{    
    fcUIM_HeroInfo_View_Base _base_view;          //영웅공통
    fcUIM_HeroInfo_View_Inven _inven_view;    //장비창과 아이템보여주고 유닛정보보여주고
    fcUIM_HeroInfo_View_Avatar _equip_view;   //장비창을 컨트롤한다
    

    /// <summary>
    /// Inventory-side popup in Inven mode, created under the inventory view.
    /// </summary>
    fcUIM_Popup_ItemInfo _popup_inven;
    /// <summary>
    /// Equip-side popup in Equip_Avatar mode, created under the avatar view; it is also passed to
    /// _popup_inven as the comparison partner.
    /// </summary>
    fcUIM_Popup_ItemInfo _popup_equip;

    
    fcUIM_HeroInfo_View_HeroStatus _status_view;

    /// <summary>
    /// The two views are loaded before the popups that are parented to their game objects. Each
    /// view gets UpdateViewCallback for changes and its own slot click handler.
    /// </summary>
    void Awake()
    {      
        //----------------------------------------
        GameObject obj = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(gameObject, "UIM_HeroInfo_View_Base");         
        _base_view = obj.GetComponent<fcUIM_HeroInfo_View_Base>();   

        obj = fcGameObject.FindChild(gameObject, "Center_View");
        _base_view.SetCenterPos(obj);
        //-네비게이션컨트롤-----------------------------------
        obj = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(gameObject, "UIM_HeroInfo_View_Avatar");         
        _equip_view = obj.GetComponent<fcUIM_HeroInfo_View_Avatar>();        //-아이템슬롯+유닛/스킬/상태 보여주기-------------------
        
        //-------------------------------------------------
        obj = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(gameObject, "UIM_HeroInfo_View_Inven");            
        _inven_view =  obj.GetComponent<fcUIM_HeroInfo_View_Inven>();
        //-----------------------------
        obj = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(_inven_view.gameObject, "UIM_Popup_ItemInfo");
        _popup_inven = obj.GetComponent<fcUIM_Popup_ItemInfo>();
        //-----------------------------
        obj = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(_equip_view.gameObject, "UIM_Popup_ItemInfo");
        _popup_equip = obj.GetComponent<fcUIM_Popup_ItemInfo>();
        //----------------------------------------
        _inven_view.SetViewType(fcUIM_HeroInfo_View_Inven.eViewType.Avatar);
        _inven_view.SetItemType((int)eItemType.avatar);
        _inven_view.SetClickCallback(UpdateViewCallback, Inven_ClickCallback);

        _equip_view.SetClickCallback(UpdateViewCallback, Avatar_ClickCallback);

        _popup_inven.SetPopupMode(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, fcUIM_Popup_ItemInfo.eItemPopupMode.Inven);
        _popup_equip.SetPopupMode(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, fcUIM_Popup_ItemInfo.eItemPopupMode.Equip_Avatar);

        // Taken from existing children, not loaded from a file.
        _status_view = base.gameObject.GetComponentInChildren<fcUIM_HeroInfo_View_HeroStatus>();


    }
    /// <summary>
    /// Also publishes _base_view to the manager, which _CloseScene clears again. It then selects
    /// AVATAR on the base view, shows the player hero at its current level, closes both popups and
    /// resets the status tween; iPartType is ignored.
    /// </summary>
    public override void _ChangeScene(int iPartType)
    {
        fcSingleton<fcUIManager>.Instance.p_avatar_view = _equip_view;
        fcSingleton<fcUIManager>.Instance.p_inven_view = _inven_view;
        fcSingleton<fcUIManager>.Instance.p_base_view = _base_view;
        fcSingleton<fcUIManager>.Instance.UpdateItemSlot(true);//아이템갱신

        _base_view.UpdateSelect((int)fcHeroInfoScene.eScene.AVATAR);
        _base_view.SceneChange();

        _equip_view.SetHeroCharacter(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, fcSingleton<fcPlayerInfo>.Instance.p_base_info.p_level);
        _status_view.SetHeroCharacter(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero);

        _popup_inven.ClosePopup();
        _popup_equip.ClosePopup();
        _status_view.ResetTween();

    }
    /// <summary>
    /// Each back press closes one layer: the inventory popup, then the equip popup, then the status
    /// tween. With none open, it exits through the base view only if the manager's current UI type
    /// is the avatar screen; false means nothing here consumed the press.
    /// </summary>
    public override bool OnBack()
    {
        if (_popup_inven.gameObject.activeSelf)
        {
            _popup_inven.ClosePopup();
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
        if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_HeroInfo_Avatar)
        {
            _base_view.OnClick_Exit();
            return true;
        }
        return false;

    }

    /// <summary>
    /// Releases the three manager references set by _ChangeScene and closes any open popup or
    /// status tween in a single pass.
    /// </summary>
    public override void _CloseScene()
    {        
        fcSingleton<fcUIManager>.Instance.p_avatar_view = null;   
        fcSingleton<fcUIManager>.Instance.p_inven_view = null;  
        fcSingleton<fcUIManager>.Instance.p_base_view = null;   

        if (_popup_inven.gameObject.activeSelf)
        {
            _popup_inven.ClosePopup();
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
    //------------------------------------------------------------------------------
    void Inven_ClickCallback(fcUIM_ItemSlot slot)
    {
        // A null slot or an empty one closes the inventory popup.
        if (slot == null || slot.p_item_info == null)
        {
            _popup_inven.ClosePopup();
            return;
        }
        SetInvenPopupItem(slot.p_item_info);
    }
    /// <summary>
    /// Null closes the popup. An avatar item is compared with the item in the equipped slot of the
    /// same avatar type when that slot is filled, and otherwise shown alone. Any other item leaves
    /// the popup untouched.
    /// </summary>
    public void SetInvenPopupItem(fcItemInfo item)
    {
        if (item == null)
        {
            _popup_inven.ClosePopup();
        }
        else if (item.IsAvatarItem())
        {
            fcUIM_ItemSlot temp_select_slot = _equip_view.GetEquipItemSlot(item.p_data.p_item_avatar_type);

            if (temp_select_slot != null && temp_select_slot.p_item_info != null)
                _popup_inven.ShowPopup(item, temp_select_slot.p_item_info, _popup_equip);
            else
                _popup_inven.ShowPopup(item);
        }

    }

    /// <summary>
    /// An empty equipped slot is ignored rather than closing the equip popup.
    /// </summary>
    void Avatar_ClickCallback(fcUIM_ItemSlot slot)
    {
        if (slot.p_item_info != null)
        {
            _popup_equip.ShowPopup(slot.p_item_info);
        }
    }
    /// <summary>
    /// Reloads each open popup that is not in sync mode by its stored uid, where 0 means no item.
    /// The equip popup is rebuilt from the hero equipment manager and the inventory popup through
    /// SetInvenPopupItem from the inventory manager; the status view is refreshed last.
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
