/*
 * Runs a purchase confirmation popup. A SetData or SetGiftData overload records the currency or
 * game point type and the cost, then places the buttons. _SetInfo fills in the labels, icon and
 * callbacks, then plays the open tween. When OK is clicked, the player's ability to pay is checked
 * first: if they can't pay, the cancel callback runs, a message box explains why and the popup
 * closes; otherwise the OK callback runs and the popup closes. Closing reverses the tween, and
 * only when that finishes are the callbacks cleared and the window hidden.
 */
using System;
using UnityEngine;

public class fcUIG_Purchase : fcUIGlobal
{
    //============================
	// 상수 정의
	//============================ 
	const string _btn_cancel		=  "Btn_Cancel";		// 취소버튼
	const string _btn_ok			=  "Btn_Ok";			// OK버튼
    const string _btn_gift          =  "Btn_Gift";          // 선물하기 버튼
	//============================ 
	// 멤버변수 선언 
	//============================ 
	Callback				_ok_call;
	Callback				_cancel_call;
    /// <summary>
    /// Only SetGiftData sets this; _SetInfo never touches it.
    /// </summary>
    Callback                _gift_call;
	
	UISprite				_icon;
    protected fcUITween     _ts;
    UITable                 _tb;

    GameObject              _window;

    fcE_SHOP_BUY_TYPE       _buy_type;
    /// <summary>
    /// Set by the int overloads of SetData. _SetInfo sets it to 0 when the cost text is a free
    /// label.
    /// </summary>
    int                     _cost;
    /// <summary>
    /// Count means no game point type. Every SetData overload resets to it before choosing a type,
    /// and Event_Click and _SetInfo test against it.
    /// </summary>
    fcE_ITEM_GAMEPOINT_TYPE _point_type = fcE_ITEM_GAMEPOINT_TYPE.Count;

    /// <summary>
    /// Registers the three buttons for clicks by name, caches the tween on BG, the icon and the
    /// table, and hides the window until a SetData call shows it.
    /// </summary>
    void Awake()
    {
        fcUIEventButton.EventClick(gameObject, _btn_ok, fcE_SOUND_TYPE.Button );
        fcUIEventButton.EventClick(gameObject, _btn_cancel, fcE_SOUND_TYPE.Button );
        fcUIEventButton.EventClick(gameObject, _btn_gift, fcE_SOUND_TYPE.Button);

        _ts = fcGameObject.FindComponent(gameObject, "BG",        ref _ts, true );
        fcGameObject.FindComponent(gameObject, "Icon",      ref _icon );
        fcGameObject.FindComponent(gameObject, "Table",     ref _tb );

        _window = fcGameObject.FindChild( gameObject, "PurchaseWindow" );
        _window.SetActive( false );
    }
    /// <summary>
    /// Resets the cost, buy type and OK/cancel callbacks, but leaves _gift_call and _point_type as
    /// they are.
    /// </summary>
    void _Init()
    {
        _cost       = 0;
        _buy_type   = fcE_SHOP_BUY_TYPE.None;
        _ok_call    = null;     
        _cancel_call = null;
    }
    /// <summary>
    /// Returns true only while the purchase window exists and is active.
    /// </summary>
    public override bool OnBack()
    {
        if( _window != null && _window.activeSelf == true ) {
            return true;
        }

        return false;
    }
    /// <summary>
    /// strName is the clicked button's object name, compared with the constants above.
    /// </summary>
    void Event_Click( string strName )
    {
        if (strName == _btn_ok) {
            // 코스트 체크
            if (fcSingleton<fcPlayerInfo>.Instance.GetPurchaseIsPossible(_buy_type, _cost, _point_type) == false) {
                if( _buy_type == fcE_SHOP_BUY_TYPE.Gold ) {
                    _FailPurchase("GT_Not_Enough_Carat_Go_Gold", fcE_MESSAGE_BOX_TYPE.OK_CANCEL, _GoGoldMessage, true );
                }else if( _buy_type == fcE_SHOP_BUY_TYPE.Carat ) {
                    _FailPurchase("GT_Shop_Message", fcE_MESSAGE_BOX_TYPE.OK_CANCEL, _GoCaratMessage, true);
                }else if( _buy_type == fcE_SHOP_BUY_TYPE.Carat_Purchase ) {
                    _FailPurchase("GT_Shop_Message", fcE_MESSAGE_BOX_TYPE.OK_CANCEL, _GoCaratMessage, true);
                }else if( _buy_type == fcE_SHOP_BUY_TYPE.PublicGuildPoint) {
                    _FailPurchase("GT_Guild_Faild_UseGuildPoint", fcE_MESSAGE_BOX_TYPE.OK, null, true);
                } else if ( _point_type != fcE_ITEM_GAMEPOINT_TYPE.Count) {
                    // If the game point data isn't found, nothing is shown, yet the return below
                    // still applies, so the popup stays open and no callback runs.
                    fcDataInfoItem info = fcSingleton<fcDataManager>.Instance._other_data.GetGamePointType(_point_type);
                    if( info != null) {
                        // The item name is put into the localized text here, so the result is
                        // passed with fromGametext false and shown as literal text rather than
                        // looked up again as a key.
                        string text = fcSingleton<fcGameText>.Instance.GetText("GT_Shop_Purchase_Error_2", true);
                        text = text.Replace( "{Value}", info.p_name );
                        _FailPurchase( text, fcE_MESSAGE_BOX_TYPE.OK, null, false);
                    }
                }   
                // Returning here keeps the OK callback from running when the purchase can't be
                // paid for.
                return;
            }

            if (_ok_call != null) {
                _ok_call();
            }

            // Closing after the callback means the callback runs while the popup is still on
            // screen.
            _Close();

        } else if (strName == _btn_cancel) {

            if (_cancel_call != null) {
                _cancel_call();
            }

            _Close();
        } else if (strName == _btn_gift) {
            if( _gift_call != null ) {
                _gift_call();
            }
            _Close();
        } 
    }

