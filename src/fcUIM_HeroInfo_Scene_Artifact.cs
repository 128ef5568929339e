/*
 * Drives the hero info screen's artifact tab. Awake loads the shared base view, the artifact
 * equipment view and the inventory view limited to artifacts, plus one item popup under each of
 * the last two, and wires their click callbacks back into this scene. _ChangeScene hands the views
 * to the fcUIManager singleton and resets the tab for the player hero, and _CloseScene withdraws
 * them again. Clicking an inventory artifact compares it with whatever sits in the equipped slot
 * of the same artifact type. After the views report a change, UpdateViewCallback reloads any open
 * popup by its item uid, and the collection panel is built on first use.
 */
using UnityEngine;
public class fcUIM_HeroInfo_Scene_Artifact : fcUIScene
{
    fcUIM_HeroInfo_View_Base _base_view;          //영웅공통
    fcUIM_HeroInfo_View_Inven _inven_view;    //장비창과 아이템보여주고 유닛정보보여주고
    fcUIM_HeroInfo_View_Artifact _artifact_view;   //장비창을 컨트롤한다
    

    /// <summary>
    /// Child object name used three ways: to register the button in Awake, to recognize its click
    /// in Event_Click and to set its label in ResetUILabel.
    /// </summary>
    const string _btn_collection = "Btn_Collection";


    /// <summary>
    /// Popup created under the inventory view; it shows a clicked inventory item, sometimes next to
    /// the equipped one through _popup_equip.
    /// </summary>
    fcUIM_Popup_ItemInfo _popup_inven;
    fcUIM_Popup_ItemInfo _popup_equip;

    
    fcUIM_HeroInfo_View_HeroStatus _status_view;

    /// <summary>
    /// Stays null until the collection button is first clicked, so every use in this class checks
    /// for null and p_collection may return null.
    /// </summary>
    fcUIM_Artifact_Collection _collection;

    public fcUIM_HeroInfo_View_Inven p_inven_view
    {
        get { return _inven_view; }
    }
    public fcUIM_HeroInfo_View_Artifact p_artifact_view
    {
        get { return _artifact_view; }
    }
     public fcUIM_Artifact_Collection p_collection
    {
        get { return _collection; }
    }

