/*
 * Drives one shop slot: it shows either a random-shop entry or a table shop row, and turns its
 * button clicks into purchase dialogs and network purchase requests. The two SetData overloads
 * fill _randome_data or _data, and Event_Click, SetTimer and _SetBuyInfo check _randome_data
 * first, so which overload ran decides the pricing and the purchase path. What the slot looks like
 * lives in child objects found by name (Lock, SoldOut, BuyInfo, Notify, Sale). SetTimer,
 * SetFreePurchase and _SetBuyInfo each switch these and the time label, so the last one called
 * decides what is shown. SetData relies on _tb and _time_label, which Awake finds.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Shop_Item : MonoBehaviour
{
    /// <summary>
    /// These three names are the child button objects registered for clicks in Awake, and also the
    /// strings Event_Click compares against to tell which button was pressed.
    /// </summary>
    const string _btn_info = "Btn_Info";
    const string _btn_purchase = "Btn_Purchase";
    const string _btn_open = "Btn_OpenPurchase";


    /// <summary>
    /// Set only by SetData(fcDataInfoShop). It supplies price, lock, timer and free-ticket rules
    /// for the table-row path.
    /// </summary>
    fcDataInfoShop _data = null;
    public fcDataInfoShop p_data { get { return _data; } }
    /// <summary>
    /// When non-null, the price is the entry's buy_value in carats minus the _event discount, and
    /// SetTimer returns at once.
    /// </summary>
    RandomShopInfoDetail _randome_data = null;
    /// <summary>
    /// Discount percent for random entries. Zero or less means full price.
    /// </summary>
    int _event = 0;

    /// <summary>
    /// _tb is re-laid out at the end of each SetData. _time_label shares space with the BuyInfo
    /// child: where one is shown, the code hides the other.
    /// </summary>
    UITable _tb = null;
    UILabel _time_label = null;
    void Awake()
    {
        // Each button also gets a button sound type. Clicks are matched by these child names in
        // Event_Click.
        fcUIEventButton.EventClick(gameObject, _btn_info, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _btn_purchase, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _btn_open, fcE_SOUND_TYPE.Button);
        
        // Both lookups fill fields by ref. Later methods use _tb and _time_label without null
        // checks.
        fcGameObject.FindComponent(gameObject, "BuyInfo", ref _tb);
        fcGameObject.FindComponent(gameObject, "Time_Label", ref _time_label);
    }

    void Event_Click(string strName)
    {
        if (strName == _btn_info)
        {
            // A random entry always shows a skill popup, with the discounted carat price and the
            // entry's count.
            if (_randome_data != null)
            {
                fcDataInfoSkill skill_data = fcDataManager.Instance.GetDataInfo<fcDataInfoSkill>(_randome_data.value, fcE_DATAINFO_TYPE.Skill);
                int count = _event > 0 ? _randome_data.buy_value - (int)((_event / 100f) * _randome_data.buy_value) : _randome_data.buy_value;
                fcUIManager.Instance.p_shop_popup.SetItemPopup(skill_data, _randome_data.count, fcE_SHOP_BUY_TYPE.Carat, count);
            }
            else
            {
                fcE_SHOP_SELL_TYPE sell_type = _data._shop_sell_type;
                // A LevelUpPackage row opens the reward scene with argument 51 instead of an item
                // popup. p_reward_ui is checked before Init is called on it.
                if (sell_type == fcE_SHOP_SELL_TYPE.LevelUpPackage)
                {
                    fcUIManager.Instance.ChangeScene(fcE_UI_TYPE.M_Reward, 51);
                    if (fcUIManager.Instance.p_reward_ui != null)
                    {
                        fcUIManager.Instance.p_reward_ui.Init();
                    }
                }
                else
                {
                    fcUIManager.Instance.p_shop_popup.SetItemPopup(_data);
                }
            }
        }
        else if (strName == _btn_purchase)
        {
            // The purchasing player's number is recorded before any check, so it is set even when
            // the purchase then stops.
            fcPlayerInfo.Instance.p_purchase_player_no = fcPlayerInfo.Instance.p_base_info.m_player_no;
            // Any press of the purchase button clears the Notify badge, whatever the outcome.
            fcUIManager.Instance.SetGameObjectActive(gameObject, "Notify", false);
            if (_data._free_item_key <= 0 || fcPlayerInfo.Instance.FindItemCountByKey(_data._free_item_key) <= 0)
            {
                if (fcPlayerInfo.Instance.GetPurchaseIsPossible(_data._shop_buy_type, _data._shop_buy_value, _data._point_type) == false)
                {
                    if (_data._shop_buy_type == fcE_SHOP_BUY_TYPE.Gold)
                    {
                        // A Gold shortfall offers a jump to the gold shop through _GoGoldMessage.
                        // Carat and Carat_Purchase both offer the carat shop through
                        // _GoCaratMessage.
                        _FailPurchase("GT_Not_Enough_Carat_Go_Gold", fcE_MESSAGE_BOX_TYPE.OK_CANCEL, _GoGoldMessage);
                    }
                    else if (_data._shop_buy_type == fcE_SHOP_BUY_TYPE.Carat)
                    {
                        _FailPurchase("GT_Shop_Message", fcE_MESSAGE_BOX_TYPE.OK_CANCEL, _GoCaratMessage);
                    }
                    else if (_data._shop_buy_type == fcE_SHOP_BUY_TYPE.Carat_Purchase)
                    {
                        _FailPurchase("GT_Shop_Message", fcE_MESSAGE_BOX_TYPE.OK_CANCEL, _GoCaratMessage);
                    }
                    else if (_data._shop_buy_type == fcE_SHOP_BUY_TYPE.PublicGuildPoint)
                    {
                        // A guild point shortfall gets an OK-only message with no follow-up
                        // callback.
                        _FailPurchase("GT_Guild_Faild_UseGuildPoint", fcE_MESSAGE_BOX_TYPE.OK);
                    }
                    else if (_data._point_type != fcE_ITEM_GAMEPOINT_TYPE.Count)
                    {
                        fcDataInfoItem data = fcDataManager.Instance._other_data.GetGamePointType(_data._point_type);
                        if (data != null)
                        {
                            string text = fcGameText.Instance.GetText("GT_Shop_Purchase_Error_2", true);
                            text = text.Replace("{Value}", data.p_name);
                            _FailPurchase(text, fcE_MESSAGE_BOX_TYPE.OK, null, false);
                        }
                    }
                    return;
                }
            }

            // The lambda captures count, so the request sends the same discounted price the dialog
            // showed.
            if (_randome_data != null)
            {
                int count = _event > 0 ? _randome_data.buy_value - (int)((_event / 100f) * _randome_data.buy_value) : _randome_data.buy_value;
                fcUIManager.Instance.p_purchase.SetData(fcGameText.Instance.GetText("GT_Shop_Purchase", true), count, fcE_SHOP_BUY_TYPE.Carat,
                    () => { fcNetManager.Instance.m_packetHandler_Shop.Packet_RandomShopPurchaseReq(_randome_data, count); });
            }
            else
            {
                // A row locked behind an unpurchased prerequisite (_is_open) stops silently.
                // SetData shows a lock overlay for this case.
                if (_data._is_open > 0 && !fcPlayerInfo.Instance.p_shop_package_purchase_list.ContainsKey(_data._is_open))
                {
                    return;
                }
                // A chained row needs its predecessor (_is_continue) to be in the continue list,
                // unless it points at its own key. The message names the predecessor. If the
                // predecessor row is missing, the click stops with no message.
                if (_data._is_continue > 0 && _data._is_continue != _data._key && !fcPlayerInfo.Instance.p_shop_continue_item_key_list.Contains(_data._is_continue))
                {
                    fcDataInfoShop data = fcDataManager.Instance.GetDataInfo<fcDataInfoShop>(_data._is_continue, fcE_DATAINFO_TYPE.Shop);
                    if (data == null)
                    {
                        return;
                    }
                    fcGameText.SetText("GT_Failded_Purchase_Item_Continue");
                    fcGameText.Replace("{Name}", data._shop_name);
                    fcUIManager.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK);
                    return;
                }
                // JumpingBox rows pass both the hero level and the account level to GetLevelCheck.
                if (_data._shop_sell_type == fcE_SHOP_SELL_TYPE.JumpingBox && _data.GetLevelCheck(fcPlayerInfo.Instance.m_PlayerHero.p_level, fcPlayerInfo.Instance.p_base_info.p_level) == false)
                {
                    fcUIManager.Instance.p_message_box.ShowMessageFromGameText("GT_Failded_Purchase_Item_Level", fcE_MESSAGE_BOX_TYPE.OK);
                    return;
                }
                // A positive timer in the purchase list means the row is still cooling down, so
                // rebuying is refused.
                if (fcPlayerInfo.Instance.p_shop_package_purchase_list.ContainsKey(_data._key) && fcPlayerInfo.Instance.p_shop_package_purchase_list[_data._key] > 0)
                {
                    fcUIManager.Instance.p_message_box.ShowMessageFromGameText("GT_Shop_Not_Time", fcE_MESSAGE_BOX_TYPE.OK);
                    return;
                }
                // For single-item rows without a random group, GetRewardItem must return true for
                // the item and its sell amount. On false the click ends with no message from this
                // method.
                if (_data._shop_sell_type == fcE_SHOP_SELL_TYPE.Item && _data._shop_param1 > 0 && _data._random_group_key <= 0 && !fcPlayerInfo.Instance.GetRewardItem(new fcRewardData(fcE_REWARD_TYPE.Item, _data._shop_param1, _data._shop_sell_value)))
                {
                    return;
                }

                // An owned free ticket takes priority over every buy type. The dialog shows the
                // free text instead of a price, and then _Purchase runs.
                if (_data._free_item_key > 0 && fcPlayerInfo.Instance.FindItemCountByKey(_data._free_item_key) > 0)
                {
                    fcUIManager.Instance.p_purchase.SetData(fcGameText.Instance.GetText("GT_Shop_Purchase", true), fcGameText.Instance.GetText("GT_Free", true), _data._shop_buy_type, _Purchase);
                }
                else if (_data._shop_buy_type == fcE_SHOP_BUY_TYPE.Purchase)
                {
                    // Real-money rows get two callbacks. The first warns about gifting and opens
                    // the gift UI on OK. The second repeats the pension check from _Purchase and
                    // then sends a cash purchase request with 0 as its second argument.
                    fcUIManager.Instance.p_purchase.SetGiftData(fcGameText.Instance.GetText("GT_Shop_Purchase", true),
                        fcPurchaseManager.Instance.GetPrice(_data), _data._shop_buy_type,
                        () =>
                        {
                            fcUIManager.Instance.p_message_box.ShowMessageFromGameText("GT_Gift_Warning", fcE_MESSAGE_BOX_TYPE.OK, (fcE_MESSAGE_BOX_CONFIRM_TYPE type) =>
                            {
                                if (type == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
                                {
                                    fcUIManager.Instance.p_shop_ui.ShowGift(_data);
                                }
                            });
                        }, () =>
                        {
                            if (_data._shop_sell_type == fcE_SHOP_SELL_TYPE.PackagePension)
                            {
                                if (fcPlayerInfo.Instance.p_package_pension_remain_day.ContainsKey(_data._key) && fcPlayerInfo.Instance.p_package_pension_remain_day[_data._key] > 0)
                                {
                                    fcUIManager.Instance.p_message_box.ShowMessageFromGameText("GT_Shop_CaratPension_Error", fcE_MESSAGE_BOX_TYPE.OK);
                                    return;
                                }
                            }
                            fcNetManager.Instance.m_packetHandler_Shop.Packet_PurchaseCashItemReq(_data._key, 0);
                        });
                }
                else
                {
                    string purchasetext = fcGameText.Instance.GetText("GT_Shop_Purchase", true);
                    // Only plain stackable items (no random group, not once-only, no timer) open
                    // the counting box. It passes 10 for buff items and 0 otherwise.
                    if (_data._shop_sell_type == fcE_SHOP_SELL_TYPE.Item && _data._random_group_key <= 0 && _data._is_once == false && _data._time <= 0)
                    {
                        fcDataInfoItem data = fcDataManager.Instance.GetDataInfo<fcDataInfoItem>(_data._shop_param1, fcE_DATAINFO_TYPE.Item);
                        fcUIManager.Instance.p_counting_box.Show(purchasetext, _data, data.p_is_use_buff_item ? 10 : 0, (int count) =>
                        {
                            // The reward check scales with the chosen count. Example: sell value 5
                            // and count 3 are checked as 15. A count of 0 sends nothing.
                            if (count > 0 && fcPlayerInfo.Instance.GetRewardItem(new fcRewardData(fcE_REWARD_TYPE.Item, _data._shop_param1, _data._shop_sell_value * count)))
                            {
                                fcNetManager.Instance.m_packetHandler_Shop.Packet_PurchaseShopItemReq(_data, count);
                            }
                        });
                    }
                    else if (_data._shop_buy_type == fcE_SHOP_BUY_TYPE.GamePoint)
                    {
                        fcUIManager.Instance.p_purchase.SetData(purchasetext, _data._shop_buy_value, _data._point_type, _Purchase);
                    }
                    else if (_data._shop_buy_type == fcE_SHOP_BUY_TYPE.Free)
                    {
                        // A Free buy type skips the confirm dialog and buys at once.
                        _Purchase();
                    }
                    else
                    {
                        fcUIManager.Instance.p_purchase.SetData(purchasetext, _data._shop_buy_value, _data._shop_buy_type, _Purchase);
                    }
                }
            }
        }
        else if (strName == _btn_open)
        {
            // The open button buys the prerequisite row _is_open, quantity 1, priced from that row
            // and not from this one.
            if (_data._is_open <= 0)
            {
                return;
            }
            fcDataInfoShop open = fcDataManager.Instance.GetDataInfo<fcDataInfoShop>(_data._is_open, fcE_DATAINFO_TYPE.Shop);
            fcUIManager.Instance.p_purchase.SetData(fcGameText.Instance.GetText("GT_Open_Purchase_Message", true), open._shop_buy_value, open._shop_buy_type, () =>
              {
                  fcNetManager.Instance.m_packetHandler_Shop.Packet_PurchaseShopItemReq(open, 1);
              });
        }
    }

    /// <summary>
    /// When fromGametext is true, message is a game-text key. When false, it is shown as
    /// already-final text.
    /// </summary>
    void _FailPurchase(string message, fcE_MESSAGE_BOX_TYPE type, Callback_1 call = null, bool fromGametext = true)
    {
        if (fromGametext)
        {
            fcUIManager.Instance.p_message_box.ShowMessageFromGameText(message, type, call);
        }
        else
        {
            fcUIManager.Instance.p_message_box.ShowMessage(message, type, call);
        }
    }

    void _GoGoldMessage(fcE_MESSAGE_BOX_CONFIRM_TYPE confirm)
    {
        // Only OK navigates. Cancel just closes. The shop scene is opened first, then the gold
        // part is selected in it.
        if (confirm == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
        {
            fcUIManager.Instance.ChangeScene(fcE_UI_TYPE.M_Shop, 0);
            fcUIManager.Instance.p_shop_ui.ChangeScene(fcDataManager.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Gold));
        }
    }

    void _GoCaratMessage(fcE_MESSAGE_BOX_CONFIRM_TYPE confirm)
    {
        if (confirm == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
        {
            // When billing is unavailable, a not-supported message replaces the trip to the carat
            // shop.
            if (fcPurchaseManager.Instance.IsBilling() == false)
            {
                fcUIManager.Instance.p_message_box.ShowMessageFromGameText("GT_Shop_Purchase_Error_Not_Support", fcE_MESSAGE_BOX_TYPE.OK);
                return;
            }

            fcUIManager.Instance.ChangeScene(fcE_UI_TYPE.M_Shop, 0);
            fcUIManager.Instance.p_shop_ui.ChangeScene(fcDataManager.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Carat));
        }
    }

    void _Purchase()
    {
        // When the shop UI is active, it is told whether this purchase uses a free ticket and
        // which row it is, before the request goes out.
        if (fcUIManager.Instance.p_shop_ui != null && fcUIManager.Instance.p_shop_ui.gameObject.activeSelf)
        {
            fcUIManager.Instance.p_shop_ui.p_is_free_purchase = _data._free_item_key > 0 && fcPlayerInfo.Instance.FindItemCountByKey(_data._free_item_key) > 0;
            fcUIManager.Instance.p_shop_ui.p_reward_shop_data = _data;
        }

        if (_data._shop_sell_type == fcE_SHOP_SELL_TYPE.PackagePension)
        {
            if (fcPlayerInfo.Instance.p_package_pension_remain_day.ContainsKey(_data._key) && fcPlayerInfo.Instance.p_package_pension_remain_day[_data._key] > 0)
            {
                fcUIManager.Instance.p_message_box.ShowMessageFromGameText("GT_Shop_CaratPension_Error", fcE_MESSAGE_BOX_TYPE.OK);
                return;
            }
        }

        // Every path that reaches _Purchase sends a quantity of 1.
        fcNetManager.Instance.m_packetHandler_Shop.Packet_PurchaseShopItemReq(_data, 1);
        
    }

    /// <summary>
    /// Fills the slot from a random-shop entry. _data is not cleared. _randome_data and _event are
    /// set first because _SetBuyInfo reads them.
    /// </summary>
    public void SetData(RandomShopInfoDetail data, int event_value = 0)
    {
        _randome_data = data;
        _event = event_value;

        fcUIManager.Instance.SetGameObjectActive(gameObject, "PointUI", false);
        fcUIManager.Instance.SetGameObjectActive(gameObject, _btn_info, true);

        // The entry shows as sold out when is_sell is false, and the purchase button is dimmed
        // with it.
        SetSoldOutUI(data.is_sell == false);

        _SetLockUI(false);
        _SetBuyInfo();
        // SetRewardItemUI fills the Reward child, and the string it returns becomes the name
        // label.
        fcUIManager.Instance.SetUILabel(gameObject, "Name_Label", _SetRewardIcon(new fcRewardData((fcE_REWARD_TYPE)data.type, data.value, data.count)), false);
        fcUIManager.Instance.SetUILabel(gameObject, "Event_Label", _event + "%", false);
        // Event_Label is always written, but the Sale badge holding it shows only when the
        // discount is above zero.
        fcUIManager.Instance.SetGameObjectActive(gameObject, "Sale", _event > 0 ? true : false);

        fcUIManager.Instance.SetUILabel(gameObject, "Contents", string.Empty, false);

        _tb.Reposition();
    }

    public void SellRandomeItem(int index)
    {
        // Only the slot holding the random entry with a matching index is marked sold out. Other
        // slots ignore the call.
        if (_randome_data != null && _randome_data.index == index)
        {
            SetSoldOutUI(true);
        }
    }

    /// <summary>
    /// Fills the slot from a table row. Info, Sale, Notify and StateUI are hidden first, and later
    /// branches switch back on what applies.
    /// </summary>
    public void SetData(fcDataInfoShop data)
    {
        _data = data;

        fcUIManager.Instance.SetGameObjectActive(gameObject, _btn_info, false);
        fcUIManager.Instance.SetGameObjectActive(gameObject, "Sale", false);
        fcUIManager.Instance.SetGameObjectActive(gameObject, "Notify", false);
        fcUIManager.Instance.SetGameObjectActive(gameObject, "StateUI", false);

        // AngelStoneGroup rows stop here, so the rest of the slot keeps whatever the previous
        // SetData left.
        if (data._shop_sell_type == fcE_SHOP_SELL_TYPE.AngelStoneGroup)
        {
            return;
        }

        SetSoldOutUI(false);
        _SetLockUI(false);

        // The VIP lock is checked before the prerequisite lock, so only one lock message shows.
        // Only the prerequisite lock passes a row, which makes _SetLockUI show the open button.
        if (fcPlayerInfo.Instance.p_base_info._vip < _data._purchase_vip)
        {
            fcGameText.SetText("GT_VIP_Purchase_Message");
            fcGameText.Replace("{VIP}", _data._purchase_vip.ToString());
            _SetLockUI(true, fcGameText.p_temp_text);
        }
        else if (_data._is_open > 0 && !fcPlayerInfo.Instance.p_shop_package_purchase_list.ContainsKey(_data._is_open))
        {
            // 이전 상품 구매 해야함.
            _SetLockUI(true, fcGameText.Instance.GetText("GT_Open_Purchase_Message2", true), fcDataManager.Instance.GetDataInfo<fcDataInfoShop>(_data._is_open, fcE_DATAINFO_TYPE.Shop));
        }

        if (_data._state != fcE_SHOP_STATE_TYPE.None && _data._state != fcE_SHOP_STATE_TYPE.Count)
        {
            fcUIManager.Instance.SetGameObjectActive(gameObject, "StateUI", true);
            // The sprite name is the enum value's name followed by "ItemLabel".
            fcUIManager.Instance.SetSprite(gameObject, "StateUI", _data._state + "ItemLabel");
        }

        fcUIManager.Instance.SetGameObjectActive(gameObject, "PointUI", false);
        // VIP points and mileage points share one label. If both are positive, mileage wins
        // because its block runs second and overwrites the label and icons.
        if (data._vip_point > 0)
        {
            fcUIManager.Instance.SetGameObjectActive(gameObject, "PointUI", true);
            fcUIManager.Instance.SetUILabel(gameObject, "Point_Label", fcGameText.Instance.GetNumberComma(data._vip_point), false);
            fcUIManager.Instance.SetGameObjectActive(gameObject, "VIPIcon", true);
            fcUIManager.Instance.SetGameObjectActive(gameObject, "MieageIcon", false);
        }

        if (data._mileage_point > 0)
        {
            fcUIManager.Instance.SetGameObjectActive(gameObject, "PointUI", true);
            fcUIManager.Instance.SetUILabel(gameObject, "Point_Label", fcGameText.Instance.GetNumberComma(data._mileage_point), false);
            fcUIManager.Instance.SetGameObjectActive(gameObject, "VIPIcon", false);
            fcUIManager.Instance.SetGameObjectActive(gameObject, "MieageIcon", true);
        }

        // The name is _shop_name with {Value} replaced by the comma-formatted sell value.
        fcGameText.Reset();
        fcGameText.Append(_data._shop_name);
        fcGameText.Replace("{Value}", fcGameText.Instance.GetNumberComma(_data._shop_sell_value));
        fcUIManager.Instance.SetUILabel(gameObject, "Name_Label", fcGameText.p_temp_text, false);
        string itemicon = string.Empty;
        fcE_SHOP_SELL_TYPE sell_type = _data._shop_sell_type;
        if (sell_type == fcE_SHOP_SELL_TYPE.PackagePension)
        {
            UpdatePackagePensionUI();
            fcUIManager.Instance.SetGameObjectActive(gameObject, _btn_info, true);
        }
        else
        {
            fcGameText.Reset();
            // The bonus-carat line goes above _shop_contents. Without a bonus, the contents are
            // written alone.
            if (_data._bonus_carat > 0)
            {
                fcGameText.SetText("GT_Shop_Bonus_Carat");
                fcGameText.Replace("{Value}", _data._bonus_carat.ToString());
                fcGameText.Append("\n");
            }
            fcGameText.Append(_data._shop_contents);
            // Param
            if (sell_type == fcE_SHOP_SELL_TYPE.Item)
            {
                if (_data._random_group_key <= 0)
                {
                    fcDataInfoItem item_data = fcDataManager.Instance.GetDataInfo<fcDataInfoItem>(_data._shop_param1, fcE_DATAINFO_TYPE.Item);
                    itemicon = item_data._resouce_icon;
                    // For buff items, the buffer is reset and replaced by the item's use info for
                    // the hero's character type, so bonus text and contents are dropped.
                    if (item_data.p_is_use_buff_item)
                    {
                        fcGameText.Reset();
                        fcGameText.Append(item_data.GetUseItemInfo(fcPlayerInfo.Instance.m_PlayerHero.p_character_type, false));
                    }
                    else if (item_data.p_is_use_item)
                    {
                        // Usable Box, RandomBox and SelectBox items get the info button so their
                        // contents can be viewed.
                        if (item_data.p_item_use_type == fcE_ITEM_USE_TYPE.Box || item_data.p_item_use_type == fcE_ITEM_USE_TYPE.RandomBox || item_data.p_item_use_type == fcE_ITEM_USE_TYPE.SelectBox)
                        {
                            fcUIManager.Instance.SetGameObjectActive(gameObject, _btn_info, true);
                        }
                    }
                }
                else
                {
                    fcUIManager.Instance.SetGameObjectActive(gameObject, _btn_info, true);
                }
            }
            else if (sell_type == fcE_SHOP_SELL_TYPE.Package)
            {
                fcUIManager.Instance.SetGameObjectActive(gameObject, _btn_info, true);
                fcUIManager.Instance.GetShopDataContents(_data);
            }
            else if (sell_type == fcE_SHOP_SELL_TYPE.JumpingBox)
            {
                fcUIManager.Instance.GetShopDataContents(_data);
            }
            else if (sell_type == fcE_SHOP_SELL_TYPE.LevelUpPackage)
            {
                fcUIManager.Instance.SetGameObjectActive(gameObject, _btn_info, true);
            }
            fcUIManager.Instance.SetUILabel(gameObject, "Contents_Label", fcGameText.p_temp_text, false);
        }

        // Icon priority is _icon (transparent with alpha), then _icon_r, then the item icon found
        // above. The item icon stays empty for anything but single-item rows.
        _SetIcon(itemicon);

        // SetFreePurchase and _SetBuyInfo both change BuyInfo and the time label. SetTimer runs
        // last, so the countdown or sold-out state is not overwritten by the plain price display.
        SetFreePurchase();
        _SetBuyInfo();
        SetTimer();

        // Notify lights when this row's key is listed under its part in the remain list, unless
        // the row is once-only.
        if (fcPlayerInfo.Instance.p_shop_package_remain_list.ContainsKey(_data._part))
        {
            foreach (var key in fcPlayerInfo.Instance.p_shop_package_remain_list[_data._part])
            {
                if (_data._key != key || _data._is_once)
                {
                    continue;
                }

                fcUIManager.Instance.SetGameObjectActive(gameObject, "Notify", true);
                break;
            }
        }
        // The row whose key matches _randomshop_item_key never shows the info button, whatever the
        // branches above set.
        if(data._key == fcDataManager.Instance._other_data._randomshop_item_key)
        {
            fcUIManager.Instance.SetGameObjectActive(gameObject, _btn_info, false);
        }

        _tb.Reposition();
    }

    public void SetFreePurchase()
    {
        // This depends on the Lock child already being set by _SetLockUI. A locked slot keeps its
        // lock display and skips the timer and free-ticket display.
        if (fcGameObject.FindChild(gameObject, "Lock").activeSelf)
        {
            return;
        }

        SetTimer();
        if (_data._free_item_key <= 0)
        {
            return;
        }

        // With tickets owned, the time label shows the free text followed by the count, for
        // example 3 tickets give "x 3" after the free text. This replaces the price.
        int item_count = fcPlayerInfo.Instance.FindItemCountByKey(_data._free_item_key);
        if (item_count <= 0)
        {
            return;
        }

        fcUIManager.Instance.SetGameObjectActive(gameObject, "BuyInfo", false);
        _time_label.gameObject.SetActive(true);
        _time_label.text = fcGameText.Instance.GetText("GT_Free", true) + "x " + item_count;
    }

    public void UpdatePackagePensionUI()
    {
        // Non-pension rows are ignored, so this is safe to call for any row.
        if (_data._shop_sell_type != fcE_SHOP_SELL_TYPE.PackagePension)
        {
            return;
        }

        // While days remain, the contents show the remaining day count instead of the product
        // description.
        if (fcPlayerInfo.Instance.p_package_pension_remain_day.ContainsKey(_data._key) && fcPlayerInfo.Instance.p_package_pension_remain_day[_data._key] > 0)
        {
            fcGameText.Reset();
            fcGameText.Append(fcGameText.Instance.GetText("GT_Shop_CaratPension_Contents", true));
            fcGameText.Replace("{Value}", fcPlayerInfo.Instance.p_package_pension_remain_day[_data._key].ToString());
        }
        else
        {
            fcGameText.Reset();
            if (_data._bonus_carat > 0)
            {
                fcGameText.SetText("GT_Shop_Bonus_Carat");
                fcGameText.Replace("{Value}", _data._bonus_carat.ToString());
                fcGameText.Append("\n");
            }
            fcGameText.Append(_data._shop_contents);

            // {CaratPension} is filled from the first Carat entry in the row's random group,
            // multiplied by 30. Example: count 100 gives 3000, comma-formatted. Without a Carat
            // entry the placeholder stays.
            fcDataRandomGroup random = fcDataManager.Instance._other_data.GetRandomGroupData(_data._random_group_key);
            List<fcDataInfoRandomGroup> _list = new List<fcDataInfoRandomGroup>();
            random.GetDataInfoRandomGroupList(ref _list);
            foreach (var value in _list)
            {
                if (value._type != fcE_RANDOM_GROUP_TYPE.Carat)
                {
                    continue;
                }
                fcGameText.Replace("{CaratPension}", fcGameText.Instance.GetNumberComma(value._count * 30));
                break;
            }
        }

        fcUIManager.Instance.SetUILabel(gameObject, "Contents_Label", fcGameText.p_temp_text, false);
    }

    void _SetIcon(string icon)
    {
        // The Reward child is hidden, so table rows show only MainTex.
        fcUIManager.Instance.SetGameObjectActive(gameObject, "Reward", false);

        UITexture tex = null; fcGameObject.FindComponent(gameObject, "MainTex", ref tex);
        if (_data._icon != string.Empty)
        {
            fcUIManager.Instance.CreateTexture(tex, _data._icon, fcE_CREATE_TEXTRUE_OPETION.Transparant_With_Alpha_Texture);
        }
        else if (_data._icon_r != string.Empty)
        {
            fcUIManager.Instance.CreateTexture(tex, _data._icon_r, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
        }
        else
        {
            fcUIManager.Instance.CreateTexture(tex, icon, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
        }
        // MakePixelPerfect resizes the texture to the new image's native size.
        tex.MakePixelPerfect();
    }

    // Lock
    void _SetLockUI(bool open, string message = "", fcDataInfoShop data = null)
    {
        // Passing false just hides Lock. Passing true also hides Sale and shows the message.
        fcUIManager.Instance.SetGameObjectActive(gameObject, "Lock", open);

        if (open == false)
        {
            return;
        }

        fcUIManager.Instance.SetGameObjectActive(gameObject, "Sale", false);
        fcUIManager.Instance.SetUILabel(gameObject, "Message_Label", message, false);

        // The open button stays hidden unless a prerequisite row is given. Its sprite and price
        // then come from that row's buy type and buy value.
        GameObject go = fcGameObject.FindChild(gameObject, _btn_open);
        go.SetActive(false);
        if (data != null)
        {
            go.SetActive(true);

            UISprite sprite = null; fcGameObject.FindComponent(go, "Open_BuyTex", ref sprite);
            sprite.spriteName = fcUIManager.Instance.GetSpriteNameRewardType(data._shop_buy_type, data._point_type, true);

            fcUIManager.Instance.SetUILabelButton(gameObject, _btn_open, fcGameText.Instance.GetNumberComma(data._shop_buy_value));
        }
    }

    public void SetTimer()
    {
        // Random entries have no timers, and their sold-out state comes only from SetData and
        // SellRandomeItem.
        if (_randome_data != null)
        {
            return;
        }

        if (_data._is_continue > 0)
        {
            // For chained rows, sold out means this row's own key is already in the continue list.
            // Otherwise the overlay is cleared here.
            SetSoldOutUI(fcPlayerInfo.Instance.p_shop_continue_item_key_list.Contains(_data._key));
        }

        if (fcPlayerInfo.Instance.p_shop_package_purchase_list.ContainsKey(_data._key))
        {
            int timer = fcPlayerInfo.Instance.p_shop_package_purchase_list[_data._key];
            if (timer > 0)
            {
                // A positive timer means sold out for once-only rows in the carat part, or for any
                // timer above 315360000. Otherwise a remaining-time countdown replaces the price.
                if (_data._part == fcDataManager.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Carat) && _data._is_once)
                {
                    // Sold Out
                    SetSoldOutUI(true);
                }
                else if (timer > 315360000)
                {
                    // Sold Out
                    SetSoldOutUI(true);
                }
                else
                {
                    fcUIManager.Instance.SetGameObjectActive(gameObject, "BuyInfo", false);
                    _time_label.gameObject.SetActive(true);

                    string timerstring = fcGameText.Instance.GetOnePartTimeString(timer);
                    fcGameText.SetText("GT_Remain_Time");
                    fcGameText.Replace("{Time}", timerstring);
                    _time_label.text = fcGameText.p_temp_text;
                }
                // This return skips the lock check below, so a cooling-down row keeps its
                // countdown or sold-out display.
                return;
            }
            else
            {
                _SetBuyInfo();
            }
        }
        else if (_data._free_item_key > 0)
        {
            // 무료 타이머
            if (fcPlayerInfo.Instance.FindItemCountByKey(_data._free_item_key) > 0)
            {
                fcUIManager.Instance.SetGameObjectActive(gameObject, "BuyInfo", false);
                _time_label.gameObject.SetActive(true);
            }
            else
            {
                _SetBuyInfo();
            }
        }
        else
        {
            _SetBuyInfo();
        }

        // Check Lock
        if (_data._is_open > 0 && !fcPlayerInfo.Instance.p_shop_package_purchase_list.ContainsKey(_data._is_open))
        {
            _SetBuyInfo();
        }
    }

    string _SetRewardIcon(fcRewardData data)
    {
        return fcUIManager.Instance.SetRewardItemUI(data, fcGameObject.FindChild(gameObject, "Reward"));
    }

    /// <summary>
    /// Starts by showing the price and hiding the time label. Callers that want a timer or free
    /// display must change this afterwards.
    /// </summary>
    void _SetBuyInfo()
    {
        fcUIManager.Instance.SetGameObjectActive(gameObject, "BuyInfo", true);
        _time_label.gameObject.SetActive(false);

        string value = string.Empty;
        fcE_SHOP_BUY_TYPE type = fcE_SHOP_BUY_TYPE.None;
        fcE_ITEM_GAMEPOINT_TYPE pointtype = fcE_ITEM_GAMEPOINT_TYPE.Count;
        if (_randome_data != null)
        {
            // Random entries are always priced in carats with the truncated discount, so the Free
            // branch below applies only to table rows.
            int count = _event > 0 ? _randome_data.buy_value - (int)((_event / 100f) * _randome_data.buy_value) : _randome_data.buy_value;
            value = fcGameText.Instance.GetNumberComma(count);
            type = fcE_SHOP_BUY_TYPE.Carat;
        }
        else
        {
            type = _data._shop_buy_type;
            pointtype = _data._point_type;
            // Real-money rows show the store price string from fcPurchaseManager. Every other row
            // shows its comma-formatted buy value.
            value = (_data._shop_buy_type == fcE_SHOP_BUY_TYPE.Purchase) ? fcPurchaseManager.Instance.GetPrice(_data) : fcGameText.Instance.GetNumberComma(_data._shop_buy_value);
        }

        fcUIManager.Instance.SetSprite(gameObject, "BuyTex", fcUIManager.Instance.GetSpriteNameRewardType(type, pointtype, true));
        fcUIManager.Instance.SetUILabel(gameObject, "Buy_Label", value, false);

        // A Free row shows the free text and the Notify badge. A positive cooldown timer removes
        // the badge, and any entry in the purchase list hides the info button.
        if (type == fcE_SHOP_BUY_TYPE.Free)
        {
            _time_label.gameObject.SetActive(true);
            fcUIManager.Instance.SetGameObjectActive(gameObject, "BuyInfo", false);
            _time_label.text = fcGameText.Instance.GetText("GT_Free", true);
            fcUIManager.Instance.SetGameObjectActive(gameObject, "Notify", true);
            if (fcPlayerInfo.Instance.p_shop_package_purchase_list.ContainsKey(_data._key))
            {
                int timer = fcPlayerInfo.Instance.p_shop_package_purchase_list[_data._key];
                if (timer > 0)
                {
                    fcUIManager.Instance.SetGameObjectActive(gameObject, "Notify", false);
                }

                fcUIManager.Instance.SetGameObjectActive(gameObject, _btn_info, false);
            }
        }
    }

    public void SetSoldOutUI(bool b)
    {
        // The purchase button's enabled color is the inverse of the sold-out flag, so a sold-out
        // slot always looks disabled.
        fcUIManager.Instance.SetGameObjectActive(gameObject, "SoldOut", b);
        fcUIManager.Instance.SetUIButton_EndbleColor(fcGameObject.FindChild(gameObject, _btn_purchase), b ? false : true);
    }
}