    /// <summary>
    /// Runs the cancel callback first so the caller sees the failure as a cancel, then shows the
    /// message and closes. When fromGametext is true, message is a text key; otherwise it is shown
    /// as given.
    /// </summary>
    void _FailPurchase( string message, fcE_MESSAGE_BOX_TYPE type, Callback_1 call = null, bool fromGametext = true )
    {
        if (_cancel_call != null) {
            _cancel_call();
        }

        if( fromGametext == true ) {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( message, type, call );
        } else {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage( message, type, call );    
        }

        _Close();
    }

    /// <summary>
    /// Stores the numeric cost, formats it and forwards to the string overload. That overload
    /// resets the point and buy types again and sets up the buttons again.
    /// </summary>
    public void SetData( string contents, int cost, fcE_SHOP_BUY_TYPE type, Callback ok_call = null, Callback cancel_call = null )
    {
        _point_type = fcE_ITEM_GAMEPOINT_TYPE.Count;
        _cost       = cost;
        string str_num = fcSingleton<fcGameText>.Instance.GetNumberComma(cost);
        _SetButton( false );
        SetData( contents, str_num, type, ok_call, cancel_call );
    }
    /// <summary>
    /// Same as above, but forwards to the game point string overload.
    /// </summary>
    public void SetData( string contents, int cost, fcE_ITEM_GAMEPOINT_TYPE type, Callback ok_call = null, Callback cancel_call = null )
    {
        _point_type = fcE_ITEM_GAMEPOINT_TYPE.Count;
        _cost       = cost;
        string str_num = fcSingleton<fcGameText>.Instance.GetNumberComma(cost);
        _SetButton( false );
        SetData( contents, str_num, type, ok_call, cancel_call );
    }
    /// <summary>
    /// _buy_type is cleared before the buttons are placed and set only afterwards; _point_type
    /// stays Count.
    /// </summary>
    public void SetData( string contents, string cost, fcE_SHOP_BUY_TYPE type, Callback ok_call = null, Callback cancel_call = null )
    {
        _point_type = fcE_ITEM_GAMEPOINT_TYPE.Count;
        _buy_type   = fcE_SHOP_BUY_TYPE.None;
        _SetButton( false );
        _buy_type   = type;
        _SetInfo( contents, cost , ok_call, cancel_call );
    }
    /// <summary>
    /// Leaves _buy_type at None, so the default case in _SetInfo turns it into GamePoint.
    /// </summary>
    public void SetData( string contents, string cost, fcE_ITEM_GAMEPOINT_TYPE type , Callback ok_call = null, Callback cancel_call = null )
    {
        _point_type = fcE_ITEM_GAMEPOINT_TYPE.Count;
        _buy_type = fcE_SHOP_BUY_TYPE.None;
        _SetButton( false );
        _point_type = type;
        _SetInfo( contents, cost , ok_call, cancel_call );
    }

