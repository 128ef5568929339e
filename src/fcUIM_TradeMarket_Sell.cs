/*
 * Drives the trade-market sell tab: the sort buttons, the empty-state text, the registered count
 * against the VIP limit, and the registration popup. Listings arrive in batches through
 * AddSellInfo, which forwards them to the scroll view. The first batch (is_start) resets the view,
 * and the last batch (is_end) triggers UpdateInfo, which builds the rows, refreshes the labels and
 * clears the sort. Each sort button toggles its column's direction and has the scroll view reorder
 * and rebuild. SetSortArrow then redraws the arrows from _cur_sort_type. The popup is created on
 * first use and reused afterwards.
 */
using UnityEngine;

public class fcUIM_TradeMarket_Sell : MonoBehaviour 
{
	/// <summary>
	/// None means no column is sorted and every arrow is blank; each column has an ascending and a
	/// descending value.
	/// </summary>
	public enum fcE_Sort_Trade_Sell
	{
		None,
		ItemNameAsc,
		ItemNameDesc,
		PriceAsc,
		PriceDesc,
		InfoAsc,
		InfoDesc
	}

	const string		_btn_sort_name		    = "Btn_Name";
	const string		_btn_sort_price		    = "Btn_Price";
	const string		_btn_sort_info			= "Btn_Info";
	const string		_btn_registration       = "Btn_Registration";	

	/// <summary>
	/// The current column and direction are toggled by Event_Click and drawn by SetSortArrow, and
	/// they are reset to None each time UpdateInfo runs.
	/// </summary>
	fcE_Sort_Trade_Sell 							_cur_sort_type;

	GameObject										_go_sort;
    UILabel                                         _label_empty;
	UILabel											_label_regist_count;

	UISprite										_sprite_arrow_sort_name;
	UISprite										_sprite_arrow_sort_price;
	UISprite										_sprite_arrow_sort_info;

	fcUIM_RegistrationPopup							_registration_popup;
	fcUIM_TradeMarket_SellScrollView				_sv;

	public	fcUIM_RegistrationPopup	p_registration_popup 
	{
		get
		{
			return _registration_popup;
		}
		set
		{
			_registration_popup = value;
		}
	}

	
	public	fcUIM_TradeMarket_SellScrollView	p_sv 
	{
		get
		{
			return _sv;
		}
		set
		{
			_sv = value;
		}
	}

	void Awake()
	{
		GameObject	tmp_go;
		// EventClick returns the button object, and its Icon child sprite is kept as that column's
		// sort arrow.
		tmp_go = fcUIEventButton.EventClick(gameObject, _btn_sort_name, fcE_SOUND_TYPE.Button);
		fcGameObject.FindComponent<UISprite>(tmp_go,"Icon",ref _sprite_arrow_sort_name);

		tmp_go = fcUIEventButton.EventClick(gameObject, _btn_sort_price, fcE_SOUND_TYPE.Button);
		fcGameObject.FindComponent<UISprite>(tmp_go,"Icon",ref _sprite_arrow_sort_price);

		tmp_go = fcUIEventButton.EventClick(gameObject, _btn_sort_info, fcE_SOUND_TYPE.Button);
		fcGameObject.FindComponent<UISprite>(tmp_go,"Icon",ref _sprite_arrow_sort_info);

		fcUIEventButton.EventClick(gameObject, _btn_registration, fcE_SOUND_TYPE.Button);
		
		fcGameObject.FindComponent<fcUIM_TradeMarket_SellScrollView>( gameObject, "ScrollView", ref _sv);
        fcGameObject.FindComponent<UILabel>(gameObject, "EmptyLabel", ref _label_empty);
		fcGameObject.FindComponent<UILabel>(gameObject, "Contents_Label", ref _label_regist_count);

		_go_sort = fcGameObject.FindChild(gameObject, "Sort");

		ResetUILabel();
	}

