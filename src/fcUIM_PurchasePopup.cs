/*
 * Shows the details of one trade-market listing and lets the player buy it. SetData fills the item
 * slot, name, ability value, option text, price, remaining time and an own-item marker from a
 * TradeItemInfo and its detail record, and keeps the info for the purchase button. On purchase,
 * Event_Click rejects the player's own listing and offers a jump to the carat shop when the price
 * exceeds the player's purchase carat. Otherwise it sends the buy request and closes. Show uses
 * the same tween pattern as the other popups: play forward on activation, deactivate after the
 * reverse tween.
 */
using UnityEngine;
using System.Text;

public class fcUIM_PurchasePopup : MonoBehaviour
{
    const string _btn_purchase = "Btn_Purchase";
    const string _btn_close = "BTN_Close";

    GameObject _go_item_slot;
    fcUIM_ItemSlot _item_slot;
    UILabel _label_name;
    UILabel _label_option;
    UILabel _label_price;
    UILabel _label_time;
    UILabel _label_value;
    UILabel _label_my;
    UISprite _sprite_ability_type;
    UITable _tabel_value;
    BoxCollider _collier_option;

    fcUIScrollView _sv;

    fcUITween _ts;

    /// <summary>
    /// Reused by every SetData call and reset there before the option text is built.
    /// </summary>
    StringBuilder _sb_string = new StringBuilder();

    /// <summary>
    /// Set by SetData and read by Event_Click, so SetData must run before the purchase button is
    /// used.
    /// </summary>
    TradeItemInfo _info;

    void Awake()
    {
        fcGameObject.FindComponent(this.gameObject, "Popup_Tween", ref _ts, true);

        fcUIEventButton.EventClick(this.gameObject, _btn_purchase, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_close, fcE_SOUND_TYPE.Button);

        _go_item_slot = fcGameObject.FindChild(this.gameObject, "Item");
        // The item slot is created as a child of the "Item" object rather than found in the
        // hierarchy.
        _item_slot = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_ItemSlot>(_go_item_slot.transform, "UIM_ItemSlot");

        fcGameObject.FindComponent(this.gameObject, "ItemNameLabel", ref _label_name);
        fcGameObject.FindComponent(this.gameObject, "Option_Label", ref _label_option);
        fcGameObject.FindComponent(this.gameObject, "Price", ref _label_price);
        fcGameObject.FindComponent(this.gameObject, "Label_Limit_Time", ref _label_time);
        fcGameObject.FindComponent(this.gameObject, "Label_Value", ref _label_value);
        fcGameObject.FindComponent(this.gameObject, "MyLabel", ref _label_my);
        // The same "Option_Label" object supplies both the label and its collider, so the collider
        // can later be resized to fit the text.
        fcGameObject.FindComponent(this.gameObject, "Option_Label", ref _collier_option);
        fcGameObject.FindComponent(this.gameObject, "Sprite_AbilityType", ref _sprite_ability_type);

        fcGameObject.FindComponent(this.gameObject, "ScrollView", ref _sv, true);
        fcGameObject.FindComponent(this.gameObject, "ItemValue", ref _tabel_value);

        ResetUILabel();
    }

    public void ResetUILabel()
    {
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Title_Label", "GT_Buying_Popup_Title");
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Label_Purchase", "GT_Buying");
    }

    public void Show(bool is_show)
    {
        if(is_show)
        {
            if(this.gameObject.activeSelf == false)
            {
                this.gameObject.SetActive(true);
                _ts.Forward();
            }
        }
        else
        {
            _ts.Reverse(() => {
                this.gameObject.SetActive(false);
            });
        }
    }

