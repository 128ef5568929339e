/*
 * Shows a queue of event popups one at a time on the main screen, each with an image and,
 * depending on its type, a purchase button, a jump-to-shop button or a web link. SetData, called
 * directly or through DownSetData after the event text download, fills the queue from the event
 * manager's index list and shows the first entry. Close plays the tween backwards, saves the
 * per-popup toggle, resets state through _Init and then shows the next queued entry. _CloseWindow
 * empties the queue before closing, so no later popups follow. _data, _url and _show_index
 * describe only the popup currently on screen and are cleared between entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class fcUIG_EventPopup : fcUIGlobal
{
    const string _bg = "BackBG";
    const string _exit = "Btn_Exit";
    const string _btn_purchase = "Btn_Purchase";
    const string _btn_send_shop = "Btn_SendShop";
    const string _btn_rink = "Btn_Image";

    /// <summary>
    /// Tween on the "Base" child. Its active state is what p_active reports, and Forward and
    /// Reverse drive the open and close animation.
    /// </summary>
    protected fcUITween _ts = null;
    UITexture _tex = null;
    UIToggle _toggle = null;

    GameObject _go_btn_purchase;
    GameObject _go_btn_send_shop;

    fcDataInfoShop _data = null;

    string _url = string.Empty;

    /// <summary>
    /// Key of the popup on screen. Close saves the toggle state under this key, so Show must set it
    /// before the popup can be closed.
    /// </summary>
    string _show_index = string.Empty;

    /// <summary>
    /// Pending popups as key and info pairs, filled by SetData and drained one entry per completed
    /// Close.
    /// </summary>
    Queue<KeyValuePair<string, fcEventText.fcEventPopupInfo>> _queue = new Queue<KeyValuePair<string, fcEventText.fcEventPopupInfo>>();

    public bool p_active
    {
        get { return _ts.gameObject.activeSelf; }
    }

    void Awake()
    {
        // Each registered child name comes back as strName in Event_Click. The purchase and
        // shop-send buttons are kept so Show can switch them on by popup type.
        fcUIEventButton.EventClick(gameObject, _bg, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _exit, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _btn_rink, fcE_SOUND_TYPE.Button);
        _go_btn_purchase = fcUIEventButton.EventClick(gameObject, _btn_purchase, fcE_SOUND_TYPE.Button);
        _go_btn_send_shop = fcUIEventButton.EventClick(gameObject, _btn_send_shop, fcE_SOUND_TYPE.Button);

        fcGameObject.FindComponent<UIToggle>(gameObject, "Toggle", ref _toggle, false);
        fcGameObject.FindComponent<UITexture>(gameObject, "Image", ref _tex, false);
        // Unlike the other lookups, Base is found with the last argument true. It is hidden at
        // once so the popup starts closed.
        fcGameObject.FindComponent<fcUITween>(gameObject, "Base", ref _ts, true);
        _ts.gameObject.SetActive(false);
    }

    /// <summary>
    /// Any UI change other than to the main screen closes the popup and discards the queued ones.
    /// </summary>
    public override void ChangeScene(fcE_UI_TYPE type, int part)
    {
        switch (type)
        {
            case fcE_UI_TYPE.M_Main: return;
        }

        _CloseWindow();
    }

    /// <summary>
    /// Consumes the back input only while the popup is visible.
    /// </summary>
    public override bool OnBack()
    {
        if (p_active)
        {
            Close();
            return true;
        }

        return false;
    }

    void Event_Click(string strName)
    {
        if (_bg == strName || _exit == strName)
        {
            Close();
        }
        else if (_btn_purchase == strName)
        {
            // A package already in the player's purchase list with a count above zero counts as
            // sold out, and no purchase dialog opens.
            if (_data != null && fcSingleton<fcPlayerInfo>.Instance.p_shop_package_purchase_list.ContainsKey(_data._key) && fcSingleton<fcPlayerInfo>.Instance.p_shop_package_purchase_list[_data._key] > 0)
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Shop_SoldOut", fcE_MESSAGE_BOX_TYPE.OK, null);
                return;
            }

            if (_data != null)
            {
                // Purchase-type items take their price from the purchase manager and send a cash
                // item request. Every other buy type uses the item's own buy value and sends a
                // shop item request with quantity 1.
                if (_data._shop_buy_type == fcE_SHOP_BUY_TYPE.Purchase)
                {
                    fcSingleton<fcUIManager>.Instance.p_purchase.SetData(fcSingleton<fcGameText>.Instance.GetText("GT_Shop_Purchase"), fcSingleton<fcPurchaseManager>.Instance.GetPrice(_data), _data._shop_buy_type,
                        () => fcSingleton<fcNetManager>.Instance.m_packetHandler_Shop.Packet_PurchaseCashItemReq(_data._key, 0ul));
                }
                else
                {
                    fcSingleton<fcUIManager>.Instance.p_purchase.SetData(fcSingleton<fcGameText>.Instance.GetText("GT_Shop_Purchase"), _data._shop_buy_value, _data._shop_buy_type,
                        () => fcSingleton<fcNetManager>.Instance.m_packetHandler_Shop.Packet_PurchaseShopItemReq(_data, 1, 0));
                }
            }
        }
        else if (_btn_send_shop == strName)
        {
            // The queue is cleared first so later popups do not cover the shop. A shop part is
            // chosen only when Show loaded shop data.
            _CloseWindow();
            fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Shop, 0);
            if (_data != null)
            {
                fcSingleton<fcUIManager>.Instance.p_shop_ui.ChangeScene(_data._part);
            }
        }
        else if (_btn_rink == strName)
        {
            // A link popup with no URL ignores the click and stays open.
            if (_url.Length <= 0)
            {
                return;
            }

            _CloseWindow();

            // The web view is created once, with all-zero arguments, and reused on later clicks.
            if (!fcSingleton<fcWebViewManager>.Instance.IsCreate())
            {
                fcSingleton<fcWebViewManager>.Instance.CreateWebView(0f, 0f, 0f, 0f);
            }

            fcSingleton<fcWebViewManager>.Instance.LoadURL(_url, false);
            fcSingleton<fcWebViewManager>.Instance.ShowView(true, false);
        }
    }

    public void DownSetData()
    {
        // Nothing is downloaded when there are no popup indexes. The loading indicator stays up
        // until the download callback runs SetData(false), so every popup that has info is queued,
        // whatever the saved settings say.
        if (fcSingleton<fcEventManager>.Instance.p_eventpopup_indexs == null || fcSingleton<fcEventManager>.Instance.p_eventpopup_indexs.Count <= 0)
        {
            return;
        }

        fcSingleton<fcUIManager>.Instance.p_loading.Show(true, false, 10f);
        fcSingleton<fcEventText>.Instance.DownLoadEventText(() =>
        {
            SetData(false);
            fcSingleton<fcUIManager>.Instance.p_loading.Show(false, false, 10f);
        });
    }

    public void SetData(bool first = false)
    {
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_purchase, "GT_NowPurchase");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_send_shop, "GT_SendShop");
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Togle_Label", "GT_Close_One_Day");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _exit, "GT_Close");

        // Clearing the queue and resetting state first makes each call start fresh.
        _queue.Clear();

        _Init();

        foreach (string key in fcSingleton<fcEventManager>.Instance.p_eventpopup_indexs)
        {
            var data = fcSingleton<fcEventText>.Instance.GetEventPopupInfo(key);
            // Keys with no popup info are skipped.
            if (data == null)
            {
                continue;
            }

            // With first true, a key is skipped when LoadEventPopupData returns true for it. With
            // first false, every key that has info is queued.
            if (first)
            {
                if (!first || fcSingleton<fcUserConfig>.Instance.LoadEventPopupData(key))
                {
                    continue;
                }

                _queue.Enqueue(new KeyValuePair<string, fcEventText.fcEventPopupInfo>(key, data));
            }
            else
            {
                _queue.Enqueue(new KeyValuePair<string, fcEventText.fcEventPopupInfo>(key, data));
            }
        }

        if (_queue.Count > 0)
        {
            Show(_queue.Dequeue());
        }
    }

    public void Show(KeyValuePair<string, fcEventText.fcEventPopupInfo> data)
    {
        // Outside the main game scene or the main UI, the entry that was already dequeued is
        // dropped and nothing is shown.
        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.MainScene ||
            fcSingleton<fcUIManager>.Instance.m_iCurUIType != (int)fcE_UI_TYPE.M_Main)
        {
            return;
        }

        _ts.gameObject.SetActive(true);

        switch (data.Value._popup_type)
        {
            case fcEventText.fcE_EVENTPOPUP_TYPE.Purchase:
                _go_btn_purchase.SetActive(true);
                // An _int_param above zero is used as a shop data key. Zero or less leaves _data
                // null, which turns the sold-out check, the purchase and the shop-part selection
                // into no-ops.
                if (data.Value._int_param > 0)
                {
                    _data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoShop>(data.Value._int_param, fcE_DATAINFO_TYPE.Shop);
                }

                break;
            case fcEventText.fcE_EVENTPOPUP_TYPE.SendShop:
                _go_btn_send_shop.SetActive(true);
                if (data.Value._int_param > 0)
                {
                    _data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoShop>(data.Value._int_param, fcE_DATAINFO_TYPE.Shop);
                }

                break;
            case fcEventText.fcE_EVENTPOPUP_TYPE.Rink:
                _url = data.Value._string_param;
                break;
            default: break;
        }

        // The image is looked up by popup key. When none is found, the texture stays null from
        // _Init.
        Texture2D sz = fcSingleton<fcEventText>.Instance.GetEventPopupTex(data.Key);
        if (sz != null)
        {
            _tex.mainTexture = sz;
        }

        if (_ts != null)
        {
            _show_index = data.Key;

            _ts.Forward();
        }
    }

    void _CloseWindow()
    {
        _queue.Clear();

        Close();
    }

    public void Close()
    {
        // All follow-up work runs in the Reverse callback, after the close animation. The toggle
        // is saved under the current key before _Init clears it. When the queue is empty,
        // SaveEventPopupDay runs only if LoadEventPopupDay returns true.
        _ts.Reverse(() =>
        {
            fcSingleton<fcUserConfig>.Instance.SaveEventPopupData(_show_index, _toggle.value);

            _Init();

            _ts.gameObject.SetActive(false);

            if (_queue.Count > 0)
            {
                Show(_queue.Dequeue());
            }
            else
            {
                if (fcSingleton<fcUserConfig>.Instance.LoadEventPopupDay())
                    fcSingleton<fcUserConfig>.Instance.SaveEventPopupDay();
            }
        });
    }

    /// <summary>
    /// Resets per-popup state so each entry starts with both buttons hidden, no texture, no shop
    /// data, no URL and the toggle off.
    /// </summary>
    void _Init()
    {
        _show_index = string.Empty;

        _go_btn_purchase.SetActive(false);
        _go_btn_send_shop.SetActive(false);

        _tex.mainTexture = null;
        _data = null;
        _url = string.Empty;
        _toggle.value = false;
    }
}
