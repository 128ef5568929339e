/*
 * Builds a warehouse screen that pairs the hero's inventory with the warehouse and moves an item
 * between them when its slot is clicked. Awake creates the base view, the two storage views and an
 * item popup, and gives both storage views the same update callback plus their own click handler.
 * _ChangeScene registers these views on the UI manager and refreshes the slots. _CloseScene clears
 * that registration, and OnBack closes the popup before it leaves the screen.
 */
using UnityEngine;
public class fcUIM_HeroInfo_Scene_Warehouse : fcUIScene
{
    //기본 View
    fcUIM_HeroInfo_View_Base    _base_view = null;
    fcUIM_HeroInfo_View_Inven   _inven_view = null;
    /// <summary>
    /// Both storage lists use the same component type, and SetViewType in Awake is what tells them
    /// apart.
    /// </summary>
    fcUIM_HeroInfo_View_Inven   _warehouse_view = null;
    fcUIM_Popup_ItemInfo        _popup_inven = null;
    //===============================================
    public fcUIM_HeroInfo_View_Inven p_inven_view
    {
        get { return _inven_view; }
    }
    public fcUIM_HeroInfo_View_Inven p_warehouse_view
    {
        get { return _warehouse_view; }
    }
    void Awake()
    {
        // Base UI
        GameObject obj_base = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(gameObject, "UIM_HeroInfo_View_Base");
        _base_view = obj_base.GetComponent<fcUIM_HeroInfo_View_Base>();

        // 캐릭터 표시할 Position
        GameObject obj_center = fcGameObject.FindChild(gameObject, "Center_View");
        _base_view.SetCenterPos(obj_center);

        // Inventory
        obj_base = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(gameObject, "UIM_HeroInfo_View_Warehouse", "UIM_HeroInfo_View_Inven");
        _warehouse_view = obj_base.GetComponent<fcUIM_HeroInfo_View_Inven>();
        obj_base = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(gameObject, "UIM_HeroInfo_View_Inven");
        _inven_view = obj_base.GetComponent<fcUIM_HeroInfo_View_Inven>();

        _inven_view.SetViewType(fcUIM_HeroInfo_View_Inven.eViewType.Warehouse_Inven);
        _inven_view.SetItemType(65535);
        _warehouse_view.SetViewType(fcUIM_HeroInfo_View_Inven.eViewType.Warehouse);
        _warehouse_view.SetItemType(65535);

        // Both views share UpdateViewCallback, so a refresh of either one checks the open popup
        // again; only the slot-click handler differs.
        _inven_view.SetClickCallback(this.UpdateViewCallback, this.Inven_ClickCallback);
        _warehouse_view.SetClickCallback(this.UpdateViewCallback, this.Warehouse_ClickCallback);

        // The popup is created under the inventory view's object and opens in Inven mode for the
        // player's hero.
        obj_base = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(_inven_view.gameObject, "UIM_Popup_ItemInfo");
        _popup_inven = obj_base.GetComponent<fcUIM_Popup_ItemInfo>();
        _popup_inven.SetPopupMode(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, fcUIM_Popup_ItemInfo.eItemPopupMode.Inven);

        ResetUILabel();
    }

    public void ResetUILabel()
    {
    }
    public override void _ChangeScene(int iPartType)
    {
        // Registers this scene's views on the UI manager each time the scene is entered, before
        // the slot refresh below; _CloseScene clears the inventory and warehouse entries again.
        fcSingleton<fcUIManager>.Instance.p_inven_view = _inven_view;
        fcSingleton<fcUIManager>.Instance.p_warehouse_view = _warehouse_view;
        fcSingleton<fcUIManager>.Instance.p_base_view = _base_view;

        _popup_inven.ClosePopup();
        fcSingleton<fcUIManager>.Instance.UpdateItemSlot(true);
        _base_view.UpdateSelect(4);

        _base_view.SceneChange();
    }

