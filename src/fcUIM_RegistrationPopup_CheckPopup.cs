/*
 * Drives the popup for listing one item on the trade market, or for unlocking an item that can't
 * yet be traded. Awake wires the buttons, labels and the price input once, then Show or Updateinfo
 * feeds an item into SetData, which toggles between the price-entry view and the unlock view.
 * Event_Click runs the checks for registering in order (listing count, gold, price present, price
 * range) and sends the sell request only after the player confirms. OnChange and OnSubmit clamp
 * the typed price to the market's register range, and Event_Click reuses OnSubmit when it rejects
 * a price.
 */
using UnityEngine;


/// <summary>
/// Kept on one object and reused: SetData overwrites every field it shows, so no state from a
/// previous item survives.
/// </summary>
public class fcUIM_RegistrationPopup_CheckPopup : MonoBehaviour
{
    /// <summary>
    /// The button names are registered in Awake and compared in Event_Click, so each one must match
    /// its child's name in the prefab.
    /// </summary>
    const string _btn_close = "Btn_Close";
    const string _btn_registration = "Btn_Registration";
	const string _btn_release = "Btn_Release";

    GameObject _go_item_slot;
    fcUIM_ItemSlot _item_slot;

    GameObject _go_item_release;
    GameObject _go_btn_registration;
    GameObject _go_lable_input_desc;

    UILabel _label_name;
    UILabel _label_fee;
	UILabel _label_equip;
    UILabel _label_price_regist;
    UILabel _label_price_release;
    UISprite _sprite_release_coin;
    UIInput _input;

    /// <summary>
    /// The item currently shown; Updateinfo replays it, and the register and unlock requests read
    /// its uid and data.
    /// </summary>
    fcItemInfo _item;

    

    void Awake()
    {
        // 공용
        fcUIEventButton.EventClick(gameObject, _btn_close, fcE_SOUND_TYPE.Button);
        // The unlock button's Icon sprite is set once here, because the unlock cost is always paid
        // in this currency.
        var btn = fcUIEventButton.EventClick(gameObject, _btn_release, fcE_SOUND_TYPE.Button);
        fcGameObject.FindComponent(btn, "Icon", out _sprite_release_coin);
        _sprite_release_coin.spriteName = "RedCarat";
        _go_btn_registration = fcUIEventButton.EventClick(gameObject, _btn_registration, fcE_SOUND_TYPE.Button);

        fcGameObject.FindComponent(gameObject, "Label_Name", out _label_name);
        fcGameObject.FindComponent(gameObject, "Label_Tex", out _label_fee);
		fcGameObject.FindComponent(gameObject, "Label_Equip", out _label_equip);
        fcGameObject.FindComponent(gameObject, "Price_Registration", out _label_price_regist);
        fcGameObject.FindComponent(gameObject, "Price_Release", out _label_price_release);
        
        fcGameObject.FindComponent(gameObject, "Input", out _input);

        // Submit clamps to the full min–max range, while change clamps only the upper bound as the
        // player types.
        EventDelegate.Add(_input.onSubmit, OnSubmit);
        EventDelegate.Add(_input.onChange, OnChange);


        _go_item_release = fcGameObject.FindChild(gameObject, "ItemRelease");
        _go_lable_input_desc = fcGameObject.FindChild(gameObject, "DescLabel");

        _go_item_slot = fcGameObject.FindChild(gameObject, "Icon");
        // The item icon is created as a child of the Icon object, so it only needs to be created
        // once for the life of the popup.
        _item_slot = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_ItemSlot>(_go_item_slot.transform, "UIM_ItemSlot", true);

        ResetUILabel();
    }


    /// <summary>
    /// DescLabel gets the already-built cost-range text, while the other labels are passed
    /// game-text keys; for example, with a min of 100 and a max of 5000, the second line reads "(
    /// 100 ~ 5000 )".
    /// </summary>
    public void ResetUILabel()
    {
        // _trademarket_register_min, _trademarket_register_max
        var format = string.Format("{0}\n( {1} ~ {2} )", fcSingleton<fcGameText>.Instance.GetText("GT_Cost_Enter")
                                                                    , fcSingleton<fcDataManager>.Instance._other_data._trademarket_register_min
                                                                    , fcSingleton<fcDataManager>.Instance._other_data._trademarket_register_max);

        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "DescLabel", format);
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Registration", "GT_Registration");
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Release", "GT_TradeMarket_Sell_Lock_Free");
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Release_Desc", "GT_TradeMarket_Need_Sell_Lock_Free");

