// Stand-in for the game server's answers to the requests of the jobs: shop, cash purchase, trade market.
using System.Collections.Generic;

namespace GameServer
{
	public partial class GameplayServer
	{
		private static GameplayServer _shop_server;

		private void HandleShop()
		{
			_shop_server = this;
			Handle(fcPacketType.Packet_PurchaseShopItemReq, PurchaseShopItem);
			Handle(fcPacketType.Packet_PurchaseCashItemReq, PurchaseCashItem);
			Handle(fcPacketType.Packet_FailPurchaseCashItemReq, FailPurchaseCashItem);
			Handle(fcPacketType.Packet_ConsumeAnySdkCashItemReq, ConsumeAnySdkCashItem);
			Handle(fcPacketType.Packet_RandomShopListReq, RandomShopList);
			Handle(fcPacketType.Packet_GetTradeListReq, GetTradeList);
			Handle(fcPacketType.Packet_GetTradeItemReq, GetTradeItem);
			Handle(fcPacketType.Packet_BuyTradeItemReq, BuyTradeItem);
			Handle(fcPacketType.Packet_SellTradeItemReq, SellTradeItem);
			Handle(fcPacketType.Packet_GetTradeSellListReq, GetTradeSellList);
			Handle(fcPacketType.Packet_CancelTradeReq, CancelTrade);
			Handle(fcPacketType.Packet_GetTradeHistoryReq, GetTradeHistory);
		}

		// Sends a player's currency (GetPlayerAdditoryInfoAck) to its connection after the state was
		// changed outside a request (as an operator granting gold or carat).
		public static void NotifyCurrency(Player player)
		{
			GameplayServer server = _shop_server;
			if (server == null)
				return;
			foreach (Connection connection in server.Connections())
			{
				if (connection.Player == player)
				{
					lock (GameState.Instance.Sync)
					{
						connection.Send(AdditoryInfoAck(player));
					}
				}
			}
		}

		// PurchaseShopItemReq → the price (shop row × count) is taken from the player's gold or carat,
		// then GetPlayerAdditoryInfoAck with the new currency and what was bought: AddItemAck
		// (reason ADD_ITEM_PURCHASE) for an item, the carat itself for carat. Too little currency
		// buys nothing: only the unchanged currency is sent back.
		private void PurchaseShopItem(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_PurchaseShopItemReq req = new fcPacket_PurchaseShopItemReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.product_type = reader.Get(req.product_type);
			req.purchase_count = reader.Get(req.purchase_count);
			req.purchase_value = reader.Get(req.purchase_value);

			ShopRow row = GameState.Instance.ShopRow(req.product_type);
			lock (GameState.Instance.Sync)
			{
				if (row == null || req.purchase_count <= 0 || !ShopPay(player, row.BuyType, row.BuyValue * req.purchase_count))
				{
					connection.Send(AdditoryInfoAck(player));
					return;
				}
				int amount = row.SellValue * req.purchase_count;
				if (row.SellType == "Carat_Reward")
					player.CaratReward += amount;
				else if (row.SellType == "Carat_Purchase")
					player.CaratPurchase += amount;
				connection.Send(AdditoryInfoAck(player));
				if (row.SellType == "Item")
					connection.Send(ShopAddItemAck(ShopGiveItem(player, row.Param1, (uint)amount), (byte)fcE_CHANGE_ITEM_REASON.ADD_ITEM_PURCHASE));
			}
		}

		// Takes cost from the currency named by the shop row's BuyType; reward gold/carat is spent
		// before purchased. False (nothing taken) when the player has too little.
		private static bool ShopPay(Player player, string buyType, int cost)
		{
			if (buyType == "Gold")
			{
				if (player.GoldReward + player.GoldPurchase < cost)
					return false;
				int fromReward = System.Math.Min(player.GoldReward, cost);
				player.GoldReward -= fromReward;
				player.GoldPurchase -= cost - fromReward;
				return true;
			}
			if (buyType == "Carat")
			{
				if (player.CaratReward + player.CaratPurchase < cost)
					return false;
				int fromReward = System.Math.Min(player.CaratReward, cost);
				player.CaratReward -= fromReward;
				player.CaratPurchase -= cost - fromReward;
				return true;
			}
			if (buyType == "Carat_Purchase")
			{
				if (player.CaratPurchase < cost)
					return false;
				player.CaratPurchase -= cost;
				return true;
			}
			return buyType == "Free";
		}

