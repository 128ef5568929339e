/*
 * One row of the purchase list. Awake caches the row's labels and icon and hides its selection
 * marker. SetData fills them from a listing, using the item table entry for the listing's item
 * key. A click stores the listing on the purchase screen and requests its details by trade number;
 * the purchase screen's ShowPopup opens only when the reply's trade number matches the stored
 * listing.
 */
using UnityEngine;

public class fcUIM_TradeMarket_PurchaseItem : MonoBehaviour
{
	UITexture _texture_icon;
	UILabel _label_name;
	UILabel _label_option;
	UILabel _label_reinforce;
	UILabel _label_grade;
	UILabel _label_price;
	
	GameObject _go_select;
	TradeItemInfo _info;
	public TradeItemInfo p_info
	{
		get{ return _info; }
		set{ _info = value; }
	}
	
	// ---------------------------------------------------------------------------
	void Awake()
	{
		fcGameObject.FindComponent<UITexture>( gameObject, "ItemIcon", ref _texture_icon, false );
		fcGameObject.FindComponent<UILabel>( gameObject, "Name_Label", ref _label_name, false );
		fcGameObject.FindComponent<UILabel>( gameObject, "Option_Label", ref _label_option, false );
		fcGameObject.FindComponent<UILabel>( gameObject, "Force_Label", ref _label_reinforce, false );
		fcGameObject.FindComponent<UILabel>( gameObject, "Grade_Label", ref _label_grade, false );
		fcGameObject.FindComponent<UILabel>( gameObject, "Price_Label", ref _label_price, false );
		
		_go_select = fcGameObject.FindChild( gameObject, "Select" );
		_go_select.SetActive( false );
	}

	public void SetData( TradeItemInfo info )
	{
		_info = info;

		fcItemInfo item = new fcItemInfo( info._item_key );
		
		// ItemIcon
		fcSingleton<fcUIManager>.Instance.CreateTexture( _texture_icon, item.p_data._resouce_icon, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant );
		
		_label_name.text = item.p_item_name;

		// The colour prefix comes from the option value, which is shown with one decimal and a
		// percent sign: 12.34 becomes "12.3%".
		_label_option.text = string.Format( "{0}{1}{2}", fcSingleton<fcDataManager>.Instance._other_data.GetOptionColor( info._option_value ),
		                                    info._option_value.ToString("F1"), "%" );

		_label_reinforce.text = info._reinforce_level.ToString();
		
		_label_grade.text = string.Format( "{0}{1}", fcItemManager.GetItemGradeColorString( item.p_data.p_item_grade, false ),
		                                  item.p_data.GetString_GradeType() );

		_label_price.text = fcSingleton<fcGameText>.Instance.GetNumberComma( info._price );
	}
	
	void OnClick()
	{
		// Must be set before the request goes out, because the purchase screen matches the detail
		// reply against this value.
		fcSingleton<fcUIManager>.Instance.p_trademarket_ui.p_part_purchase.p_trade_item_info = _info;
		
		// Packet
		fcSingleton<fcNetManager>.Instance.m_packetHandler_Trade.Packet_GetTradeItemReq( _info._trade_no );
	}
}