		// Guarded because the Label_Equip child is looked up in Awake and may be absent.
		if (_label_equip != null)
		{
			_label_equip.text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_MAKER_EQUIP");
		}
    }


    /// <summary>
    /// Hiding leaves _item in place; showing always calls SetData, even when the popup is already
    /// open, so a second item replaces the first.
    /// </summary>
    public void Show(bool is_show, fcItemInfo item_info = null)
    {
        if (is_show)
        {
            if(gameObject.activeSelf == false)
                gameObject.SetActive(true);

            SetData(item_info);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Does nothing until Show has given the popup an item at least once.
    /// </summary>
    public void Updateinfo()
    {
        if (_item != null)
            SetData(_item);
    }

    /// <summary>
    /// _item is set first, because Updateinfo and the click handlers read it later.
    /// </summary>
    void SetData(fcItemInfo item_info)
    {
        _item = item_info;


        _item_slot.SetItem(_item, false);
        _label_name.text = _item.p_item_name;

        //장비가 착용중이 아니면 숨겨줘
        if(_item.p_hero_uid != fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_Uid)
        {
            _label_equip.gameObject.SetActive(false);
        }
        else
        {
            _label_equip.gameObject.SetActive(_item.p_list_type == fcItemManager.eListType.equip);
        }


        // An untradable item shows the unlock panel and hides the price input, and the register
        // button is drawn disabled.
        if(item_info.p_is_tradable == false)
        {
            _go_item_release.SetActive(true);
            _go_lable_input_desc.SetActive(false);

            _input.gameObject.SetActive(false);

            fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_btn_registration, false);
        }
        else
        {
            _go_item_release.SetActive(false);
            _go_lable_input_desc.SetActive(true);

            _input.gameObject.SetActive(true);

            fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_btn_registration, true);
        }



        _label_price_regist.text = fcSingleton<fcGameText>.Instance.GetNumberComma(fcSingleton<fcDataManager>.Instance._other_data._trademarket_register_charge_gold);
        // 카렛 : TradableType에 따라
        _label_price_release.text = fcSingleton<fcGameText>.Instance.GetNumberComma(fcSingleton<fcDataManager>.Instance._other_data.TradeMarketTradableItemCost(item_info.p_data.p_item_type, item_info.p_data.p_item_grade));


        // Cleared so that a price typed for the previous item isn't carried over.
        _input.value = string.Empty;

        _label_fee.text = fcSingleton<fcGameText>.Instance.GetText("GT_Current_Fee").Replace("{value}", fcSingleton<fcDataManager>.Instance._other_data._trademarket_sell_charge_percent.ToString());
    }

    /// <summary>
    /// Runs with the clicked button's name, matched against the constants registered in Awake.
    /// </summary>
    void Event_Click(string name)
    {
        // 닫기
        if (name == _btn_close)
        {
            Show(false);
        }
        // 등록
        else if(name == _btn_registration)
        {
            // 갯수 체크
            if (fcSingleton<fcUIManager>.Instance.p_trademarket_ui.p_part_sell.p_sv.p_item_list.Count >= fcSingleton<fcDataManager>.Instance.GetVipContentsValue(fcSingleton<fcPlayerInfo>.Instance.p_base_info._vip, fcE_VIP_CONTENTS_TYPE.TradeItemRegister))
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Trade_Error_Registration_Count", fcE_MESSAGE_BOX_TYPE.OK);
                return;
            }

            
            // 골드 체크
            if(fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold < fcSingleton<fcDataManager>.Instance._other_data._trademarket_register_charge_gold)
            {
                // When gold is short, the player can accept and be sent to the gold shop.
                // SetReservationScene records the current UI type and part before ChangeScene
                // replaces them.
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Not_Enough_Carat_Go_Gold",
                    fcE_MESSAGE_BOX_TYPE.OK_CANCEL,
                    (confirm) =>
                    {
                        if (confirm != fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
                            return;

                        fcSingleton<fcUIManager>.Instance.SetReservationScene(fcSingleton<fcUIManager>.Instance.m_iCurUIType, fcSingleton<fcUIManager>.Instance.m_iCurPart);


                        // 상점으로 날리다!
                        fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Shop, 0);
                        fcSingleton<fcUIManager>.Instance.p_shop_ui.ChangeScene(fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Gold));                        
                    });

                return;
            }



            // 가격 체크
            if (string.IsNullOrEmpty(_input.value))
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Trade_Registration_Cost_Error", fcE_MESSAGE_BOX_TYPE.OK);

                // 가격 리셋
                OnSubmit();
                _input.value = fcSingleton<fcDataManager>.Instance._other_data._trademarket_register_min.ToString();


                return;
            }

            // long.Parse expects the field to hold digits only.
            var input_value = long.Parse(_input.value);


            // Needed even though OnChange caps the value as the player types, because OnChange
            // never raises a value that is below the minimum.
            if (input_value < fcSingleton<fcDataManager>.Instance._other_data._trademarket_register_min ||
                input_value > fcSingleton<fcDataManager>.Instance._other_data._trademarket_register_max)
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Trade_Registration_Cost_Error", fcE_MESSAGE_BOX_TYPE.OK);

                // 가격 리셋
                OnSubmit();
                input_value = long.Parse(_input.value);

                return;
            }


            // 가격 체크 문구 추가
            // _trademarket_register_min, _trademarket_register_max, _trademarket_sell_charge_percent
            var message_text = fcSingleton<fcGameText>.Instance.GetText("GT_Trade_Registration_Check");
            message_text = message_text.Replace("{0}", fcSingleton<fcGameText>.Instance.GetNumberComma((int)input_value));
            // The fee is price × percent × 0.01 + 0.05, cut down to an int. For example, a price
            // of 1000 at 5 percent gives 50.05, shown as 50; the added 0.05 stops a float result
            // such as 49.9999 from dropping to 49.
            message_text = message_text.Replace("{1}", fcSingleton<fcGameText>.Instance.GetNumberComma((int)((float)input_value * (float)fcSingleton<fcDataManager>.Instance._other_data._trademarket_sell_charge_percent * 0.01f + 0.05f)));

            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(message_text, fcE_MESSAGE_BOX_TYPE.OK_CANCEL
                                                                        , (type) =>
                                                                        {
                                                                            // The request is sent, and the popup hidden, only
                                                                            // when the player picks OK.
                                                                            if (type != fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
                                                                            {
                                                                                return;
                                                                            }

                                                                            // 등록 패킷 보내자
                                                                            fcSingleton<fcNetManager>.Instance.m_packetHandler_Trade.Packet_SellTradeItemReq(_item.p_uid, (int)input_value);
                                                                            
                                                                            Show(false);
                                                                        });
        }
        // 이 아이템은 판매가 가능합니다.
        else if (name == _btn_release)
        {
            // 해제 비용 체크
            if (fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_purchase_carat < fcSingleton<fcDataManager>.Instance._other_data.TradeMarketTradableItemCost(_item.p_data.p_item_type, _item.p_data.p_item_grade))
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Not_Enough_Carat_Go_Shop",
                fcE_MESSAGE_BOX_TYPE.OK_CANCEL, (confirm) =>
                {
                    if (confirm != fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
                        return;

                    fcSingleton<fcUIManager>.Instance.SetReservationScene(fcSingleton<fcUIManager>.Instance.m_iCurUIType, fcSingleton<fcUIManager>.Instance.m_iCurPart);


                    // 상점으로 날리다!
                    fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Shop, 0);
                    fcSingleton<fcUIManager>.Instance.p_shop_ui.ChangeScene(fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Carat));
                });
                return;
            }


            // 잠금 해제
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.Packet_ItemUpdateStateReq(_item.p_uid, false, true);
        }
    }

    /// <summary>
    /// Clamps a submitted price into the register range. For example, with a range of 100–5000, 50
    /// becomes 100 and 9000 becomes 5000.
    /// </summary>
    void OnSubmit()
    {
        if (string.IsNullOrEmpty(_input.value))
            return;

        var value = long.Parse(_input.value);

        if (value < fcSingleton<fcDataManager>.Instance._other_data._trademarket_register_min )       value = fcSingleton<fcDataManager>.Instance._other_data._trademarket_register_min;
        else if(value > fcSingleton<fcDataManager>.Instance._other_data._trademarket_register_max)     value = fcSingleton<fcDataManager>.Instance._other_data._trademarket_register_max;

        _input.value = value.ToString();
    }

    /// <summary>
    /// Only the maximum is enforced while typing. Raising to the minimum here would replace the
    /// first digit: with a min of 100, typing "5" on the way to "500" would jump to 100.
    /// </summary>
    void OnChange()
    {
        if (string.IsNullOrEmpty(_input.value))
            return;

        var value = long.Parse(_input.value);

        if (value > fcSingleton<fcDataManager>.Instance._other_data._trademarket_register_max)     value = fcSingleton<fcDataManager>.Instance._other_data._trademarket_register_max;

        // The field is written back only when clamping changed the value.
        if(value != long.Parse(_input.value))
            _input.value = value.ToString();
    }
}