		// Adds count of a stackable item to the player's warehouse stack (a new stack gets its own number).
		private static ShopItem ShopGiveItem(Player player, int key, uint count)
		{
			ShopItem item;
			if (!player.ShopItems.TryGetValue(key, out item))
			{
				item = new ShopItem();
				item.Uid = GameState.Instance.NewUid();
				item.Key = key;
				player.ShopItems.Add(key, item);
			}
			item.Count += count;
			return item;
		}

		// AddItemAck with the whole stack as it is now (the client counts the difference); hero 0 is
		// the warehouse, else the item is in that hero's inventory.
		private static byte[] ShopAddItemAck(ShopItem item, byte reason, long heroNo = 0)
		{
			fcPacket_AddItemAck ack = new fcPacket_AddItemAck();
			ack.item = new ItemProperty();
			ack.item.no = (ulong)item.Uid;
			ack.item.key = item.Key;
			ack.item.stack_count = item.Count;
			ack.item.hero_no = (ulong)heroNo;
			ack.reason = reason;
			return new AckWriter(ack, fcPacketType.Packet_AddItemAck)
				.Put(ack.tmp1).Put(s => ack.item.Serialize(ref s)).Put(ack.reason).Bytes();
		}

		// RandomShopListReq → RandomShopListAck for that random shop: the server holds no random
		// offers, so every slot is empty; the player's refresh count.
		private void RandomShopList(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_RandomShopListReq req = new fcPacket_RandomShopListReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.shop_type = reader.Get(req.shop_type);

			fcPacket_RandomShopListAck ack = new fcPacket_RandomShopListAck();
			ack.shop_type = req.shop_type;
			lock (GameState.Instance.Sync)
				ack.shop_refresh_count = player.RandomShopRefreshes;
			connection.Send(new AckWriter(ack, fcPacketType.Packet_RandomShopListAck)
				.Put(ack.tmp1).Put(ack.shop_type).Put(s => ack.random_shop_info.Serialize(ref s)).Put(ack.shop_refresh_count).Bytes());
		}

		// PurchaseCashItemReq → a pending order with a new payload, PurchaseCashItemAck (result 0)
		// that lets the client call the billing SDK; result 1 for a shop key with no product.
		private void PurchaseCashItem(Connection connection, byte[] frame)
		{
			if (connection.Player == null)
				return;
			fcPacket_PurchaseCashItemReq req = new fcPacket_PurchaseCashItemReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.credentials = reader.Get(req.credentials);
			req.provider = reader.Get(req.provider);
			req.account_id = reader.Get(req.account_id);
			req.store_type = reader.Get(req.store_type);
			req.product_type = reader.Get(req.product_type);
			req.receive_player_no = reader.Get(req.receive_player_no);

			fcPacket_PurchaseCashItemAck ack = new fcPacket_PurchaseCashItemAck();
			ack.store_type = req.store_type;
			ack.product_type = req.product_type;
			ShopRow row = GameState.Instance.ShopRow(req.product_type);
			if (row == null || row.Android.Length == 0)
			{
				ack.result = 1;
			}
			else
			{
				ack.payload = GameState.Instance.NewPayload();
				lock (GameState.Instance.Sync)
				{
					long receiver = req.receive_player_no != 0 ? (long)req.receive_player_no : connection.Player.Uid;
					GameState.Instance.CashOrders[ack.payload] = new KeyValuePair<long, int>(receiver, req.product_type);
				}
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_PurchaseCashItemAck)
				.Put(ack.tmp1).Put(ack.result).Put(ack.store_type).Put(ack.product_type).Put(ack.payload).Bytes());
		}

		// FailPurchaseCashItemReq (the payment was not made) → the player's pending orders are
		// dropped; the game has no answer to it.
		private void FailPurchaseCashItem(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			lock (GameState.Instance.Sync)
			{
				List<int> payloads = new List<int>();
				foreach (KeyValuePair<int, KeyValuePair<long, int>> order in GameState.Instance.CashOrders)
				{
					if (order.Value.Key == player.Uid)
						payloads.Add(order.Key);
				}
				foreach (int payload in payloads)
					GameState.Instance.CashOrders.Remove(payload);
				player.FailedCashPurchases++;
			}
		}