    public override void _CloseScene()
    {
        // The equip, inventory and warehouse entries are cleared here, but p_base_view is left
        // set.
        fcSingleton<fcUIManager>.Instance.p_equip_view = null;
        fcSingleton<fcUIManager>.Instance.p_inven_view = null;
        fcSingleton<fcUIManager>.Instance.p_warehouse_view = null;
        if (_popup_inven.gameObject.activeSelf)
            _popup_inven.ClosePopup();
    }

    void Event_Click(string event_name)
    {        
    }

    /// <summary>
    /// An inventory click moves the item into the warehouse. The checks run in order: the item
    /// exists, it may be stored, the warehouse has room, and an equipment, artifact or avatar item
    /// is not equipped in a deck. The first check that fails returns, and the last two show a
    /// message. The move request is sent with the item's uid only when every check passes.
    /// </summary>
    private void Inven_ClickCallback(fcUIM_ItemSlot slot)
    {
        if (slot == null || slot.p_item_info == null)
            return;
        if (!slot.p_item_info.p_data.p_is_can_move_warehouse)
            return;
        if (fcSingleton<fcPlayerInfo>.Instance.IsWarehouseFull())
        {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_WAREHOUSE_SLOT_FULL_MESSAGE"), fcE_MESSAGE_BOX_TYPE.OK, null);
            return;
        }
        if (slot.p_item_info.IsEquipItem() || slot.p_item_info.IsArtifactItem() || slot.p_item_info.IsAvatarItem())
        {
            if (slot.p_item_info.IsDeckEquipedItem())
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Item_Deck_Error_Move"), fcE_MESSAGE_BOX_TYPE.OK, null);
                return;
            }
        }
        fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.Packet_MoveItemPositionReq(slot.p_item_info.p_uid);
    }

    /// <summary>
    /// Any open popup is closed first. An item flagged as a warehouse item only opens the info
    /// popup and is not moved. Any other item moves back unless it belongs to a character type
    /// other than the hero's (None allows any type) or the inventory is full.
    /// </summary>
    private void Warehouse_ClickCallback(fcUIM_ItemSlot slot)
    {
        if (slot == null || slot.p_item_info == null)
            return;
        _popup_inven.ClosePopup();

        if (slot.p_item_info.p_data.p_is_warehouse_item)
        {
            _popup_inven.ShowPopup(slot.p_item_info, null, null, false);
            return;
        }

        if (slot.p_item_info.p_data.p_character_type != fcE_CHARACTER_TYPE.None)
        {
            if (slot.p_item_info.p_data.p_character_type != fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_character_type)
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Different_Character_Item_Move_Error"), fcE_MESSAGE_BOX_TYPE.OK, null);
                return;
            }
        }
        if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.IsInvneFull())
        {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_INVEN_SLOT_FULL_MESSAGE"), fcE_MESSAGE_BOX_TYPE.OK, null);
            return;
        }

        fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.Packet_MoveItemPositionReq(slot.p_item_info.p_uid);
    }

    /// <summary>
    /// When the popup shows an item (non-zero uid) and is not a sync popup, the item is looked up
    /// again in the inventory manager and passed to SetInvenPopupItem.
    /// </summary>
    private void UpdateViewCallback()
    {
        if (_popup_inven.p_item_uid != 0 && !_popup_inven.p_is_sync_popup)
        {
            SetInvenPopupItem(fcSingleton<fcPlayerInfo>.Instance.p_inven_item_manamger.FindItem(_popup_inven.p_item_uid));
        }
    }

    /// <summary>
    /// Only a null item has an effect, which is to close the popup; a found item leaves it as it
    /// is.
    /// </summary>
    public void SetInvenPopupItem(fcItemInfo item)
    {
        if (item == null)
        {
            _popup_inven.ClosePopup();
        }
    }
    /// <summary>
    /// Returning true marks the back press as handled. The exit runs only when the current UI type
    /// is this warehouse screen, and otherwise false lets the press pass on.
    /// </summary>
    public override bool OnBack()
    {
        if (_popup_inven.gameObject.activeSelf)
        {
            _popup_inven.ClosePopup();
            return true;
        }
        else if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_HeroInfo_Warehouse)
        {
            _base_view.OnClick_Exit();
            return true;
        }
        return false;
    }
}
