/*
 * Runs the country-change popup: it shows the player's country, lets them pick another from a flag
 * list that slides out on demand, and charges gold through a purchase dialog before requesting the
 * change. _ts animates the popup and _tw animates the flag list. The list counts as open when
 * _tw's object is active and its tween has ended. Show must run first, since it sets the chosen
 * country and the cost, and FlagClose records a picked item and folds the list.
 */
using UnityEngine;

public class fcUIM_Change_Flag_Window : MonoBehaviour 
{
    const string _btn_change = "Btn_Change";
    const string _btn_more = "Btn_More";
    const string _btn_exit = "Btn_Exit";
    const string _bg = "CounteyBG";

    protected fcUITween _ts;
    protected fcUITween _tw;
    private GameObject _go_flag_bg;
    private UITexture _flag;
    private UILabel _country_name;
    public bool _is_show = false;

    private int _select_country = 0;
    private int cost = 0;

    private fcUIM_Change_Flag_ScrollView _scrollview;
    #region Monobehaviour Methods.
    void Awake()
    {
        fcUIEventButton.EventClick(this.gameObject, _btn_change, fcE_SOUND_TYPE.Button );
        fcUIEventButton.EventClick(this.gameObject, _btn_more, fcE_SOUND_TYPE.Button ); 
        fcUIEventButton.EventClick(this.gameObject, _btn_exit, fcE_SOUND_TYPE.Button ); 
        fcUIEventButton.EventClick(this.gameObject, _bg, fcE_SOUND_TYPE.Button ); 

        fcGameObject.FindComponent< fcUITween >( this.gameObject, "Base", ref _ts, true);
        fcGameObject.FindComponent<fcUITween>(this.gameObject, "Tween", ref _tw, true);
        fcGameObject.FindComponent<UITexture>(this.gameObject, "CountryFlag", ref _flag, false );
        fcGameObject.FindComponent<UILabel>(this.gameObject, "Country_Contents_Label", ref _country_name, false );
        fcGameObject.FindComponent<fcUIM_Change_Flag_ScrollView>(this.gameObject, "ScrollView", ref _scrollview, false);

        // Both tweened objects start hidden, and Close then reverses the popup tween, rewinding
        // and hiding it in the callback.
        _tw.gameObject.SetActive(false);
        _ts.gameObject.SetActive(false);
        Close();
    }
    #endregion

    private void Event_Click(string strName)
    {
        // The background acts as back: an open flag list folds first, and the popup closes only
        // when the list is not open.
        if (strName == _bg)
        {
            BackClose();
        }
        else if (strName == _btn_exit)
        {
            Close();
        }
        else if (strName == _btn_more)
        {
            // The More button toggles the flag list: it opens while the list is hidden (its tween is
            // woken when first shown) or its tween has not finished forward, and closes otherwise.
            if(!_tw.gameObject.activeSelf || !_tw.p_is_end)
            {    
                _tw.gameObject.SetActive(true);
                // CreateFlag builds items only on the first opening; later openings just move the
                // highlight to _select_country.
                _scrollview.CreateFlag(_select_country);
                _tw.Forward();
            }
            else
            {
                _tw.Reverse( delegate() { _tw.gameObject.SetActive( false ); } );
            }
        }
        else if (strName == _btn_change)
        {
            // The callback reads _select_country when it fires, so choosing the current country
            // ends in an error message rather than a request.
            Close();
            fcSingleton<fcUIManager>.Instance.p_purchase.SetData(fcSingleton<fcGameText>.Instance.GetText("GT_Change_User_Country_Contents", true), cost, fcE_SHOP_BUY_TYPE.Gold, delegate
            {
                if (_select_country == fcSingleton<fcPlayerInfo>.Instance._user_country)
                {
                    fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Change_User_Country_Error_2", fcE_MESSAGE_BOX_TYPE.OK, null);
                    return;
                }

                // The nation goes to the server as the code in text form, e.g. 12 is sent as "12".
                fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_PlayerInfoChangeReq(fcE_PLAYER_INFO_CHANGE_TYPE.Nation, _select_country.ToString());
            }
            , null);
        }
    }

    public void FlagClose( fcUIM_Change_Flag_Item item )
    {
        if( _scrollview.p_select_item != null )
        {
            _scrollview.p_select_item.SetSelectUI( false );
        }

        _scrollview.p_select_item = item;
        _select_country = item.p_country_code;
        // Shows the picked country's icon and name in the header, then folds the list.
        fcDataInfoFlag data = fcSingleton<fcDataManager>.Instance.GetDataInfo< fcDataInfoFlag >( _select_country, fcE_DATAINFO_TYPE.Flag );
        _SetCountry( data );
        _tw.Reverse( delegate() { _tw.gameObject.SetActive( false ); } );
    }

    public void Show()
    {
        _is_show = true;
        _ts.gameObject.SetActive(true);

        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Title_Label", "GT_Change_User_Country", true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Country_Label", "GT_Country", true);

        // Changing is free while the player's country is the key returned for "ALL"; otherwise it
        // costs the configured _change_country_cost.
        cost = fcSingleton<fcUIManager>.Instance.GetFlagTypeKey("ALL") == fcSingleton<fcPlayerInfo>.Instance._user_country ? 0 : fcSingleton<fcDataManager>.Instance._other_data._change_country_cost;
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Cost_Label", fcSingleton<fcGameText>.Instance.GetNumberComma(cost), false);
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_change, "GT_Change_User_Country", true);

        // Each Show starts from the player's saved country, dropping any pick left from an earlier
        // opening.
        _select_country = fcSingleton<fcPlayerInfo>.Instance._user_country;
        fcDataInfoFlag data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoFlag>(_select_country, fcE_DATAINFO_TYPE.Flag);
        _SetCountry(data);

        if (_ts != null)
        {
            _ts.Forward();
        }
    }

    void _SetCountry( fcDataInfoFlag data )
    {
      // A code missing from the Flag table hides the icon and blanks the name.
      _flag.gameObject.SetActive( data != null ? true : false );
      if( data != null ) fcSingleton<fcUIManager>.Instance.CreateTextureAsync( _flag, data._icon, null, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant );
      _country_name.text = data != null ? data._country_name : string.Empty;
    }

    public void Close()
    {
        // The list folds only if it is open; the popup reverses either way, and _is_show turns
        // false at once, not when the tween ends.
        if (_tw.gameObject.activeSelf && _tw.p_is_end)
        {
            _tw.Reverse(delegate() { _tw.gameObject.SetActive(false); });
        }

        _ts.Reverse(delegate() 
                    { 
                        // 다시 Show 했을 때 부자연스러움을 줄이기 위해 Tween을 초기 위치로 돌려줌
                        _ts.ResetBeginnig(false);
                        _ts.gameObject.SetActive(false); 
                    });
        _is_show = false;
    }

    public void BackClose()
    {
        // With the list open, back only folds it and the popup stays up.
        if (_tw.gameObject.activeSelf && _tw.p_is_end)
        {
            _tw.Reverse(delegate() { _tw.gameObject.SetActive(false); });
        }
        else
        {
            Close();
        }
    }
}