    /// <summary>
    /// Each view is loaded before its popup, because each popup is created under that view's game
    /// object.
    /// </summary>
    void Awake()
    {      
        //----------------------------------------
        GameObject obj = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(gameObject, "UIM_HeroInfo_View_Base");         
        _base_view = obj.GetComponent<fcUIM_HeroInfo_View_Base>();   

        obj = fcGameObject.FindChild(gameObject, "Center_View");
        _base_view.SetCenterPos(obj);
        //-네비게이션컨트롤-----------------------------------
        obj = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(gameObject, "UIM_HeroInfo_View_Artifact");         
        _artifact_view = obj.GetComponent<fcUIM_HeroInfo_View_Artifact>();        //-아이템슬롯+유닛/스킬/상태 보여주기-------------------
        
        //-------------------------------------------------
        obj = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(gameObject, "UIM_HeroInfo_View_Inven");            
        _inven_view =  obj.GetComponent<fcUIM_HeroInfo_View_Inven>();
        //-----------------------------
        obj = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(_inven_view.gameObject, "UIM_Popup_ItemInfo");
        _popup_inven = obj.GetComponent<fcUIM_Popup_ItemInfo>();
        //-----------------------------
        obj = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(_artifact_view.gameObject, "UIM_Popup_ItemInfo");
        _popup_equip = obj.GetComponent<fcUIM_Popup_ItemInfo>();
        //----------------------------------------
        _inven_view.SetViewType(fcUIM_HeroInfo_View_Inven.eViewType.Artifact);
        _inven_view.SetItemType((int)eItemType.artifact);
        _inven_view.SetClickCallback(UpdateViewCallback, Inven_ClickCallback);

        _artifact_view.SetClickCallback(UpdateViewCallback, Equip_ClickCallback);

        _popup_inven.SetPopupMode(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, fcUIM_Popup_ItemInfo.eItemPopupMode.Inven);
        _popup_equip.SetPopupMode(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, fcUIM_Popup_ItemInfo.eItemPopupMode.Equip_Artifact);

        // Taken from existing children rather than loaded, so the scene's hierarchy must already
        // contain one.
        _status_view = base.gameObject.GetComponentInChildren<fcUIM_HeroInfo_View_HeroStatus>();

        fcUIEventButton.EventClick(gameObject, _btn_collection, fcE_SOUND_TYPE.Button);
        ResetUILabel();
    }
    public void ResetUILabel()
    {
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_collection, "GT_Artifact_Collection");
    }

    /// <summary>
    /// Runs on entering the tab. The manager's view references are assigned before
    /// UpdateItemSlot(true) asks for a slot refresh, and popups and tweens are reset so the tab
    /// opens without leftover state; iPartType is not used.
    /// </summary>
    public override void _ChangeScene(int iPartType)
    {
        fcSingleton<fcUIManager>.Instance.p_artifact_view = _artifact_view;
        fcSingleton<fcUIManager>.Instance.p_inven_view = _inven_view;

        fcSingleton<fcUIManager>.Instance.UpdateItemSlot(true);//아이템갱신

        _base_view.UpdateSelect((int)fcHeroInfoScene.eScene.ARTIFACT);
        _base_view.SceneChange();

        _artifact_view.SetHeroCharacter(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, fcSingleton<fcPlayerInfo>.Instance.p_base_info.p_level);
        _status_view.SetHeroCharacter(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero);

        _popup_inven.ClosePopup();
        _popup_equip.ClosePopup();
        _status_view.ResetTween();
        // Only an already open collection has its tween reset; a closed or never-built one is left
        // alone.
        if (_collection != null && _collection.gameObject.activeSelf)
        {
            _collection.ResetTween(false);
        }

    }
    /// <summary>
    /// Each back press closes one layer, topmost first: the collection, then the inventory popup,
    /// the equip popup and the status tween. Only when none of these is open and the manager's
    /// current UI type is the artifact screen does it exit through the base view. Returning false
    /// leaves the press unhandled here.
    /// </summary>
    public override bool OnBack()
    {
        if (_collection != null && _collection.gameObject.activeSelf)
        {
            _collection.Show(false);
            return true;
        }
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
        if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_HeroInfo_Artifact)
        {
            _base_view.OnClick_Exit();
            return true;
        }
        return false;

    }

    /// <summary>
    /// Clears the manager's view references, then closes in a single pass every layer that OnBack
    /// would close one at a time, without exiting the screen.
    /// </summary>
    public override void _CloseScene()
    {        
        fcSingleton<fcUIManager>.Instance.p_equip_view = null;  
        fcSingleton<fcUIManager>.Instance.p_inven_view = null;   
        fcSingleton<fcUIManager>.Instance.p_artifact_view = null;   

        if (_collection != null && _collection.gameObject.activeSelf)
        {
            _collection.Show(false);
        }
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
    void Event_Click(string event_name)
    {
        // Only the collection button is handled. The panel is built once under this scene and
        // reused, and on each click it is passed to _base_view.SetCenterPos (as Center_View was in
        // Awake) before being shown.
        if (event_name == _btn_collection)
        {
            if (_collection == null)
            {
                _collection = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_Artifact_Collection>(gameObject.transform, "UIM_Artifact_Collection");
            }          
            _base_view.SetCenterPos(_collection.gameObject);
            _collection.Show(true);
        }
    }
    /// <summary>
    /// A null slot or a slot without an item closes the inventory popup instead of showing it.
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
    /// Null closes the popup. For an artifact, it looks up the equipped slot of the same artifact
    /// type: a filled slot gives a comparison popup linked to _popup_equip, and an empty one gives
    /// the clicked item alone. Other kinds of item are shown alone.
    /// </summary>
    public void SetInvenPopupItem(fcItemInfo item)
    {
        if (item == null)
        {
            _popup_inven.ClosePopup();
        }
        else if (item.IsArtifactItem())
        {
            fcUIM_ItemSlot temp_select_slot = (item.IsArtifactItem() ? _artifact_view.GetEquipItemSlot(item.p_data.p_item_artifact_type) : null);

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
    /// Clicking an empty equipped slot does nothing, so an equip popup that is already open stays
    /// as it was.
    /// </summary>
    void Equip_ClickCallback(fcUIM_ItemSlot slot)
    {
        if (slot.p_item_info != null)
        {
            _popup_equip.ShowPopup(slot.p_item_info);
        }
    }
    /// <summary>
    /// Both views call this after a change. Each popup whose stored uid is not 0 and that is not in
    /// sync mode is rebuilt from current data: the equip popup from the hero equipment manager, and
    /// the inventory popup from the inventory manager through SetInvenPopupItem, which closes it if
    /// the lookup yields null.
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
