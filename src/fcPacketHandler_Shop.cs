/*
 * Sends shop requests and maps shop acknowledgements to message objects. The requests cover
 * regular shop purchases, cash purchases and their store confirmations, the random shop's list,
 * buy and refresh, and recipient lookups. The cash purchase and consume requests pass 180 to Send
 * instead of 10. Two of them fall back to the local player as recipient when no other player
 * number is given. Random-shop buy and refresh read the shop type from the shop UI's p_random_key,
 * so that UI state must be set before they are called.
 */
using System;
using UnityEngine;

public class fcPacketHandler_Shop : fcPacketHandler
{
	/// <summary>
	/// flag is set for these replies: the activity charge, the cash purchase and its consume, the
	/// three random-shop replies and the recipient lookup. The package, multi-item and jumping-box
	/// replies keep _hide_indicator false. Unknown types return null.
	/// </summary>
	public override fcGameMessage FindPaketMessage(fcPacketType eType)
	{
		fcGameMessage fcGameMessage = null;
		bool flag = false;
		switch (eType)
		{
		case fcPacketType.Packet_ChargeActivityAck:
			fcGameMessage = new fcGM_Packet_ChargeActivityAck();
			flag = true;
			break;
		case fcPacketType.Packet_PurchaseCashItemAck:
			fcGameMessage = new fcGM_Packet_PurchaseCashItemAck();
			flag = true;
			break;
		case fcPacketType.Packet_ConsumePurchaseCashItemAck:
			fcGameMessage = new fcGM_Packet_ConsumePurchaseCashItemAck();
			flag = true;
			break;
		case fcPacketType.Packet_RandomShopListAck:
			fcGameMessage = new fcGM_Packet_RandomShopListAck();
			flag = true;
			break;
		case fcPacketType.Packet_RandomShopPurchaseAck:
			fcGameMessage = new fcGM_Packet_RandomShopPurchaseAck();
			flag = true;
			break;
		case fcPacketType.Packet_RandomShopRefreshAck:
			fcGameMessage = new fcGM_Packet_RandomShopRefreshAck();
			flag = true;
			break;
		case fcPacketType.Packet_PackagePurchaseListAck:
			fcGameMessage = new fcGM_PackagePurchaseListAck();
			break;
		case fcPacketType.Packet_UpdatePackagePurchaseAck:
			fcGameMessage = new fcGM_UpdatePackagePurchaseAck();
			break;
		case fcPacketType.Packet_ItemPurchaseMultiAck:
			fcGameMessage = new fcGM_Packet_ItemPurchaseMultiAck();
			break;
		case fcPacketType.Packet_JumpingBoxPurchaseCashAck:
			fcGameMessage = new fcGM_Packet_JumpingBoxPurchaseCashAck();
			break;
		case fcPacketType.Packet_GetRecivedPlayerInfoAck:
			fcGameMessage = new fcGM_Packet_GetRecivedPlayerInfoAck();
			flag = true;
			break;
		}
		if (fcGameMessage != null)
		{
			fcGameMessage._hide_indicator = flag;
		}
		return fcGameMessage;
	}

