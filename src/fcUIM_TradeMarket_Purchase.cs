/*
 * Runs the purchase tab of the trade market, where the player picks an item category, an optional
 * sub-category and a sort column, then pages through listings. ProcessSearch sends every query to
 * the server with the page, a page size of 10, the category, the sub-category and a sort code.
 * Results come back through AddSellInfo, which collects them in the scroll view and calls
 * UpdateInfo on the last chunk. UpdateInfo, UpdateButton and SetSortArrow then redraw the screen
 * from the shared _cur_* fields. ShowPopup opens the purchase popup only for the listing whose
 * details were last requested.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_TradeMarket_Purchase : MonoBehaviour
{
	const string _btn_filter_item = "Btn_Item";
	const string _btn_filter_item_equip = "Btn_Parts_Equip";
	const string _btn_filter_item_artifact = "Btn_Parts_Artifact";
	const string _btn_filter_item_avatar = "Btn_Parts_Avatar";

	const string _btn_sort_name = "Btn_Name";
	const string _btn_sort_option = "Btn_Option";
	const string _btn_sort_reinforce = "Btn_Force";
	const string _btn_sort_grade = "Btn_Grade";
	const string _btn_sort_price = "Btn_Price";
	
	const string _btn_search = "Btn_Search";
	const string _btn_up = "Btn_Up";
	const string _btn_down = "Btn_Down";

	/// <summary>
	/// Rows requested per page and rows drawn per page; the up button also compares the received
	/// count against it.
	/// </summary>
	const int _PAGE_SIZE = 10;

	GameObject _go_sort;
	GameObject _go_page;
	GameObject _go_btn_up;
	GameObject _go_btn_down;

	GameObject _go_btn_filter_item;
	GameObject _go_btn_filter_equip;
	GameObject _go_btn_filter_artifact;
	GameObject _go_btn_filter_avatar;
	UIPlayTween _pt_filter_item;
	UIPlayTween _pt_filter_equip;
	UIPlayTween _pt_filter_artifact;
	UIPlayTween _pt_filter_avatar;

	UILabel _label_filter_item;
	UILabel _label_filter_equip;
	UILabel _label_filter_artifact;
	UILabel _label_filter_avatar;

	UISprite _sprite_arrow_sort_name;
	UISprite _sprite_arrow_sort_option;
	UISprite _sprite_arrow_sort_force;
	UISprite _sprite_arrow_sort_grade;
	UISprite _sprite_arrow_sort_price;

	UILabel _label_empty;
	UILabel _label_page;
	
	fcE_ITEM_TYPE _cur_item_type;
	fcE_ITEM_EQUIP_TYPE _cur_equip_type;
	fcE_ITEM_ARTIFACT_TYPE _cur_artifact_type;
	fcE_ITEM_AVATAR_TYPE _cur_avatar_type;
	/// <summary>
	/// Sort code sent to the server. 0 means no sort column; each column uses an odd/even pair
	/// (name 1/2, option 3/4, reinforce 5/6, grade 7/8, price 9/10), and SetSortArrow draws odd
	/// codes as an up arrow and even codes as a down arrow.
	/// </summary>
	int _cur_sort_type;
	/// <summary>
	/// Page number taken from the last result set in AddSellInfo, not from the page that was
	/// requested.
	/// </summary>
	int _cur_page;
	
	GameObject _go_btn_search;

	fcUIM_TradeMarket_PurchaseScrollView _sv;
	
	/// <summary>
	/// Sub-category value that goes with the current main category: the selected equip, artifact or
	/// avatar type cast to int. It is 0 for any other main category, so a stale sub-type left over
	/// from another category is never sent.
	/// </summary>
	int _cur_end_type
	{
		get
		{
			int end_type = 0;
			if( _cur_item_type == fcE_ITEM_TYPE.Equip ) end_type = (int)_cur_equip_type;
			else if( _cur_item_type == fcE_ITEM_TYPE.Artifact ) end_type = (int)_cur_artifact_type;
			else if( _cur_item_type == fcE_ITEM_TYPE.Avatar ) end_type = (int)_cur_avatar_type;
			return end_type;
		}
	}
	
	/// <summary>
	/// Listing the player last clicked. ShowPopup compares incoming detail replies against its
	/// trade number.
	/// </summary>
	TradeItemInfo _trade_item_info;
	public TradeItemInfo p_trade_item_info
	{
		get{ return _trade_item_info; }
		set{ _trade_item_info = value; }
	}
	
	fcUIM_PurchasePopup _purchase_popup;
	public fcUIM_PurchasePopup p_purchase_popup
	{
		get{ return _purchase_popup; }
		set{ _purchase_popup = value; }
	}

	// ---------------------------------------------------------------------------
	void Awake()
	{
		// EventClick both registers the click and returns the button's GameObject, which later
		// steps use to find the dropdown tweens and labels.
		_go_btn_filter_item = fcUIEventButton.EventClick( gameObject, _btn_filter_item, fcE_SOUND_TYPE.Button );
		_go_btn_filter_equip = fcUIEventButton.EventClick( gameObject, _btn_filter_item_equip, fcE_SOUND_TYPE.Button );
		_go_btn_filter_artifact = fcUIEventButton.EventClick( gameObject, _btn_filter_item_artifact, fcE_SOUND_TYPE.Button );
		_go_btn_filter_avatar = fcUIEventButton.EventClick( gameObject, _btn_filter_item_avatar, fcE_SOUND_TYPE.Button );
		_go_btn_search = fcUIEventButton.EventClick( gameObject, _btn_search, fcE_SOUND_TYPE.Button );
		_go_btn_up = fcUIEventButton.EventClick( gameObject, _btn_up, fcE_SOUND_TYPE.Button );
		_go_btn_down = fcUIEventButton.EventClick( gameObject, _btn_down, fcE_SOUND_TYPE.Button );

		GameObject go_sort_name = fcUIEventButton.EventClick( gameObject, _btn_sort_name, fcE_SOUND_TYPE.Button );
		fcGameObject.FindComponent<UISprite>( go_sort_name, "Icon", ref _sprite_arrow_sort_name, false );
		GameObject go_sort_option = fcUIEventButton.EventClick( gameObject, _btn_sort_option, fcE_SOUND_TYPE.Button );
		fcGameObject.FindComponent<UISprite>( go_sort_option, "Icon", ref _sprite_arrow_sort_option, false );
		GameObject go_sort_force = fcUIEventButton.EventClick( gameObject, _btn_sort_reinforce, fcE_SOUND_TYPE.Button );
		fcGameObject.FindComponent<UISprite>( go_sort_force, "Icon", ref _sprite_arrow_sort_force, false );
		GameObject go_sort_grade = fcUIEventButton.EventClick( gameObject, _btn_sort_grade, fcE_SOUND_TYPE.Button );
		fcGameObject.FindComponent<UISprite>( go_sort_grade, "Icon", ref _sprite_arrow_sort_grade, false );
		GameObject go_sort_price = fcUIEventButton.EventClick( gameObject, _btn_sort_price, fcE_SOUND_TYPE.Button );
		fcGameObject.FindComponent<UISprite>( go_sort_price, "Icon", ref _sprite_arrow_sort_price, false );

		_go_sort = fcGameObject.FindChild( gameObject, "Sort" );
		
		_go_page = fcGameObject.FindChild( gameObject, "Page" );
		fcGameObject.FindComponent<UILabel>( _go_page, "Label", ref _label_page, false );

		fcGameObject.FindComponent<fcUIM_TradeMarket_PurchaseScrollView>( gameObject, "ScrollView", ref _sv, false );
		
		fcGameObject.FindComponent<UIPlayTween>( _go_btn_filter_item, ref _pt_filter_item, false );
		fcGameObject.FindComponent<UIPlayTween>( _go_btn_filter_equip, ref _pt_filter_equip, false );
		fcGameObject.FindComponent<UIPlayTween>( _go_btn_filter_artifact, ref _pt_filter_artifact, false );
		fcGameObject.FindComponent<UIPlayTween>( _go_btn_filter_avatar, ref _pt_filter_avatar, false );
		fcGameObject.FindComponent<UILabel>( _go_btn_filter_item, "Label", ref _label_filter_item, false );
		fcGameObject.FindComponent<UILabel>( _go_btn_filter_equip, "Label", ref _label_filter_equip, false );
		fcGameObject.FindComponent<UILabel>( _go_btn_filter_artifact, "Label", ref _label_filter_artifact, false );
		fcGameObject.FindComponent<UILabel>( _go_btn_filter_avatar, "Label", ref _label_filter_avatar, false );

		fcGameObject.FindComponent<UILabel>( gameObject, "EmptyLabel", ref _label_empty, false );

		// Builds the main-category dropdown entries. Each entry is named "Btn_Item_" plus the enum
		// name, which is exactly the name Event_Click matches on, so renaming an enum member
		// renames its button. None, Count, Use and Consumable get no entry.
		foreach( fcE_ITEM_TYPE type in System.Enum.GetValues( typeof(fcE_ITEM_TYPE) ) )
		{
			if( type == fcE_ITEM_TYPE.None ) continue;
			else if( type == fcE_ITEM_TYPE.Count ) continue;

			else if( type == fcE_ITEM_TYPE.Use ) continue;
			else if( type == fcE_ITEM_TYPE.Consumable ) continue;		// 소모성

			GameObject go_btn = fcUIEventButton.EventClick( gameObject, "Btn_Item_" + type.ToString(), fcE_SOUND_TYPE.Button );
			
			fcSingleton<fcUIManager>.Instance.SetUILabelButton( _go_btn_filter_item, "Btn_Item_" + type.ToString()
			                                                   , "GT_ITEM_BASEVIEW_" + type.ToString().ToUpper(), true );
		}
		
		// Sub-category entries keep None, which acts as the "any" choice and shows the generic
		// category text. Only Count is skipped.
		foreach( fcE_ITEM_EQUIP_TYPE type in System.Enum.GetValues( typeof(fcE_ITEM_EQUIP_TYPE) ) )
		{
			if( type == fcE_ITEM_EQUIP_TYPE.Count ) continue;
			
			GameObject go_btn = fcUIEventButton.EventClick( gameObject, "Btn_Equip_" + type.ToString(), fcE_SOUND_TYPE.Button );
			fcSingleton<fcUIManager>.Instance.SetUILabelButton( _go_btn_filter_equip, "Btn_Equip_" + type.ToString()
			                                                   , ( type == fcE_ITEM_EQUIP_TYPE.None ) ? "GT_TradeMarket_Category_2"
			                                                   													: "GT_ITEM_EQUIP_TYPE_" + type.ToString(), true );
		}

		foreach( fcE_ITEM_ARTIFACT_TYPE type in System.Enum.GetValues( typeof(fcE_ITEM_ARTIFACT_TYPE) ) )
		{
			if( type == fcE_ITEM_ARTIFACT_TYPE.Count ) continue;
			
			GameObject go_btn = fcUIEventButton.EventClick( gameObject, "Btn_Artifact_" + type.ToString(), fcE_SOUND_TYPE.Button );
			fcSingleton<fcUIManager>.Instance.SetUILabelButton( _go_btn_filter_artifact, "Btn_Artifact_" + type.ToString()
			                                                   , ( type == fcE_ITEM_ARTIFACT_TYPE.None ) ? "GT_TradeMarket_Category_2"
			                                                   											: "GT_ITEM_ARTIFACT_" + type.ToString(), true );
		}

		foreach( fcE_ITEM_AVATAR_TYPE type in System.Enum.GetValues( typeof(fcE_ITEM_AVATAR_TYPE) ) )
		{
			if( type == fcE_ITEM_AVATAR_TYPE.Count ) continue;
			
			GameObject go_btn = fcUIEventButton.EventClick( gameObject, "Btn_Avatar_" + type.ToString(), fcE_SOUND_TYPE.Button );
			fcSingleton<fcUIManager>.Instance.SetUILabelButton( _go_btn_filter_avatar, "Btn_Avatar_" + type.ToString()
			                                                   , ( type == fcE_ITEM_AVATAR_TYPE.None ) ? "GT_TradeMarket_Category_2"
			                                                   											: "GT_ITEM_EQUIP_TYPE_" + type.ToString(), true );
		}

		// avatar contents off 처리
		if( fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn( fcE_GAME_CONTENTS_TYPE.Avatar ) == false )
		{
			GameObject btn_avatar = fcGameObject.FindChild( _go_btn_filter_item, "Btn_Item_Avatar" );
			btn_avatar.SetActive(false);

			UISprite back = null;
			fcGameObject.FindComponent<UISprite>( _go_btn_filter_item, "Background", ref back, false );
		
			back.height -= 89;
		}


		// Runs after the dropdown entries exist, so the top-level button captions are set last.
		ResetUILabel();
	}

	/// <summary>
	/// Public so the captions can be re-applied later from outside, for example after the text
	/// language changes.
	/// </summary>
	public void ResetUILabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( gameObject, _btn_search, "GT_TradeMarket_Search", true );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( gameObject, _btn_sort_name, "GT_Item_Name", true );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( gameObject, _btn_sort_option, "GT_Option_Rating", true );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( gameObject, _btn_sort_reinforce, "GT_Reinforce", true );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( gameObject, _btn_sort_grade, "GT_Grade", true );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( gameObject, _btn_sort_price, "GT_Price", true );
		
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( gameObject, _btn_filter_item, "GT_TradeMarket_Category_1", true );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( gameObject, _btn_filter_item_equip, "GT_TradeMarket_Category_2", true );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( gameObject, _btn_filter_item_artifact, "GT_TradeMarket_Category_2", true );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( gameObject, _btn_filter_item_avatar, "GT_TradeMarket_Category_2", true );
	}

	void OnEnable()
	{
		// Every dropdown starts closed whenever the tab is shown.
		CloseTween( _pt_filter_item );
		CloseTween( _pt_filter_equip );
		CloseTween( _pt_filter_artifact );
		CloseTween( _pt_filter_avatar );

		// Re-requests the current page when a category is already chosen; otherwise shows the
		// "please search" state.
		UpdatePage();
	}

	/// <summary>
	/// Listings can arrive in several chunks. is_start empties the previous list before adding, and
	/// the screen is redrawn only when is_end arrives, so partial results are never laid out.
	/// </summary>
	public void AddSellInfo( List<TradeItemInfo> trade_items, int page, bool is_start, bool is_end )
	{
		_sv.Additem( trade_items, is_start );
		_cur_page = page;
		if( is_end == true )
		{
			UpdateInfo();
		}
	}

	/// <summary>
	/// Chooses one of three states. With no category, the sort and page bars are hidden, a search
	/// prompt is shown, the sub-types are reset and the list is cleared. With a category but no
	/// results, a "none found" text is shown. Otherwise the rows for up to one page are built.
	/// </summary>
	public void UpdateInfo()
	{
		if( _cur_item_type == fcE_ITEM_TYPE.None )
		{
			_go_sort.SetActive( false );
			_go_page.SetActive( false );
			_label_empty.text = fcSingleton<fcGameText>.Instance.GetText( "GT_TradeMarket_Search_Please" );

			_cur_equip_type = fcE_ITEM_EQUIP_TYPE.None;
			_cur_artifact_type = fcE_ITEM_ARTIFACT_TYPE.None;
			_cur_avatar_type = fcE_ITEM_AVATAR_TYPE.None;

			_sv.ClearAll();
		}
		else if( _sv.p_item_list.Count <= 0 )
		{
			_go_sort.SetActive( false );
			_go_page.SetActive( false );
			_label_empty.text = fcSingleton<fcGameText>.Instance.GetText( "GT_TradeMarket_Search_None" );
		}
		else
		{
			_go_sort.SetActive( true );
			_go_page.SetActive( true );
			_label_empty.text = string.Empty;
			_label_page.text = _cur_page.ToString();
			_sv.Init( _PAGE_SIZE );
		}

		UpdateButton();
		SetSortArrow();
	}

	void UpdateButton()
	{
		// Down is enabled only above page 1. Up is enabled only when more than 10 entries were
		// received for this page: 11 entries enables it while Init still draws only 10.
		fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor( _go_btn_down, ( _cur_page > 1 ), true );
		fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor( _go_btn_up, ( _PAGE_SIZE < _sv.p_item_list.Count ), true );
		
		if( _cur_item_type == fcE_ITEM_TYPE.None )
		{
			// Search stays disabled until a main category is picked, because ProcessSearch does
			// nothing without one.
			fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor( _go_btn_search, false, true );
			_label_filter_item.text = fcSingleton<fcGameText>.Instance.GetText( "GT_TradeMarket_Category_1" );
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor( _go_btn_search, true, true );
			_label_filter_item.text = fcSingleton<fcGameText>.Instance.GetText( "GT_ITEM_BASEVIEW_" + _cur_item_type.ToString().ToUpper() );
		}

		// Only the sub-category dropdown that belongs to the current main category is visible.
		_go_btn_filter_equip.SetActive( _cur_item_type == fcE_ITEM_TYPE.Equip );
		_go_btn_filter_artifact.SetActive( _cur_item_type == fcE_ITEM_TYPE.Artifact );
		_go_btn_filter_avatar.SetActive( _cur_item_type == fcE_ITEM_TYPE.Avatar );

		if( _cur_equip_type == fcE_ITEM_EQUIP_TYPE.None ) _label_filter_equip.text = fcSingleton<fcGameText>.Instance.GetText( "GT_TradeMarket_Category_2" );
		else _label_filter_equip.text = fcSingleton<fcGameText>.Instance.GetText( "GT_ITEM_EQUIP_TYPE_" + _cur_equip_type.ToString() );

		if( _cur_artifact_type == fcE_ITEM_ARTIFACT_TYPE.None ) _label_filter_artifact.text = fcSingleton<fcGameText>.Instance.GetText( "GT_TradeMarket_Category_2" );
		else _label_filter_artifact.text = fcSingleton<fcGameText>.Instance.GetText( "GT_ITEM_ARTIFACT_" + _cur_artifact_type.ToString() );

		if( _cur_avatar_type == fcE_ITEM_AVATAR_TYPE.None ) _label_filter_avatar.text = fcSingleton<fcGameText>.Instance.GetText( "GT_TradeMarket_Category_2" );
		else _label_filter_avatar.text = fcSingleton<fcGameText>.Instance.GetText( "GT_ITEM_EQUIP_TYPE_" + _cur_avatar_type.ToString() );
	}

	/// <summary>
	/// Refreshes without changing page or sort. With no category it only redraws the empty state,
	/// since there is nothing to request.
	/// </summary>
	public void UpdatePage()
	{
		if( _cur_item_type == fcE_ITEM_TYPE.None ) UpdateInfo();
		else ProcessSearch(_cur_page);
	}

	/// <summary>
	/// Returns true when the back press was used to close an open popup. Otherwise it clears the
	/// category, so the next OnEnable shows the search prompt, and returns false so the caller can
	/// handle the back press itself.
	/// </summary>
	public bool OnBack()
	{
		if( _purchase_popup != null && _purchase_popup.gameObject.activeSelf )
		{
			_purchase_popup.Show( false );
			return true;
		}

		_cur_item_type = fcE_ITEM_TYPE.None;

		return false;
	}

	/// <summary>
	/// Same reset as OnBack, but it does not report whether a popup was closed.
	/// </summary>
	public void CloseScene()
	{
		if( _purchase_popup != null && _purchase_popup.gameObject.activeSelf )
		{
			_purchase_popup.Show( false );
		}

		_cur_item_type = fcE_ITEM_TYPE.None;
	}

	/// <summary>
	/// Receives the name of the clicked button. Exact names are compared first; the prefix checks
	/// below catch the dropdown entries built in Awake.
	/// </summary>
	void Event_Click( string name )
	{
		if( name == _btn_search )
		{
			CloseTween( _pt_filter_item );
			CloseTween( _pt_filter_equip );
			CloseTween( _pt_filter_artifact );
			CloseTween( _pt_filter_avatar );

			// A new search drops the sort column and goes back to page 1, so the arrows are
			// cleared once results are drawn.
			_cur_sort_type = 0;
			ProcessSearch(1);
		}
		else if( name == _btn_up )
		{
			CloseTween( _pt_filter_item );
			CloseTween( _pt_filter_equip );
			CloseTween( _pt_filter_artifact );
			CloseTween( _pt_filter_avatar );

			ProcessSearch(_cur_page+1);
		}
		else if( name == _btn_down )
		{
			CloseTween( _pt_filter_item );
			CloseTween( _pt_filter_equip );
			CloseTween( _pt_filter_artifact );
			CloseTween( _pt_filter_avatar );

			// Guard keeps the page from going below 1 even if the down button is clicked on page
			// 1.
			if( _cur_page-1 > 0 ) ProcessSearch(_cur_page-1);
		}
		else if( name == _btn_sort_name )
		{
			// Clicking the active column flips its direction; any other column starts at its odd
			// code. For example, 1 goes to 2 and back to 1, while a price click from 2 gives 9.
			// Every sort change restarts at page 1.
			if( _cur_sort_type == 1 ) _cur_sort_type = 2;
			else _cur_sort_type = 1;
			ProcessSearch(1);
		}
		else if( name == _btn_sort_option )
		{
			if( _cur_sort_type == 3 ) _cur_sort_type = 4;
			else _cur_sort_type = 3;
			ProcessSearch(1);
		}
		else if( name == _btn_sort_reinforce )
		{
			if( _cur_sort_type == 5 ) _cur_sort_type = 6;
			else _cur_sort_type = 5;
			ProcessSearch(1);
		}
		else if( name == _btn_sort_grade )
		{
			if( _cur_sort_type == 7 ) _cur_sort_type = 8;
			else _cur_sort_type = 7;
			ProcessSearch(1);
		}
		else if( name == _btn_sort_price )
		{
			if( _cur_sort_type == 9 ) _cur_sort_type = 10;
			else _cur_sort_type = 9;
			ProcessSearch(1);
		}
		else if( name == _btn_filter_item )
		{
			// Opening the main dropdown closes the sub-category dropdowns, and each sub-category
			// button closes the main one, so at most one list stays open.
			CloseTween( _pt_filter_equip );
			CloseTween( _pt_filter_artifact );
			CloseTween( _pt_filter_avatar );
		}
		else if( name == _btn_filter_item_equip )
		{
			CloseTween( _pt_filter_item );
		}
		else if( name == _btn_filter_item_artifact )
		{
			CloseTween( _pt_filter_item );
		}
		else if( name == _btn_filter_item_avatar )
		{
			CloseTween( _pt_filter_item );
		}
		else if( name.Contains( "Btn_Item_" ) )
		{
			foreach( fcE_ITEM_TYPE type in System.Enum.GetValues( typeof(fcE_ITEM_TYPE) ) )
			{
				if( name == "Btn_Item_" + type.ToString() )
				{
					// Picking a main category resets all sub-types to None and only redraws the
					// buttons. No request is sent until Search is pressed.
					_cur_item_type = type;
					_cur_equip_type = fcE_ITEM_EQUIP_TYPE.None;
					_cur_artifact_type = fcE_ITEM_ARTIFACT_TYPE.None;
					_cur_avatar_type = fcE_ITEM_AVATAR_TYPE.None;

					CloseTween( _pt_filter_item );

					UpdateButton();
					break;
				}
			}
		}
		else if( name.Contains( "Btn_Equip_" ) )
		{
			foreach( fcE_ITEM_EQUIP_TYPE type in System.Enum.GetValues( typeof(fcE_ITEM_EQUIP_TYPE) ) )
			{
				if( name == "Btn_Equip_" + type.ToString() )
				{
					// Picking a sub-category also only updates the labels; the value is sent with
					// the next search through _cur_end_type.
					_cur_equip_type = type;

					CloseTween( _pt_filter_equip );

					UpdateButton();
					break;
				}
			}
		}
		else if( name.Contains( "Btn_Artifact_" ) )
		{
			foreach( fcE_ITEM_ARTIFACT_TYPE type in System.Enum.GetValues( typeof(fcE_ITEM_ARTIFACT_TYPE) ) )
			{
				if( name == "Btn_Artifact_" + type.ToString() )
				{
					_cur_artifact_type = type;
					
					CloseTween( _pt_filter_artifact );
					
					UpdateButton();
					break;
				}
			}
		}
		else if( name.Contains( "Btn_Avatar_" ) )
		{
			foreach( fcE_ITEM_AVATAR_TYPE type in System.Enum.GetValues( typeof(fcE_ITEM_AVATAR_TYPE) ) )
			{
				if( name == "Btn_Avatar_" + type.ToString() )
				{
					_cur_avatar_type = type;

					CloseTween( _pt_filter_avatar );

					UpdateButton();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Hides a dropdown and rewinds all its tweeners to their start, so the next open plays the
	/// full animation instead of resuming midway.
	/// </summary>
	void CloseTween( UIPlayTween tween_player )
	{
		tween_player.tweenTarget.SetActive(false);
		UITweener[] tweeners = tween_player.tweenTarget.GetComponents<UITweener>();
		foreach( UITweener tweener in tweeners ) tweener.ResetToBeginning();
	}

	/// <summary>
	/// Only sends the request. The list changes when AddSellInfo receives the final chunk.
	/// </summary>
	void ProcessSearch( int page = 1 )
	{
		if( _cur_item_type == fcE_ITEM_TYPE.None ) return;

		fcSingleton<fcNetManager>.Instance.m_packetHandler_Trade.Packet_GetTradeListReq( page, _PAGE_SIZE, (int)_cur_item_type,
		                                                                                _cur_end_type, (int)_cur_sort_type );
	}
	
	public void ShowPopup( TradeItemInfoDetail info_detail )
	{
		// Ignores detail replies for any listing other than the last one clicked, for example a
		// late reply from an earlier click.
		if( _trade_item_info == null || _trade_item_info._trade_no != info_detail._trade_no ) return;

		if( _purchase_popup == null )
		{
			// The popup is created once, on first use, then reused. It is deactivated right after
			// creation so that Show(true) is what makes it visible.
			_purchase_popup = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ( gameObject, "UIM_PurchasePopup" ).GetComponent<fcUIM_PurchasePopup>();
			_purchase_popup.transform.localScale = Vector3.one;
			_purchase_popup.gameObject.SetActive( false );
		}

		_purchase_popup.Show( true );
		// SetData runs after Show, so the popup is active when its contents are filled.
		_purchase_popup.SetData( _trade_item_info, info_detail );
	}

	void SetSortArrow()
	{
		// Clears every arrow first so at most one column shows an arrow; codes outside 1 to 10,
		// including 0, leave all of them blank.
		_sprite_arrow_sort_name.spriteName = "None";
		_sprite_arrow_sort_option.spriteName = "None";
		_sprite_arrow_sort_force.spriteName = "None";
		_sprite_arrow_sort_grade.spriteName = "None";
		_sprite_arrow_sort_price.spriteName = "None";

		if( _cur_sort_type == 1 ) _sprite_arrow_sort_name.spriteName = "UPArrow";
		else if( _cur_sort_type == 2 ) _sprite_arrow_sort_name.spriteName = "DownArrow";
		else if( _cur_sort_type == 3 ) _sprite_arrow_sort_option.spriteName = "UPArrow";
		else if( _cur_sort_type == 4 ) _sprite_arrow_sort_option.spriteName = "DownArrow";
		else if( _cur_sort_type == 5 ) _sprite_arrow_sort_force.spriteName = "UPArrow";
		else if( _cur_sort_type == 6 ) _sprite_arrow_sort_force.spriteName = "DownArrow";
		else if( _cur_sort_type == 7 ) _sprite_arrow_sort_grade.spriteName = "UPArrow";
		else if( _cur_sort_type == 8 ) _sprite_arrow_sort_grade.spriteName = "DownArrow";
		else if( _cur_sort_type == 9 ) _sprite_arrow_sort_price.spriteName = "UPArrow";
		else if( _cur_sort_type == 10 ) _sprite_arrow_sort_price.spriteName = "DownArrow";
	}
}
