/*
 * Lets the player pick an item to combine, shows the item it will become, lists the materials and
 * gold the combination needs, and sends the combination request. Awake builds the target and
 * result slots and the five material slots, wires the buttons, and hides the view. OnEnable and
 * SelectItem change the target, then call UpdateInfo. UpdateInfo fills _material_list and
 * _combination_gold, and Process_Combination checks them again before sending the request.
 * Event_Click handles the button names registered in Awake, and UpdateMaker marks the target in
 * the inventory view.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_HeroInfo_View_Smithing_Combination : MonoBehaviour
{
    /// <summary>
    /// Event_Click compares these names against event_name, so each must equal the child object
    /// name passed to EventClick in Awake.
    /// </summary>
    private string _str_btn_close = "Btn_Close";
    private string _str_btn_process = "Btn_Process";
    private string _str_btn_tip = "Btn_Tip";

    /// <summary>
    /// Holds the item being combined; p_item_taget_uid, UpdateInfo, UpdateMaker and
    /// Process_Combination all read its p_item_info.
    /// </summary>
    private fcUIM_ItemSlot _item_taget = null;
    /// <summary>
    /// Shows the result item that UpdateInfo builds from the target's combine group.
    /// </summary>
    private fcUIM_ItemSlot _item_upgrade = null;
    private string _btn_update_item = "UIM_ItemSlot_Update";

    private UILabel _label_result = null;
    private UILabel _label_price = null;
    private UILabel _label_desc = null;

    /// <summary>
    /// Index i links each child name to the same slot in the four arrays below, so the array needs
    /// METERIAL_SLOT_COUNT entries.
    /// </summary>
    private string[] _meterial_names = { "Icon_0", "Icon_1", "Icon_2", "Icon_3", "Icon_4" };
    private static int METERIAL_SLOT_COUNT = 5;
    /// <summary>
    /// Item key shown in each material slot, with 0 meaning empty; Event_Click opens a material
    /// popup only for a non-zero key.
    /// </summary>
    private int[] _meterial_key = new int[METERIAL_SLOT_COUNT];
    private UITexture[] _meterial_texture = new UITexture[METERIAL_SLOT_COUNT];
    private UILabel[] _meterial_count = new UILabel[METERIAL_SLOT_COUNT];
    private GameObject[] _metarial_available = new GameObject[METERIAL_SLOT_COUNT];
    /// <summary>
    /// Maps material key to total required count. UpdateInfo builds it and Process_Combination
    /// checks every entry, including any beyond the five displayed slots.
    /// </summary>
    private Dictionary<int, int> _material_list = new Dictionary<int, int>();
    /// <summary>
    /// Set by UpdateInfo only while a target exists; Process_Combination compares it with the
    /// player's gold.
    /// </summary>
    private int _combination_gold = 0;

    // 타겟 아이템 코드
    public ulong p_item_taget_uid
    {
        // Returns 0 when the target slot holds no item.
        get { return (null != _item_taget.p_item_info) ? _item_taget.p_item_info.p_uid : 0; }
    }

    void Awake()
    {
        // Clicking the target slot toggles the result popup: if the popup shows a different item
        // key it shows this item, otherwise it closes.
        _item_taget = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_ItemSlot>(fcGameObject.FindChild(this.gameObject, "Item_Background").transform, "UIM_ItemSlot", true);
        _item_taget._on_click_callback = delegate(fcUIM_ItemSlot slot)
        {
            if (fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.p_item_key != slot.p_item_info.p_key )
                fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.ShowPopup(slot.p_item_info, null, null, false);
            else
                fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.ClosePopup();
        };

        GameObject item_upgrade_background = fcGameObject.FindChild( this.gameObject,  "UpgradeItem_Background" );
        _item_upgrade = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_ItemSlot>(item_upgrade_background.transform, "UIM_ItemSlot", true);
        _item_upgrade.name = _btn_update_item;
        // Same toggle as the target slot, but ShowSyncPopup also receives the target item so the
        // two can be shown together.
        _item_upgrade._on_click_callback = delegate(fcUIM_ItemSlot slot)
        {
            if (fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.p_item_key != slot.p_item_info.p_key)
                fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.ShowSyncPopup(slot.p_item_info, _item_taget.p_item_info, true);
            else
                fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.ClosePopup();
        };

        fcUIEventButton.EventClick(this.gameObject, _str_btn_tip, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _str_btn_close, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _str_btn_process, fcE_SOUND_TYPE.Button);

        fcGameObject.FindComponent<UILabel>(this.gameObject, "Label_Result", ref _label_result);
        fcGameObject.FindComponent<UILabel>(this.gameObject, "Label_Price", ref _label_price);
        fcGameObject.FindComponent<UILabel>(this.gameObject, "Label_Desc", ref _label_desc);

        for (int i = 0; i < METERIAL_SLOT_COUNT; ++i)
        {
            // EventClick returns the slot's GameObject, which is then searched for its icon, count
            // label and Available marker.
            GameObject item_background = fcUIEventButton.EventClick(this.gameObject, _meterial_names[i], fcE_SOUND_TYPE.Button);

            fcGameObject.FindComponent<UITexture>(item_background, "Icon_Meterial", ref _meterial_texture[i]);
            fcGameObject.FindComponent<UILabel>(item_background, "Label_MeterialCount", ref _meterial_count[i]);

            _metarial_available[i] = fcGameObject.FindChild(item_background, "Available");

            _meterial_texture[i].mainTexture = null;
            _meterial_count[i].text = string.Empty;
            _meterial_key[i] = 0;
        }

        // The view starts hidden; the next activation runs OnEnable, which clears both slots and
        // refreshes the display.
        this.gameObject.SetActive(false);

        this.ResetUILabel();
    }

    void OnEnable()
    {
        // Because both slots are cleared first, each opening starts with no target, a price of "0"
        // and empty material slots.
        _item_taget.SetItem(null, false);
        _item_upgrade.SetItem(null, false);
        this.UpdateInfo();
    }

    void OnDisable()
    {
        _item_taget.SetItem(null, false);
        _item_upgrade.SetItem(null, false);
    }
    
    /// <summary>
    /// UILabel 다시 셋팅
    /// </summary>
    public void ResetUILabel()
    {
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Label_Title", "GT_ITEM_COMBINATION_TITLE");
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Label_Process", "GT_ITEM_SMITHING_COMBINATION_PROCESS");
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Label_Item", "GT_ITEM_COMBINATION_ITEM");
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Label_Upgrade", "GT_ITEM_COMBINATION_UPGRADE");
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Label_Meterial", "GT_ITEM_COMBINATION_METERIAL");
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Label_About", string.Empty, false);
    }

    #region Set - Item
    /// <summary>
    /// 조합하려는 아이템
    /// </summary>
    public void SelectItem(fcItemInfo send_item)
    {
        // Selection is ignored while the view is hidden. Null clears the target. An item that
        // fails IsCanCombinationItem leaves the current target as it was, but the display is still
        // refreshed.
        if (false == this.gameObject.activeSelf)
            return;

        if (null == send_item)
        {
            _item_taget.SetItem(null, false);
        }
        else if (true == send_item.IsCanCombinationItem())
        {
            send_item._show_equip_effect = true;
            _item_taget.SetItem(send_item, false);
            // Below maximum reinforcement the item stays selected after the warning, and
            // UpdateInfo adds the cost of the missing reinforcement levels.
            if (_item_taget.p_item_info.p_reinforce_level < fcSingleton<fcDataManager>.Instance._other_data._max_item_reinforce)
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Item_Equip_Gradeup_Not_Reinforce_Max", fcE_MESSAGE_BOX_TYPE.OK);
            fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.ClosePopup();
        }

        this.UpdateInfo();
    }

    private void UpdateInfo()
    {
        if (false == this.gameObject.activeSelf)
            return;

        // All five slots are reset before refilling, so slots past the number of materials stay
        // blank and hidden.
        for (int i = 0; i < METERIAL_SLOT_COUNT; ++i )
        {
            _meterial_texture[i].mainTexture = null;
            _meterial_count[i].text = string.Empty;
            _metarial_available[i].SetActive(false);
            _meterial_key[i] = 0;
        }
        if (null != _item_taget.p_item_info)
        {
            // The result item depends on the hero's character type through GetResultItem.
            fcDataInfoItem dataInfoItem = _item_taget.p_item_info.p_data._item_combine_group.GetResultItem(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_data_character._character_type);
            fcItemInfo _iteminfo = new fcItemInfo(dataInfoItem._key);

            _item_upgrade.SetItem(_iteminfo, false);

            // 조합에 필요한 아이템 리스트를 얻어온다.
            // 합칠 아이템과 재료 아이템의 정보의 개수를 합쳐버린다.
            _material_list.Clear();
            _combination_gold = 0;
            // 강화 비용
            int reinforce_gold = 0;
            // Example: with a maximum of 10 and level 7, reinforce_count is 3. If GetReinforceCost
            // gives 100 gold and 2 materials per level, the cost becomes 300 gold and 6 materials.
            // If the count is 0 or less, or GetReinforceCost returns false, no reinforcement cost
            // is added.
            int reinforce_count = fcSingleton<fcDataManager>.Instance._other_data._max_item_reinforce - _item_taget.p_item_info.p_reinforce_level;
            if (reinforce_count > 0)
            {
                int reinforce_material_key = 0;
                int reinforce_material_count = 0;
                if (fcSingleton<fcDataManager>.Instance._other_data.GetReinforceCost(_item_taget.p_item_info.p_data, ref reinforce_material_key, ref reinforce_material_count, ref reinforce_gold))
                {
                    // 풀강화 계산
                    reinforce_gold *= reinforce_count;
                    // The dictionary was just cleared, so this Add cannot hit a duplicate key.
                    _material_list.Add(reinforce_material_key, reinforce_material_count * reinforce_count);
                }
            }

            // 업그레이드 비용
            fcDataInfoCombineGroup combine_group = _item_taget.p_item_info.p_data._item_combine_group;
            // Combine materials are merged by key. If the group needs the same material as
            // reinforcement, the counts add up, for example 6 + 4 = 10.
            foreach (fcDataInfoCombine data in combine_group.p_material_list)
            {
                if (_material_list.ContainsKey(data._value_key))
                    _material_list[data._value_key] += data._count;
                else
                    _material_list.Add(data._value_key, data._count);
            }
            // 표시
            int material_index = 0;
            // The material keys fill the slots in dictionary order; materials beyond the five
            // slots are not displayed.
            foreach( KeyValuePair<int, int> material in _material_list )
            {
                if (material_index >= METERIAL_SLOT_COUNT)
                    break;
                _meterial_key[material_index] = material.Key;
                // Looks in the warehouse first and in the hero inventory only when the warehouse
                // has no match. Only the found item's stack count is compared, not a sum of both.
                fcItemInfo fcMaterialitemInfo = fcSingleton<fcPlayerInfo>.Instance.p_warehouse_item_manamger.FindItem(material.Key);
                if (null == fcMaterialitemInfo)
                    fcMaterialitemInfo = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_inven_item_manamger.FindItem(material.Key);
                // A missing or short material gets a gray icon and a red count.
                if (null == fcMaterialitemInfo || fcMaterialitemInfo._stack_count < material.Value)
                {
                    _meterial_texture[material_index].color = Color.gray;
                    _meterial_count[material_index].color = Color.red;
                }
                else
                {
                    _meterial_texture[material_index].color = Color.white;
                    _meterial_count[material_index].color = Color.white;
                }

                fcDataInfoItem material_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(material.Key, fcE_DATAINFO_TYPE.Item);
                if (null != material_data)
                {
                    fcSingleton<fcUIManager>.Instance.CreateTexture(_meterial_texture[material_index], material_data._resouce_icon, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
                    // The count text is written only when more than one is needed. For a single
                    // required material the label stays empty, and a shortage shows only through
                    // color.
                    if (material.Value > 1)
                        _meterial_count[material_index].text = string.Format("{0}/{1}", (null != fcMaterialitemInfo) ? fcMaterialitemInfo._stack_count : 0, material.Value);

                    // The Available marker turns on if any alchemy recipe that produces this
                    // material has GetMaxCount above 0.
                    List<fcDataInfoCombineGroup> listCombination = fcSingleton<fcDataManager>.Instance.GetCombineAlchemyListByResultItemKey(material_data._key);
                    for (int i = 0; i < listCombination.Count; i++)
                    {
                        if (fcUIM_HeroInfo_View_Smithing_Alchemy.GetMaxCount(listCombination[i]) > 0)
                        {
                            _metarial_available[material_index].SetActive(true);
                            break;
                        }
                    }
                }

                material_index++;
            }

            // Total gold is the reinforcement gold plus the group's _use_gold, for example 300 +
            // 500 = 800. A "[ff0000]" markup prefix colors the price when the player has less
            // gold.
            _combination_gold = reinforce_gold + combine_group._use_gold;
            string strGold = fcSingleton<fcGameText>.Instance.GetNumberComma(_combination_gold);
            if (fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold < _combination_gold)
                _label_price.text = "[ff0000]" + strGold;
            else
                _label_price.text = strGold;
        }
        else
        {
            // With no target, the price reads "0" and the result slot is cleared.
            _label_price.text = "0";

            _item_upgrade.SetItem(null, false);
        }

        _label_desc.text = fcSingleton<fcGameText>.Instance.GetText("GT_Item_Combination_Desc");

        // Refreshes the inventory marker so it follows the current target.
        this.UpdateMaker();
    }
    #endregion

    #region Update - Maker
    /// <summary>
    /// Slot 정보 표시
    /// </summary>
    public void UpdateMaker()
    {
        if (false == this.gameObject.activeSelf)
            return;

        // Existing markers are cleared before the target is marked red. Nothing happens when there
        // is no inventory view.
        if (null != fcSingleton<fcUIManager>.Instance.p_inven_view)
            fcSingleton<fcUIManager>.Instance.p_inven_view.ClearItemMaker();

        if (_item_taget.p_item_info != null && null != fcSingleton<fcUIManager>.Instance.p_inven_view)
            fcSingleton<fcUIManager>.Instance.p_inven_view.SetItemMaker(_item_taget.p_item_info, Color.red);
    }
    #endregion

    #region Update - Change
    public void UpdateView()
    {
        this.UpdateInfo();
    }
    #endregion

    #region UI Event
    /// <summary>
    /// Close, process and tip are matched first, then the material slot names. A click on a
    /// material slot with key 0 does nothing.
    /// </summary>
    private void Event_Click(string event_name)
    {
        if (event_name == this._str_btn_close)
        {
            fcSingleton<fcUIManager>.Instance.p_smithing_ui.ChangeSmithingView(fcUIM_HeroInfo_Scene_Smithing.eSmithingView.None);
        }
        else if (event_name == this._str_btn_process)
        {
            Process_Combination();
        }
        else if (event_name == this._str_btn_tip)
        {
            fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(fcSingleton<fcGameText>.Instance.GetText("GT_Help_Tip_Contents_Making"), string.Empty);
        }
        else
        {
            // The loop stops at the first matching slot name, whether or not that slot holds a
            // key.
            for( int i = 0; i < METERIAL_SLOT_COUNT; ++i )
            {
                if( event_name == _meterial_names[i] )
                {
                    if (_meterial_key[i] != 0)
                    {
                        fcItemInfo meterialItemInfo = new fcItemInfo(_meterial_key[i]);
                        fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.ShowMaterialPopup(meterialItemInfo);
                    }
                    break;
                }
            }
        }
    }
    #endregion

    #region Process Combination
    public void Process_Combination()
    {
        // Checks run in this order: a target exists, then gold, then every entry in
        // _material_list. Each failure shows a message and returns before anything is sent.
        if (null == _item_taget.p_item_info)
        {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_ITEM_ERROR_NEED_ITEM", fcE_MESSAGE_BOX_TYPE.OK);
            return;
        }

        // Uses the _combination_gold from the last UpdateInfo. On YES, the current scene is
        // reserved and the view switches to the gold part of the shop.
        if (fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold < _combination_gold)
        {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Not_Enough_Carat_Go_Gold", fcE_MESSAGE_BOX_TYPE.OK_CANCEL, delegate(fcE_MESSAGE_BOX_CONFIRM_TYPE confirm)
            {
                if (fcE_MESSAGE_BOX_CONFIRM_TYPE.YES != confirm)
                    return;

                fcSingleton<fcUIManager>.Instance.SetReservationScene((fcE_UI_TYPE)fcSingleton<fcUIManager>.Instance.m_iCurUIType, fcSingleton<fcUIManager>.Instance.m_iCurPart);
                fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Shop);
                fcSingleton<fcUIManager>.Instance.p_shop_ui.ChangeScene(fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Gold));
            });

            return;
        }

        foreach( KeyValuePair<int, int> material in _material_list )
        {
            fcItemInfo materialInfo = fcSingleton<fcPlayerInfo>.Instance.p_warehouse_item_manamger.FindItem(material.Key);
            if( null == materialInfo )
                materialInfo = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_inven_item_manamger.FindItem(material.Key);
            if (null == materialInfo || materialInfo._stack_count < material.Value)
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_ITEM_ERROR_NEED_MATERIAL", fcE_MESSAGE_BOX_TYPE.OK);
                return;
            }
        }

        // 소비전에 보여주어야한다.
        fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_smithing_result.ShowResultSmithing_Combination(_item_taget.p_item_info);

        // The request identifies the target by uid; the slot is then emptied, the popup closed,
        // and UpdateInfo returns the view to its empty state.
        fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.Packet_CombinationItemReq(_item_taget.p_item_info.p_uid);

        _item_taget.SetItem(null, false);

        fcSingleton<fcUIManager>.Instance.p_smithing_ui._popup_result.ClosePopup();

        UpdateInfo();
    }
    #endregion
}