	public void ResetUILabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject,_btn_registration,fcE_UI.GT_TradeMarket_Registration, true);
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject,_btn_sort_name,fcE_UI.GT_Item_Name, true);
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject,_btn_sort_info,fcE_UI.GT_Info, true);
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject,_btn_sort_price,fcE_UI.GT_Price, true);
	}

	/// <summary>
	/// Batches must arrive in order: is_start on the first clears old data, and rows are built only
	/// when is_end arrives. A load that fits in one batch passes true for both.
	/// </summary>
	public void AddSellInfo(System.Collections.Generic.List<TradeItemSellInfo> sell_items,bool is_start, bool is_end)
	{
		_sv.Additem(sell_items, is_start);
		if ( is_end )
		{
			UpdateInfo ();
		}	  
	}

	public void UpdateInfo()
	{
		// With no items the sort bar is hidden and the empty text is shown; otherwise the scroll
		// view's Init builds one row per stored item.
		if ( _sv.p_item_list == null || _sv.p_item_list.Count <= 0 )
		{
			_go_sort.SetActive(false);
			_label_empty.text = fcSingleton<fcGameText>.Instance.GetText(fcE_UI.GT_TradeMarket_Sell_Able );
		}
		else
		{
			_go_sort.SetActive(true);
			_label_empty.text = string.Empty;
			_sv.Init();
		}

		string tmp_str2 = fcSingleton<fcGameText>.Instance.GetText( fcE_UI.GT_TradeMarket_Registration_Count  );
		tmp_str2	= tmp_str2.Replace("{value}", _sv.p_item_list.Count.ToString() );
		// {value} gets the current item count and {max} gets the registration limit for the
		// player's VIP level; for example, 3 items and a limit of 10 put 3 and 10 into the text.
		tmp_str2	= tmp_str2.Replace("{max}", fcSingleton<fcDataManager>.Instance.GetVipContentsValue(fcSingleton<fcPlayerInfo>.Instance.p_base_info._vip, fcE_VIP_CONTENTS_TYPE.TradeItemRegister).ToString() );

		_label_regist_count.text	= tmp_str2;
		// Freshly built rows follow the list's stored order, so no column is marked as sorted.
		_cur_sort_type = fcE_Sort_Trade_Sell.None;
		SetSortArrow();
	}

	public bool OnBack()
	{
		// Returns true when it handled the back action by hiding the visible popup, and false
		// otherwise.
		if ( _registration_popup != null && _registration_popup.gameObject.activeSelf )
		{
			_registration_popup.Show( false );
			return true;
		}

		return false;
	}

	public void CloseScene()
	{
		if ( _registration_popup != null && _registration_popup.gameObject.activeSelf )
		{
			_registration_popup.Show( false );
		}
	}
	
	
	void Event_Click( string name )
	{
		if ( name == _btn_registration )
		{
			// Registration is refused once the count reaches the VIP limit; with a limit of 10,
			// holding 10 listings already blocks another.
			if ( _sv.p_item_list.Count >= fcSingleton<fcDataManager>.Instance.GetVipContentsValue(fcSingleton<fcPlayerInfo>.Instance.p_base_info._vip, fcE_VIP_CONTENTS_TYPE.TradeItemRegister) )
			{ 
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( fcE_UI.GT_Trade_Error_Registration_Count , fcE_MESSAGE_BOX_TYPE.OK);
				return;
			}

			if ( _registration_popup == null )
			{
				// The popup is instantiated under this object once, kept hidden until Show, and
				// reused on later clicks.
				_registration_popup = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(gameObject, fcE_UI.UIM_RegistrationPopup).GetComponent<fcUIM_RegistrationPopup>();
				_registration_popup.transform.localScale = Vector3.one;
				_registration_popup.gameObject.SetActive(false);
			}

			_registration_popup.Show(true);

			return;
		}
		else if ( name == _btn_sort_name )
		{
			// Clicking the same column again flips its direction. Clicking from any other state,
			// including None or another column, starts ascending.
			if ( _cur_sort_type == fcE_Sort_Trade_Sell.ItemNameAsc )
			{
				_cur_sort_type = fcE_Sort_Trade_Sell.ItemNameDesc;
			}
			else
			{
				_cur_sort_type = fcE_Sort_Trade_Sell.ItemNameAsc;
			}
			
			_sv.Sort(_cur_sort_type);
			SetSortArrow();
		}
		else if ( name == _btn_sort_price )
		{
			if ( _cur_sort_type == fcE_Sort_Trade_Sell.PriceAsc )
			{
				_cur_sort_type = fcE_Sort_Trade_Sell.PriceDesc;
			}
			else
			{
				_cur_sort_type = fcE_Sort_Trade_Sell.PriceAsc;
			}
			
			_sv.Sort(_cur_sort_type);
			SetSortArrow();
		}
		else if ( name == _btn_sort_info)
		{
			if ( _cur_sort_type == fcE_Sort_Trade_Sell.InfoAsc )
			{
				_cur_sort_type = fcE_Sort_Trade_Sell.InfoDesc;
			}
			else
			{
				_cur_sort_type = fcE_Sort_Trade_Sell.InfoAsc;
			}
			
			_sv.Sort(_cur_sort_type);
			SetSortArrow();
		}	
	}

	void SetSortArrow()
	{
		// All three arrows are blanked first, so at most one column shows an arrow afterwards.
		_sprite_arrow_sort_name.spriteName = "None";
		_sprite_arrow_sort_price.spriteName = "None";
		_sprite_arrow_sort_info.spriteName = "None";
        
		if ( _cur_sort_type == fcE_Sort_Trade_Sell.ItemNameAsc )
		{
			_sprite_arrow_sort_name.spriteName = "UPArrow";
		}
		else if (_cur_sort_type == fcE_Sort_Trade_Sell.ItemNameDesc)
		{
			_sprite_arrow_sort_name.spriteName = "DownArrow";
		}
		else if (_cur_sort_type == fcE_Sort_Trade_Sell.PriceAsc )
		{
			_sprite_arrow_sort_price.spriteName = "UPArrow";
		}
		else if (_cur_sort_type == fcE_Sort_Trade_Sell.PriceDesc )
		{
			_sprite_arrow_sort_price.spriteName = "DownArrow";
		}
		else if (_cur_sort_type == fcE_Sort_Trade_Sell.InfoAsc )
		{
			_sprite_arrow_sort_info.spriteName = "UPArrow";
		}
		else if (_cur_sort_type == fcE_Sort_Trade_Sell.InfoDesc )
		{
			_sprite_arrow_sort_info.spriteName = "DownArrow";
		}
	}
}