	public void Packet_PurchaseShopItemReq(fcDataInfoShop data, int count = 1, int value = 0)
	{
		// A gamble purchase needs one free warehouse slot and a multi-gamble needs ten. Example:
		// with _warehouse_max_slot 100 and 95 items held, a single gamble passes (96) but a
		// multi-gamble fails (105 > 100). On failure a message box shows the limit and nothing is
		// sent.
		if (data._is_gamble && fcSingleton<fcPlayerInfo>.Instance.p_warehouse_item_manamger.p_item_count + 1 > fcSingleton<fcDataManager>.Instance._other_data._warehouse_max_slot)
		{
			// The text is built in fcGameText's static state: SetText, then Replace on {Value},
			// then reading p_temp_text. These three steps must stay in this order.
			fcGameText.SetText("GT_PurchaseMaxInven_Error");
			fcGameText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma(fcSingleton<fcDataManager>.Instance._other_data._warehouse_max_slot));
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK, null);
			return;
		}
		if (data._is_multi_gamble && fcSingleton<fcPlayerInfo>.Instance.p_warehouse_item_manamger.p_item_count + 10 > fcSingleton<fcDataManager>.Instance._other_data._warehouse_max_slot)
		{
			fcGameText.SetText("GT_PurchaseMaxInven_Error");
			fcGameText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma(fcSingleton<fcDataManager>.Instance._other_data._warehouse_max_slot));
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK, null);
			return;
		}
		// A value of 0 means the price is worked out as unit price times count: _shop_buy_value 50
		// and count 3 send 150. Any other value is sent as given.
		if (value == 0)
		{
			value = data._shop_buy_value * count;
		}
		fcPacket_PurchaseShopItemReq fcPacket_PurchaseShopItemReq = new fcPacket_PurchaseShopItemReq();
		fcPacket_PurchaseShopItemReq.product_type = data._key;
		fcPacket_PurchaseShopItemReq.purchase_count = count;
		fcPacket_PurchaseShopItemReq.purchase_value = value;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_PurchaseShopItemReq.PacketToByte(), true, 10f);
	}

	public void Packet_PurchaseCashItemReq(int item_key, ulong player_no = 0uL)
	{
		fcPacket_PurchaseCashItemReq fcPacket_PurchaseCashItemReq = new fcPacket_PurchaseCashItemReq();
		// store_type and provider both carry the same channel code from fcJalvetixSDK.
		fcPacket_PurchaseCashItemReq.store_type = fcJalvetixSDK.GetChannelCode();
		fcPacket_PurchaseCashItemReq.provider = fcJalvetixSDK.GetChannelCode();
		string text = fcJalvetixSDK.GetUCID();
		// When the SDK returns no UCID, the local player id is used as the account id.
		// EncodeString gets 33 as its length argument.
		if (text == null)
		{
			text = fcSingleton<fcPlayerInfo>.Instance.p_player_id;
		}
		fcNetManager.EncodeString(ref fcPacket_PurchaseCashItemReq.account_id, text, 33);
		fcPacket_PurchaseCashItemReq.product_type = (short)item_key;
		fcPacket_PurchaseCashItemReq.credentials = fcSingleton<fcPlayerInfo>.Instance.p_auth_credentials;
		// player_no is unsigned, so <= 0 matches only 0, the default. In that case the purchase
		// goes to the local player; otherwise it goes to the given player.
		fcPacket_PurchaseCashItemReq.receive_player_no = ((player_no <= 0uL) ? fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no : player_no);
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_PurchaseCashItemReq.PacketToByte(), true, 180f);
	}

	public void Packet_ConsumeAnySdkCashItemReq(string item_id, int payload, string order_id, int store_type)
	{
		if (order_id == null)
		{
			order_id = string.Empty;
		}
		fcPacket_ConsumeAnySdkCashItemReq fcPacket_ConsumeAnySdkCashItemReq = new fcPacket_ConsumeAnySdkCashItemReq();
		fcPacket_ConsumeAnySdkCashItemReq.product_type = 0;
		// Looks in the table at index 17 for the shop entry whose _android_product equals item_id.
		// There is no break, so with several matches the last one wins, and with none product_type
		// stays 0.
		foreach (fcDataInfoShop current in fcSingleton<fcDataManager>.Instance._data_list[17].Values)
		{
			if (current == null || current._android_product != item_id)
			{
				continue;
			}
			fcPacket_ConsumeAnySdkCashItemReq.product_type = current._key;
		}
		// p_purchase_player_no picks the recipient the same way player_no does in
		// Packet_PurchaseCashItemReq: zero means the local player.
		ulong receive_player_no = (fcSingleton<fcPlayerInfo>.Instance.p_purchase_player_no <= 0uL) ? fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no : fcSingleton<fcPlayerInfo>.Instance.p_purchase_player_no;
		fcPacket_ConsumeAnySdkCashItemReq.store_type = store_type;
		fcPacket_ConsumeAnySdkCashItemReq.credentials = fcSingleton<fcPlayerInfo>.Instance.p_auth_credentials;
		fcPacket_ConsumeAnySdkCashItemReq.payload = payload;
		// Convert.ToInt64 requires order_id to be decimal digits within Int64 range. Other text
		// throws FormatException or OverflowException before anything is sent.
		fcPacket_ConsumeAnySdkCashItemReq.tid = Convert.ToInt64(order_id);
		fcPacket_ConsumeAnySdkCashItemReq.receive_player_no = receive_player_no;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_ConsumeAnySdkCashItemReq.PacketToByte(), true, 180f);
	}

	public void Packet_FailPurchaseCashItemReq()
	{
		fcPacket_FailPurchaseCashItemReq fcPacket_FailPurchaseCashItemReq = new fcPacket_FailPurchaseCashItemReq();
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_FailPurchaseCashItemReq.PacketToByte(), false, 10f);
	}

	public void Packet_ConsumePurchaseCashItemReq(int item_key, string token, int payload, string currency, float price, string order_id = "")
	{
		if (order_id == null)
		{
			order_id = string.Empty;
		}
		// Consume request for a store purchase token. token, order_id and currency go through
		// EncodeString with 1024, 50 and 3 as length arguments, and item_key is narrowed to short.
		fcPacket_ConsumeGooglePlayCashItemReq fcPacket_ConsumeGooglePlayCashItemReq = new fcPacket_ConsumeGooglePlayCashItemReq();
		fcPacket_ConsumeGooglePlayCashItemReq.credentials = fcSingleton<fcPlayerInfo>.Instance.p_auth_credentials;
		fcNetManager.EncodeString(ref fcPacket_ConsumeGooglePlayCashItemReq.token, token, 1024);
		fcPacket_ConsumeGooglePlayCashItemReq.product_type = (short)item_key;
		fcPacket_ConsumeGooglePlayCashItemReq.payload = payload;
		fcPacket_ConsumeGooglePlayCashItemReq.price = price;
		fcNetManager.EncodeString(ref fcPacket_ConsumeGooglePlayCashItemReq.order_id, order_id, 50);
		fcNetManager.EncodeString(ref fcPacket_ConsumeGooglePlayCashItemReq.currency, currency, 3);
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_ConsumeGooglePlayCashItemReq.PacketToByte(), true, 180f);
	}

	public void Packet_RandomShopListReq(ushort shop_type)
	{
		fcPacket_RandomShopListReq fcPacket_RandomShopListReq = new fcPacket_RandomShopListReq();
		fcPacket_RandomShopListReq.shop_type = shop_type;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_RandomShopListReq.PacketToByte(), true, 10f);
	}

	public void Packet_RandomShopPurchaseReq(RandomShopInfoDetail data, int buy_value)
	{
		fcPacket_RandomShopPurchaseReq fcPacket_RandomShopPurchaseReq = new fcPacket_RandomShopPurchaseReq();
		// The shop type comes from the shop UI, not from data, so it must match the random shop
		// the item was listed in. index is narrowed to byte.
		fcPacket_RandomShopPurchaseReq.shop_type = fcSingleton<fcUIManager>.Instance.p_shop_ui.p_random_key;
		fcPacket_RandomShopPurchaseReq.index = (byte)data.index;
		fcPacket_RandomShopPurchaseReq.purchase_type = data.type;
		fcPacket_RandomShopPurchaseReq.value = data.value;
		fcPacket_RandomShopPurchaseReq.buy_value = buy_value;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_RandomShopPurchaseReq.PacketToByte(), true, 10f);
	}

	public void Packet_RandomShopRefreshReq()
	{
		fcPacket_RandomShopRefreshReq fcPacket_RandomShopRefreshReq = new fcPacket_RandomShopRefreshReq();
		fcPacket_RandomShopRefreshReq.shop_type = fcSingleton<fcUIManager>.Instance.p_shop_ui.p_random_key;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_RandomShopRefreshReq.PacketToByte(), true, 10f);
	}

	public void Packet_GetRecivedPlayerInfoReq(string name)
	{
		fcPacket_GetRecivedPlayerInfoReq fcPacket_GetRecivedPlayerInfoReq = new fcPacket_GetRecivedPlayerInfoReq();
		// A request for the local player's own name returns before anything is sent; the check is
		// ordinary case-sensitive string equality. Otherwise the name is encoded with 16 as the
		// length argument.
		if (name == fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_name)
		{
			return;
		}
		fcNetManager.EncodeString(ref fcPacket_GetRecivedPlayerInfoReq.received_player_name, name, 16);
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_GetRecivedPlayerInfoReq.PacketToByte(), true, 10f);
	}
}