    public void SetData(TradeItemInfo info ,TradeItemInfoDetail info_detail)
    {
        // These fields are cleared and the ability sprite hidden first, so values from a
        // previously shown listing don't carry over to one that lacks them.
        _label_my.text = string.Empty;
        _label_value.text = string.Empty;

        _sprite_ability_type.gameObject.SetActive(false);

        _info = info;

        fcItemInfo item = new fcItemInfo(info._item_key);

        // Reinforce level comes from the listing and transcendence level from the detail record.
        item.SetReinforce(info._reinforce_level);
        item.SetTranscendence(info_detail._transcend_level);


        // ItemSlot

        if (item != null)
        { 
            _item_slot.SetItem(item,false);

            _label_name.text = item.p_item_name;

            // The ability value and type icon appear only when the base ability value is positive.
            // The table is repositioned because the value label changed.
            if(item.p_data._ability_value >0)
            {
                _label_value.text = item.p_ability_reinforce.ToString();
                _sprite_ability_type.spriteName = item.p_data._ability_type.ToString();
                _sprite_ability_type.gameObject.SetActive(true);
                _tabel_value.repositionNow = true;
            }

            // Options from the detail record are applied to the item before any text is built from
            // it.
            item.SetOption(info_detail._options);

            // The text starts with the unique-option heading and text in NGUI colour tags when the
            // item has option data and isn't a buff item. It then gets one sub-description, chosen
            // in order: equip, then artifact, then avatar.
            string_Expension.Reset(_sb_string);
            if (item.p_data._item_option_data != null && item.p_data.p_is_use_buff_item == false)
            {
                _sb_string.AppendFormat("[ffffff]{0}\n[ed841a]{1}\n\n", 
                    fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_Option_Unique"),
                    item.p_data._item_option_data.ToGameText_Option(true,0));
            }

            if (item.IsEquipItem())
            {
                _sb_string.Append(item.p_data.GetString_EquipSubDesc(item));
            }
            else if (item.IsArtifactItem())
            {
                _sb_string.Append(item.p_data.GetString_ArtifactSubDesc(item.p_reinforce_level));
            }
            else if (item.IsAvatarItem())
            {
                _sb_string.Append(item.p_data.GetString_AvataSubDesc(item));
            }

            _label_option.text = _sb_string.ToString();

            // Lets the collider follow the new text size, and the scroll view is then re-laid out
            // from the top-left.
            _label_option.autoResizeBoxCollider = true;
            NGUITools.UpdateWidgetCollider(_collier_option, true);

            _sv.AfterDo(UIWidget.Pivot.TopLeft);
        }


        // Price

        _label_price.text = fcSingleton<fcGameText>.Instance.GetNumberComma( info._price);


        // Time

        if (info_detail._end_time_minutes > 0)
        {
            // Minutes are converted to ticks to split them into parts. For example, 1505 minutes
            // gives 1 day, 1 hour and 5 minutes, and the day, hour and minute fragments are
            // concatenated in that order.
            System.TimeSpan span = new System.TimeSpan(info_detail._end_time_minutes * System.TimeSpan.TicksPerMinute);

            string terms = string.Empty;

            if (span.Days > 0)
                terms += fcSingleton<fcGameText>.Instance.GetText("GT_Days").Replace("{Value}", span.Days.ToString());

            if (span.Hours > 0)
                terms += fcSingleton<fcGameText>.Instance.GetText("GT_Hours").Replace("{Value}", span.Hours.ToString());

            if(span.Minutes>0)
                terms += fcSingleton<fcGameText>.Instance.GetText("GT_Minutes").Replace("{Value}", span.Minutes.ToString());

            // If no fragment was produced, the time label keeps its previous text.
            if (terms != string.Empty) 
                _label_time.text = fcSingleton<fcGameText>.Instance.GetText("GT_TradeMarket_Sell_Time_limit").Replace("{value}", terms);
        }
        else _label_time.text = "[ff0000]판매종료 텍스트";

        //MyLabel

        if(info._seller_player_no == fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no)
            _label_my.text = fcSingleton<fcGameText>.Instance.GetText("GT_My_Item");
    }

    void Event_Click(string name)
    {
        if(name == _btn_close)
        {
            Show(false);
        }
        else if(name == _btn_purchase)
        {
            // The own-listing check runs before the balance check, so a player can't be sent to
            // the shop to buy their own item.
            if (_info._seller_player_no == fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no)
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Trade_Error_Registration_Own", fcE_MESSAGE_BOX_TYPE.OK);
                return;
            }

            // When the price is too high, choosing OK stores the current UI type and part with
            // SetReservationScene, switches to the shop scene and its carat part, and closes this
            // popup.
            if (_info._price > fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_purchase_carat)
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Not_Enough_RedCarat", fcE_MESSAGE_BOX_TYPE.OK_CANCEL, ((fcE_MESSAGE_BOX_CONFIRM_TYPE type) =>
                    {
                        if (type == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
                        {
                            fcSingleton<fcUIManager>.Instance.SetReservationScene((fcE_UI_TYPE)fcSingleton<fcUIManager>.Instance.m_iCurUIType
                                , fcSingleton<fcUIManager>.Instance.m_iCurPart);

                            fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Shop, 0);
                            fcSingleton<fcUIManager>.Instance.p_shop_ui.ChangeScene(fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Carat));

                            Show(false);
                        }
                    }));
                return;
            }

            // 서버 요청
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Trade.Packet_BuyTradeItemReq(_info._trade_no, _info._item_no);
            // The popup closes as soon as the request is sent, without waiting for a reply.
            Show(false);
        }

    }
}
