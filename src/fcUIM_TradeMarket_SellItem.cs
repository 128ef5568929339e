/*
 * Shows one of the player's listed trade items and sends a cancel request for it. SetData stores
 * the listing, loads its icon and name from the item key, and maps status 1, 2 and 3 to a state
 * text; other values leave the state label as it was. The cancel button asks for confirmation for
 * status 1 or 2, and sends the request at once for any other status.
 */
using UnityEngine;

public class fcUIM_TradeMarket_SellItem : MonoBehaviour 
{
	const string		_btn_cancel         = "Btn_SellCancel";

	UITexture			_texture_icon;
	UILabel				_label_name;
	UILabel				_label_price	;
	UILabel				_label_state;
	GameObject			_go_select;

	TradeItemSellInfo   _info;

	public	TradeItemSellInfo	p_info 
	{
		get
		{
			return _info;
		}
		
		set
		{
			 _info = value;
		}
	}

	void Awake()
	{
		fcUIEventButton.EventClick(gameObject, _btn_cancel, fcE_SOUND_TYPE.Button);

		fcGameObject.FindComponent<UITexture>(gameObject, "ItemIcon", ref _texture_icon);
        fcGameObject.FindComponent<UILabel>(gameObject, "Name_Label", ref _label_name);
		fcGameObject.FindComponent<UILabel>(gameObject, "ItemState_Label", ref _label_state);
		fcGameObject.FindComponent<UILabel>(gameObject, "Price_Label", ref _label_price);

		// The selection highlight starts hidden.
		_go_select = fcGameObject.FindChild(gameObject, "Select");
		_go_select.SetActive(false);

		ResetUILabel();
	}

	public void ResetUILabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject,_btn_cancel,fcE_UI.GT_TradeMarket_Return, true);
	}

	public void SetData( TradeItemSellInfo info )
	{
		_info = info;
		// The item key is looked up through fcItemInfo to get the icon resource and display name.
		fcItemInfo tmp_info = new fcItemInfo(info._item_key );
		fcSingleton<fcUIManager>.Instance.CreateTexture( _texture_icon, tmp_info.p_data._resouce_icon, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant );
		_label_name.text = tmp_info.p_item_name;

		if (info._status == 1) 
		{
			 _label_state.text = fcSingleton<fcGameText>.Instance.GetText(fcE_UI.GT_TradeMarket_Sell_Before);
		}
		else if (info._status == 2) 
		{
			_label_state.text = fcSingleton<fcGameText>.Instance.GetText(fcE_UI.GT_TradeMarket_Selling);
		}
		else if (info._status == 3) 
		{
			_label_state.text = fcSingleton<fcGameText>.Instance.GetText(fcE_UI.GT_TradeMarket_Sell_End);
		}

		_label_price.text = fcSingleton<fcGameText>.Instance.GetNumberComma( info._price );
	}

	void Event_Click( string name )
	{
		if ( name == _btn_cancel )
		{
			if ( _info._status == 1 || _info._status == 2 )
			{
				string tmp_str = string.Empty;
				// Each of the two confirmable statuses gets its own warning text.
				if ( _info._status == 1 )
					tmp_str = fcSingleton<fcGameText>.Instance.GetText(fcE_UI.GT_Trade_Sell_Before_Return);

				if ( _info._status == 2 )
					tmp_str = fcSingleton<fcGameText>.Instance.GetText(fcE_UI.GT_Trade_Selling_Return);

				// The request is sent only when the player picks OK. The callback reads _info at
				// that moment, so it uses whatever listing is stored on this row then.
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(tmp_str, fcE_MESSAGE_BOX_TYPE.OK_CANCEL,
				                                                          (type)=>{
					if ( type == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK )
						fcSingleton<fcNetManager>.Instance.m_packetHandler_Trade.Packet_CancelTradeReq(_info._trade_no, _info._item_no);
				}); 
			}
			else
			{
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Trade.Packet_CancelTradeReq(_info._trade_no, _info._item_no);
			}
		}
	}
}