    /// <summary>
    /// Like the shop type string overload, but asks _SetButton for the gift layout and stores the
    /// gift callback.
    /// </summary>
    public void SetGiftData( string contents, string cost, fcE_SHOP_BUY_TYPE type,Callback gift_call, Callback ok_call, Callback cancel_call = null )
    {
        _point_type = fcE_ITEM_GAMEPOINT_TYPE.Count;
        _buy_type = fcE_SHOP_BUY_TYPE.None;
        _SetButton(true);
        _buy_type = type;
        _gift_call = gift_call;
        _SetInfo(contents, cost, ok_call, cancel_call);
    }
    /// <summary>
    /// The default layout puts OK and cancel at x=170 and x=-170 with the gift button hidden. Only
    /// when the gift content is enabled and gift is true does OK move to 305 and cancel to 0, with
    /// the gift button shown.
    /// </summary>
    void _SetButton( bool gift = false)
    {
        GameObject node = fcGameObject.FindChild( gameObject, _btn_ok );
        node.transform.localPosition = new Vector3(170.0f, -114.0f, 0.0f);
        node = fcGameObject.FindChild(gameObject, _btn_cancel);
        node.transform.localPosition = new Vector3(-170.0f, -114.0f, 0.0f);
        
        fcSingleton<fcUIManager>.Instance.SetGameObjectActive( gameObject, _btn_gift, false );
        if (fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.Gift) == true && gift == true)
        {
            node = fcGameObject.FindChild(gameObject, _btn_ok);
            node.transform.localPosition = new Vector3(305.0f, -114.0f, 0.0f);
            node = fcGameObject.FindChild(gameObject, _btn_cancel);
            node.transform.localPosition = new Vector3(0.0f, -114.0f, 0.0f);
            fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, _btn_gift, true);
        }
    }

    /// <summary>
    /// Shows the window and icon, labels the buttons, hides RedCarat by default and stores the
    /// OK/cancel callbacks before filling in the cost.
    /// </summary>
    void _SetInfo( string contents, string cost, Callback ok_call = null, Callback cancel_call = null )
    {
        _window.SetActive( true );
        _icon.gameObject.SetActive( true );

        fcSingleton<fcUIManager>.Instance.SetUILabelButton( gameObject, _btn_cancel, "GT_Cancel", true );
        fcSingleton<fcUIManager>.Instance.SetUILabelButton( gameObject, _btn_ok, "GT_OK", true );
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_gift, "GT_Gift", true );
        fcSingleton<fcUIManager>.Instance.SetGameObjectActive( gameObject, "RedCarat", false );

        _ok_call            = ok_call;
        _cancel_call        = cancel_call;
        fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Contents_Label", contents, false );
        // Clears the shared text buffer that the Append calls build up; it is read back through
        // p_temp_text below.
        fcGameText.Reset();
        string strIconName = string.Empty;
        // A cost string containing the localized free text gets no currency prefix or icon.
        // strIconName stays empty, so the icon is hidden further down, and _cost becomes 0 so the
        // affordability check has nothing to charge.
        if (cost.Contains(fcSingleton<fcGameText>.Instance.GetText("GT_Free", true)) == false)
        {
            switch (_buy_type)
            {
                case fcE_SHOP_BUY_TYPE.Carat:
                    strIconName = fcSingleton<fcUIManager>.Instance.GetSpriteNameRewardType(_buy_type, fcE_ITEM_GAMEPOINT_TYPE.Count);
                    fcGameText.Append(fcSingleton<fcGameText>.Instance.GetText("GT_Carat", true) + " ");
                    
                    break;
                case fcE_SHOP_BUY_TYPE.Carat_Purchase:
                    strIconName = fcSingleton<fcUIManager>.Instance.GetSpriteNameRewardType(_buy_type, fcE_ITEM_GAMEPOINT_TYPE.Count);
                    fcGameText.Append(fcSingleton<fcGameText>.Instance.GetText("GT_CaratPurchase", true) + " ");
                    break;
                case fcE_SHOP_BUY_TYPE.Gold:
                    strIconName = fcSingleton<fcUIManager>.Instance.GetSpriteNameRewardType(_buy_type, fcE_ITEM_GAMEPOINT_TYPE.Count);
                    fcGameText.Append(fcSingleton<fcGameText>.Instance.GetText("GT_Gold", true) + " ");

                    break;
                default:
                    // A game point purchase is marked with the GamePoint buy type, which decides
                    // which branch Event_Click takes later.
                    if (_point_type != fcE_ITEM_GAMEPOINT_TYPE.Count)
                    {
                        _buy_type = fcE_SHOP_BUY_TYPE.GamePoint;
                    }
                    strIconName = fcSingleton<fcUIManager>.Instance.GetSpriteNameRewardType(_buy_type, _point_type);
                    break;
            }
        }
        else
        {
            _cost = 0;
        }
        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "BuyInfo", true);

        // When a carat cost exceeds the player's reward carats, the split display is shown. For
        // example, with cost 100 and 30 reward carats, RedCarat turns on. If UseCaratCost fails,
        // Red_Count_Label shows 100-30=70; if it succeeds, it shows the purchaseCarat value
        // UseCaratCost returned.
        if (_buy_type == fcE_SHOP_BUY_TYPE.Carat && _cost > fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_reward_carat)
        {
            fcSingleton<fcUIManager>.Instance.SetGameObjectActive( gameObject, "RedCarat", true );
            int rewardCarat = fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_reward_carat;
            int purchaseCarat = fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_purchase_carat;
            // With no reward carats at all, the BuyInfo row is hidden and only the red part
            // remains.
            if (rewardCarat <= 0)
            {
                fcSingleton<fcUIManager>.Instance.SetGameObjectActive( gameObject, "BuyInfo", false);
            }

            if (fcSingleton<fcPlayerInfo>.Instance.UseCaratCost(_cost, ref purchaseCarat, ref rewardCarat))
            {
                fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Red_Count_Label", fcSingleton<fcGameText>.Instance.GetNumberComma(purchaseCarat), false);
            }
            else
            {
                fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Red_Count_Label", fcSingleton<fcGameText>.Instance.GetNumberComma(_cost - rewardCarat), false);
            }


            fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Count_Label", fcSingleton<fcGameText>.Instance.GetNumberComma(rewardCarat), false);
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.SetGameObjectActive( gameObject, "RedCarat", false );
            // Here the buffer holds any currency prefix appended above, followed by the cost text.
            fcGameText.Append(cost);
            fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Count_Label", fcGameText.p_temp_text, false );
        }

        // An empty name means the free case or no icon, so the icon object is hidden instead of
        // keeping an old sprite.
        if (strIconName != string.Empty)
        {
            _icon.spriteName = strIconName;
        }
        else
        {
            _icon.gameObject.SetActive(false); 
        }


        // Repositioning comes after all show/hide calls so the table lays out only the children
        // that are now active.
        _tb.Reposition();

        _Show();
    }

    /// <summary>
    /// Acts only on OK. Unless the shop is already open, it records the current scene and part as
    /// the reservation scene, then opens the shop on its gold part.
    /// </summary>
    void _GoGoldMessage( fcE_MESSAGE_BOX_CONFIRM_TYPE confirm )
    {
        if (confirm != fcE_MESSAGE_BOX_CONFIRM_TYPE.OK ) { return; }     

        if (fcSingleton<fcUIManager>.Instance.m_iCurUIType != (int)fcE_UI_TYPE.M_Shop) {
            fcSingleton<fcUIManager>.Instance.SetReservationScene((fcE_UI_TYPE)fcSingleton<fcUIManager>.Instance.m_iCurUIType, fcSingleton<fcUIManager>.Instance.m_iCurPart);
        }

        fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Shop, 0);
        fcSingleton<fcUIManager>.Instance.p_shop_ui.ChangeScene(fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Gold));
    }

    /// <summary>
    /// Same as _GoGoldMessage for the carat part, except that when billing isn't available it shows
    /// an error and stays on the current scene. The reservation scene is recorded before that
    /// check.
    /// </summary>
    void _GoCaratMessage(fcE_MESSAGE_BOX_CONFIRM_TYPE confirm)
    {
        if (confirm != fcE_MESSAGE_BOX_CONFIRM_TYPE.OK) { return; }
        if (fcSingleton<fcUIManager>.Instance.m_iCurUIType != (int)fcE_UI_TYPE.M_Shop)
        {
            fcSingleton<fcUIManager>.Instance.SetReservationScene((fcE_UI_TYPE)fcSingleton<fcUIManager>.Instance.m_iCurUIType, fcSingleton<fcUIManager>.Instance.m_iCurPart);
        }

        if (fcSingleton<fcPurchaseManager>.Instance.IsBilling() == false)
        {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Shop_Purchase_Error_Not_Support", fcE_MESSAGE_BOX_TYPE.OK);
            return;
        }

        fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Shop, 0);
        fcSingleton<fcUIManager>.Instance.p_shop_ui.ChangeScene(fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Carat));
    }

    /// <summary>
    /// Plays the open tween. Without a tween, the window is only activated by _SetInfo.
    /// </summary>
    void _Show( )
    {
        if (_ts != null) {
            _ts.Forward( null );
        }
    }

    /// <summary>
    /// The callbacks are cleared and the window hidden only in the reverse tween's completion.
    /// Without a tween, neither happens.
    /// </summary>
    void _Close()
    {
        if (_ts != null) {
            _ts.Reverse( () => {
                _ok_call = null;
                _cancel_call = null;
                _gift_call = null;
                _window.SetActive( false );
            } );
        }
    }
}