		// ConsumeAnySdkCashItemReq (paid) → the pending order's product is charged: carat for a
		// carat product, GetPlayerAdditoryInfoAck, UpdatePackagePurchaseAck (the product joins the
		// player's package purchase list, no time left), then ConsumePurchaseCashItemAck success; an
		// unknown or used payload answers used_payload.
		private void ConsumeAnySdkCashItem(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_ConsumeAnySdkCashItemReq req = new fcPacket_ConsumeAnySdkCashItemReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.credentials = reader.Get(req.credentials);
			req.store_type = reader.Get(req.store_type);
			req.product_type = reader.Get(req.product_type);
			req.payload = reader.Get(req.payload);
			req.tid = reader.Get(req.tid);
			req.receive_player_no = reader.Get(req.receive_player_no);

			fcPacket_ConsumePurchaseCashItemAck ack = new fcPacket_ConsumePurchaseCashItemAck();
			ack.world_no = _world_no;
			ack.store_type = req.store_type;
			ack.product_type = req.product_type;
			lock (GameState.Instance.Sync)
			{
				KeyValuePair<long, int> order;
				ShopRow row = GameState.Instance.ShopRow(req.product_type);
				if (!GameState.Instance.CashOrders.TryGetValue(req.payload, out order) || order.Value != req.product_type || row == null)
				{
					ack.result = (byte)fcPacket_ConsumePurchaseCashItemAck.result_type.used_payload;
				}
				else
				{
					GameState.Instance.CashOrders.Remove(req.payload);
					if (row.SellType == "Carat_Purchase")
						player.CaratPurchase += row.SellValue;
					else if (row.SellType == "Carat_Reward")
						player.CaratReward += row.SellValue;
					if (!player.ShopPackages.Contains(row.Key))
						player.ShopPackages.Add(row.Key);
					connection.Send(AdditoryInfoAck(player));
					fcPacket_UpdatePackagePurchaseAck package = new fcPacket_UpdatePackagePurchaseAck();
					package.package_purchase_info.product_type = row.Key;
					connection.Send(new AckWriter(package, fcPacketType.Packet_UpdatePackagePurchaseAck)
						.Put(package.tmp1).Put(s => package.package_purchase_info.Serialize(ref s)).Bytes());
					ack.result = (byte)fcPacket_ConsumePurchaseCashItemAck.result_type.success;
				}
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_ConsumePurchaseCashItemAck)
				.Put(ack.tmp1).Put(ack.result).Put(ack.world_no).Put(ack.store_type).Put(ack.product_type).Bytes());
		}

		// GetTradeListReq → GetTradeListAck: the open sales whose item is of the category (item type),
		// the page asked for, in one chunk (TradeInfoLoadCount entries, the unused ones empty).
		private void GetTradeList(Connection connection, byte[] frame)
		{
			if (connection.Player == null)
				return;
			fcPacket_GetTradeListReq req = new fcPacket_GetTradeListReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.page_no = reader.Get(req.page_no);
			req.page_size = reader.Get(req.page_size);
			req.category1 = reader.Get(req.category1);
			req.category2 = reader.Get(req.category2);
			req.sort_method = reader.Get(req.sort_method);

			fcPacket_GetTradeListAck ack = new fcPacket_GetTradeListAck();
			ack.start = true;
			ack.end = true;
			ack.page_no = req.page_no;
			lock (GameState.Instance.Sync)
			{
				List<TradeEntry> found = new List<TradeEntry>();
				foreach (TradeEntry trade in GameState.Instance.Trades)
				{
					if ((int)fcDataType.GetItemType(GameState.Instance.ItemType(trade.ItemKey)) == req.category1)
						found.Add(trade);
				}
				int first = System.Math.Max(0, (req.page_no - 1) * req.page_size);
				for (int i = 0; i < ack.trade_items.Length; ++i)
				{
					TradeItemInfo info = new TradeItemInfo();
					if (first + i < found.Count && i < req.page_size)
					{
						TradeEntry trade = found[first + i];
						info._trade_no = trade.TradeNo;
						info._item_key = trade.ItemKey;
						info._seller_player_no = (ulong)trade.SellerNo;
						info._item_no = trade.ItemNo;
						info._reinforce_level = trade.Reinforce;
						info._price = trade.Price;
						info._end_time_minute = 24 * 60;
						ack.trade_item_count++;
					}
					ack.trade_items[i] = info;
				}
			}
			AckWriter writer = new AckWriter(ack, fcPacketType.Packet_GetTradeListAck)
				.Put(ack.tmp1).Put(ack.start).Put(ack.end).Put(ack.trade_item_count);
			foreach (TradeItemInfo info in ack.trade_items)
				writer.Put(s => info.Serialize(ref s));
			connection.Send(writer.Put(ack.page_no).Bytes());
		}

		// GetTradeItemReq → GetTradeItemAck with the sale's item (no options) and its time left.
		private void GetTradeItem(Connection connection, byte[] frame)
		{
			if (connection.Player == null)
				return;
			fcPacket_GetTradeItemReq req = new fcPacket_GetTradeItemReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.trade_no = reader.Get(req.trade_no);

			fcPacket_GetTradeItemAck ack = new fcPacket_GetTradeItemAck();
			ack.trade_item._trade_no = req.trade_no;
			lock (GameState.Instance.Sync)
			{
				TradeEntry trade = GameState.Instance.Trades.Find(t => t.TradeNo == req.trade_no);
				if (trade != null)
				{
					ack.trade_item._item_key = trade.ItemKey;
					ack.trade_item._end_time_minutes = 24 * 60;
				}
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_GetTradeItemAck)
				.Put(ack.tmp1).Put(s => ack.trade_item.Serialize(ref s)).Bytes());
		}

		// BuyTradeItemReq → the price in purchased (red) carat goes from the buyer to the seller, the
		// item to the buyer (AddItemAck, reason ADD_TRADE_RESULT), both get a history line, then
		// BuyTradeItemAck 0; a sale no longer open answers 1 (sold out), too little carat 2.
		private void BuyTradeItem(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_BuyTradeItemReq req = new fcPacket_BuyTradeItemReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.trade_no = reader.Get(req.trade_no);
			req.item_no = reader.Get(req.item_no);

			fcPacket_BuyTradeItemAck ack = new fcPacket_BuyTradeItemAck();
			lock (GameState.Instance.Sync)
			{
				TradeEntry trade = GameState.Instance.Trades.Find(t => t.TradeNo == req.trade_no && t.ItemNo == req.item_no);
				if (trade == null)
				{
					ack.result = 1;
				}
				else if (player.CaratPurchase < trade.Price)
				{
					ack.result = 2;
				}
				else
				{
					GameState.Instance.Trades.Remove(trade);
					player.CaratPurchase -= trade.Price;
					Player seller = GameState.Instance.PlayerByName(trade.SellerName);
					if (seller != null)
					{
						seller.CaratPurchase += trade.Price;
						TradeRecord sold = new TradeRecord();
						sold.Type = 2;
						sold.Opponent = player.Name;
						sold.ItemKey = trade.ItemKey;
						sold.Price = trade.Price;
						seller.TradeHistory.Add(sold);
					}
					TradeRecord bought = new TradeRecord();
					bought.Type = 1;
					bought.Opponent = trade.SellerName;
					bought.ItemKey = trade.ItemKey;
					bought.Price = trade.Price;
					player.TradeHistory.Add(bought);

					// Equipment goes to the playing hero's inventory.
					ShopItem item = new ShopItem();
					item.Hero = player.HeroNo;
					item.Uid = (long)trade.ItemNo;
					item.Key = trade.ItemKey;
					item.Count = 1;
					player.TradeItems.Add(item);
					connection.Send(AdditoryInfoAck(player));
					connection.Send(ShopAddItemAck(item, (byte)fcE_CHANGE_ITEM_REASON.ADD_TRADE_RESULT, item.Hero));
				}
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_BuyTradeItemAck).Put(ack.tmp1).Put(ack.result).Bytes());
		}

		// SellTradeItemReq → the item (one the player got from the market) leaves the player
		// (RemoveItemAck, REMOVE_TRADE_SELL) and is put up for sale at the price: SellTradeItemAck 0;
		// an item the player does not have answers 1.
		private void SellTradeItem(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_SellTradeItemReq req = new fcPacket_SellTradeItemReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.item_no = reader.Get(req.item_no);
			req.price = reader.Get(req.price);

			fcPacket_SellTradeItemAck ack = new fcPacket_SellTradeItemAck();
			lock (GameState.Instance.Sync)
			{
				ShopItem item = player.TradeItems.Find(i => (ulong)i.Uid == req.item_no);
				if (item == null)
				{
					ack.result = 1;
				}
				else
				{
					player.TradeItems.Remove(item);
					TradeEntry trade = new TradeEntry();
					trade.TradeNo = GameState.Instance.NewTradeNo();
					trade.SellerNo = player.Uid;
					trade.SellerName = player.Name;
					trade.ItemNo = req.item_no;
					trade.ItemKey = item.Key;
					trade.Price = req.price;
					GameState.Instance.Trades.Add(trade);
					fcPacket_RemoveItemAck removed = new fcPacket_RemoveItemAck();
					removed.item_no = req.item_no;
					removed.reason = (byte)fcE_CHANGE_ITEM_REASON.REMOVE_TRADE_SELL;
					connection.Send(new AckWriter(removed, fcPacketType.Packet_RemoveItemAck)
						.Put(removed.tmp1).Put(removed.item_no).Put(removed.move_count).Put(removed.reason).Bytes());
				}
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_SellTradeItemAck).Put(ack.tmp1).Put(ack.result).Bytes());
		}

		// GetTradeSellListReq → GetTradeSellListAck: the player's open sales (status 2, selling).
		private void GetTradeSellList(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_GetTradeSellListAck ack = new fcPacket_GetTradeSellListAck();
			ack.start = true;
			ack.end = true;
			lock (GameState.Instance.Sync)
			{
				List<TradeEntry> own = GameState.Instance.Trades.FindAll(t => t.SellerNo == player.Uid);
				for (int i = 0; i < ack.trade_items.Length; ++i)
				{
					TradeItemSellInfo info = new TradeItemSellInfo();
					if (i < own.Count)
					{
						info._trade_no = own[i].TradeNo;
						info._item_key = own[i].ItemKey;
						info._item_no = own[i].ItemNo;
						info._price = own[i].Price;
						info._status = 2;
						ack.trade_item_count++;
					}
					ack.trade_items[i] = info;
				}
			}
			AckWriter writer = new AckWriter(ack, fcPacketType.Packet_GetTradeSellListAck)
				.Put(ack.tmp1).Put(ack.start).Put(ack.end).Put(ack.trade_item_count);
			foreach (TradeItemSellInfo info in ack.trade_items)
				writer.Put(s => info.Serialize(ref s));
			connection.Send(writer.Bytes());
		}

		// CancelTradeReq → the player's own sale is taken off the market and its item given back
		// (AddItemAck, ADD_TRADE_CANCEL): CancelTradeAck 0; a sale no longer open answers 1.
		private void CancelTrade(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_CancelTradeReq req = new fcPacket_CancelTradeReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.trade_no = reader.Get(req.trade_no);
			req.item_no = reader.Get(req.item_no);

			fcPacket_CancelTradeAck ack = new fcPacket_CancelTradeAck();
			lock (GameState.Instance.Sync)
			{
				TradeEntry trade = GameState.Instance.Trades.Find(t => t.TradeNo == req.trade_no && t.ItemNo == req.item_no && t.SellerNo == player.Uid);
				if (trade == null)
				{
					ack.result = 1;
				}
				else
				{
					GameState.Instance.Trades.Remove(trade);
					ShopItem item = new ShopItem();
					item.Hero = player.HeroNo;
					item.Uid = (long)trade.ItemNo;
					item.Key = trade.ItemKey;
					item.Count = 1;
					player.TradeItems.Add(item);
					connection.Send(ShopAddItemAck(item, (byte)fcE_CHANGE_ITEM_REASON.ADD_TRADE_CANCEL, item.Hero));
				}
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_CancelTradeAck).Put(ack.tmp1).Put(ack.result).Bytes());
		}

		// GetTradeHistoryReq → GetTradeHistoryAck: the player's last trades, newest first.
		private void GetTradeHistory(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_GetTradeHistoryAck ack = new fcPacket_GetTradeHistoryAck();
			ack.start = true;
			ack.end = true;
			lock (GameState.Instance.Sync)
			{
				for (int i = 0; i < ack.histories.Length; ++i)
				{
					TradeHistoryInfo info = new TradeHistoryInfo();
					int index = player.TradeHistory.Count - 1 - i;
					if (index >= 0)
					{
						TradeRecord record = player.TradeHistory[index];
						info._opponent_name = Text.Chars(record.Opponent, info._opponent_name.Length);
						info._item_key = record.ItemKey;
						info._trade_type = record.Type;
						info._price = record.Price;
						ack.history_count++;
					}
					ack.histories[i] = info;
				}
			}
			AckWriter writer = new AckWriter(ack, fcPacketType.Packet_GetTradeHistoryAck)
				.Put(ack.tmp1).Put(ack.start).Put(ack.end).Put(ack.history_count);
			foreach (TradeHistoryInfo info in ack.histories)
				writer.Put(s => info.Serialize(ref s));
			connection.Send(writer.Bytes());
		}
	}
}
