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
			Handle(fcPacketType.Packet_RandomShopPurchaseReq, RandomShopPurchase);
			Handle(fcPacketType.Packet_RandomShopRefreshReq, RandomShopRefresh);
			Handle(fcPacketType.Packet_GetTradeListReq, GetTradeList);
			Handle(fcPacketType.Packet_GetTradeItemReq, GetTradeItem);
			Handle(fcPacketType.Packet_BuyTradeItemReq, BuyTradeItem);
			Handle(fcPacketType.Packet_SellTradeItemReq, SellTradeItem);
			Handle(fcPacketType.Packet_GetTradeSellListReq, GetTradeSellList);
			Handle(fcPacketType.Packet_CancelTradeReq, CancelTrade);
			Handle(fcPacketType.Packet_GetTradeHistoryReq, GetTradeHistory);
			Handle(fcPacketType.Packet_GetRecivedPlayerInfoReq, GetRecivedPlayerInfo);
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
		// (reason ADD_ITEM_PURCHASE) for an item (for a gamble, one drawn from its random group; for a
		// multi gamble, Param1 > 0, ten, with ItemPurchaseMultiAck), the
		// carat itself for carat, AddItemAck (ADD_PURCHASE)
		// for each item of a package's group; a package or a product with a time limit joins the
		// package list (UpdatePackagePurchaseAck with the seconds left). Too little
		// currency or a product whose time is not up buys nothing: only the unchanged currency is
		// sent back.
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
				System.DateTime end;
				if (row == null || req.purchase_count <= 0 || (player.ShopPackageEnds.TryGetValue(row.Key, out end) && end > System.DateTime.UtcNow)
					|| !ShopPay(player, row.BuyType, row.BuyValue * req.purchase_count))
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
				if (row.SellType == "Item" && row.RandomGroupKey > 0 && row.Param1 > 0)
				{
					// A multi gamble: ten draws from the row's random group, then ItemPurchaseMultiAck
					// with what each gave.
					fcPacket_ItemPurchaseMultiAck multi = new fcPacket_ItemPurchaseMultiAck();
					for (int i = 0; i < multi.item_key.Length; ++i)
					{
						RandomGroupRow drawn = ShopDraw(row.RandomGroupKey);
						if (drawn == null || drawn.Type != "Item")
							continue;
						connection.Send(ShopAddItemAck(ShopGiveItem(player, drawn.Value, (uint)drawn.Count), (byte)fcE_CHANGE_ITEM_REASON.ADD_MULTI_ITEM_PURCHASE));
						multi.item_key[multi.info_count] = drawn.Value;
						multi.item_cnt[multi.info_count] = (uint)drawn.Count;
						multi.info_count++;
					}
					connection.Send(new AckWriter(multi, fcPacketType.Packet_ItemPurchaseMultiAck)
						.Put(multi.tmp1).Put(multi.item_key).Put(multi.item_cnt).Put(multi.info_count).Bytes());
				}
				else if (row.SellType == "Item" && row.RandomGroupKey > 0)
				{
					// A gamble: one draw from the row's random group for each bought.
					for (int i = 0; i < req.purchase_count; ++i)
					{
						RandomGroupRow drawn = ShopDraw(row.RandomGroupKey);
						if (drawn != null && drawn.Type == "Item")
							connection.Send(ShopAddItemAck(ShopGiveItem(player, drawn.Value, (uint)drawn.Count), (byte)fcE_CHANGE_ITEM_REASON.ADD_ITEM_PURCHASE));
					}
				}
				else if (row.SellType == "Item")
					connection.Send(ShopAddItemAck(ShopGiveItem(player, row.Param1, (uint)amount), (byte)fcE_CHANGE_ITEM_REASON.ADD_ITEM_PURCHASE));
				if (row.SellType == "Package")
				{
					foreach (RandomGroupRow content in GameState.Instance.RandomGroup(row.RandomGroupKey))
					{
						if (content.Type == "Item")
							connection.Send(ShopAddItemAck(ShopGiveItem(player, content.Value, (uint)(content.Count * req.purchase_count)), (byte)fcE_CHANGE_ITEM_REASON.ADD_PURCHASE));
					}
					if (!player.ShopPackages.Contains(row.Key))
						player.ShopPackages.Add(row.Key);
				}
				if (row.Time > 0)
					player.ShopPackageEnds[row.Key] = System.DateTime.UtcNow.AddHours(row.Time);
				if (row.Time > 0 || row.SellType == "Package")
					connection.Send(PackageAck(row.Key, row.Time * 3600));
			}
		}

		private static byte[] PackageAck(int key, int remain)
		{
			fcPacket_UpdatePackagePurchaseAck package = new fcPacket_UpdatePackagePurchaseAck();
			package.package_purchase_info.product_type = key;
			package.package_purchase_info.remain_time = remain;
			return new AckWriter(package, fcPacketType.Packet_UpdatePackagePurchaseAck)
				.Put(package.tmp1).Put(s => package.package_purchase_info.Serialize(ref s)).Bytes();
		}

		// PackagePurchaseListAck, pushed to a player entering the world (from GetPlayerBasicInfo): the
		// products bought with money (no time left) and those whose time limit is still running
		// (seconds left), 20 a chunk.
		private static void SendPackagePurchaseList(Connection connection, Player player)
		{
			List<PackagePurchaseInfo> list = new List<PackagePurchaseInfo>();
			foreach (int key in player.ShopPackages)
			{
				PackagePurchaseInfo info = new PackagePurchaseInfo();
				info.product_type = key;
				list.Add(info);
			}
			foreach (KeyValuePair<int, System.DateTime> timed in player.ShopPackageEnds)
			{
				int remain = (int)System.Math.Ceiling((timed.Value - System.DateTime.UtcNow).TotalSeconds);
				if (remain <= 0)
					continue;
				PackagePurchaseInfo info = new PackagePurchaseInfo();
				info.product_type = timed.Key;
				info.remain_time = remain;
				list.Add(info);
			}
			int index = 0;
			do
			{
				fcPacket_PackagePurchaseListAck ack = new fcPacket_PackagePurchaseListAck();
				int count = System.Math.Min(list.Count - index, ack.package_purchase_info.Length);
				ack.start = index == 0;
				ack.end = index + count >= list.Count;
				ack.package_purchase_cnt = (byte)count;
				AckWriter writer = new AckWriter(ack, fcPacketType.Packet_PackagePurchaseListAck).Put(ack.tmp1).Put(ack.start).Put(ack.end);
				for (int i = 0; i < ack.package_purchase_info.Length; ++i)
				{
					PackagePurchaseInfo info = i < count ? list[index + i] : new PackagePurchaseInfo();
					writer.Put(s => info.Serialize(ref s));
				}
				index += count;
				connection.Send(writer.Put(ack.package_purchase_cnt).Bytes());
			}
			while (index < list.Count);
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
				CountQuests(player, "UseCarat", cost);
				return true;
			}
			if (buyType == "Carat_Purchase")
			{
				if (player.CaratPurchase < cost)
					return false;
				player.CaratPurchase -= cost;
				CountQuests(player, "UseCarat", cost);
				return true;
			}
			return buyType == "Free";
		}

		// Adds count of a stackable item to the player's warehouse stack (a new stack gets its own number).
		private static Item ShopGiveItem(Player player, int key, uint count)
		{
			Item item = player.Items.Find(i => i.Key == key && i.HeroNo == 0);
			if (item == null)
			{
				item = new Item(GameState.Instance.NewUid(), key, 0);
				item.StackCount = 0;
				player.Items.Add(item);
			}
			item.StackCount += count;
			return item;
		}

		// AddItemAck with the whole stack as it is now (the client counts the difference); hero 0 is
		// the warehouse, else the item is in that hero's inventory.
		private static byte[] ShopAddItemAck(Item item, byte reason)
		{
			fcPacket_AddItemAck ack = new fcPacket_AddItemAck();
			ack.item = item.Property();
			ack.reason = reason;
			return new AckWriter(ack, fcPacketType.Packet_AddItemAck)
				.Put(ack.tmp1).Put(s => ack.item.Serialize(ref s)).Put(ack.reason).Bytes();
		}

		// RandomShopListReq → RandomShopListAck for that random shop: the player's offers (drawn on
		// the first list) and the player's refresh count.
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
			lock (GameState.Instance.Sync)
				connection.Send(RandomShopListAck(player, req.shop_type));
		}

		private static byte[] RandomShopListAck(Player player, ushort shopType)
		{
			fcPacket_RandomShopListAck ack = new fcPacket_RandomShopListAck();
			ack.shop_type = shopType;
			if (!player.RandomShops.TryGetValue(shopType, out ack.random_shop_info))
			{
				ack.random_shop_info = DrawRandomShop(shopType);
				player.RandomShops[shopType] = ack.random_shop_info;
			}
			ack.shop_refresh_count = player.RandomShopRefreshes;
			return new AckWriter(ack, fcPacketType.Packet_RandomShopListAck)
				.Put(ack.tmp1).Put(ack.shop_type).Put(s => ack.random_shop_info.Serialize(ref s)).Put(ack.shop_refresh_count).Bytes();
		}

		// One offer per slot row of the shop (sell type AngelStoneGroup, this shop key): a draw from
		// the row's random group by rate, at the row's carat price, in the slot its Param1 names.
		private static RandomShopInfo DrawRandomShop(int shopType)
		{
			RandomShopInfo info = new RandomShopInfo();
			int slot = 0;
			foreach (ShopRow row in GameState.Instance.ShopRows())
			{
				if (row.SellType != "AngelStoneGroup" || row.ShopKey != shopType || row.RandomGroupKey <= 0 || slot >= info.random_shop_info_detail.Length)
					continue;
				RandomGroupRow drawn = ShopDraw(row.RandomGroupKey);
				if (drawn == null)
					continue;
				RandomShopInfoDetail detail = info.random_shop_info_detail[slot++];
				detail.type = (ushort)(drawn.Type == "Gold" ? fcE_REWARD_TYPE.Gold : drawn.Type == "Carat" ? fcE_REWARD_TYPE.CaratReward : fcE_REWARD_TYPE.Item);
				detail.value = drawn.Value;
				detail.count = drawn.Count;
				detail.buy_type = (ushort)fcE_RANDOMSHOP_BUY_TYPE.Carat;
				detail.buy_value = row.BuyValue;
				detail.index = (ushort)row.Param1;
				detail.is_sell = true;
			}
			return info;
		}

		private static readonly System.Random _shop_random = new System.Random();

		// One row of a random group, drawn by its rate (null for an empty group).
		private static RandomGroupRow ShopDraw(int group)
		{
			List<RandomGroupRow> rows = GameState.Instance.RandomGroup(group);
			int total = 0;
			foreach (RandomGroupRow entry in rows)
				total += entry.Rate;
			if (total <= 0)
				return null;
			int roll = _shop_random.Next(total);
			foreach (RandomGroupRow entry in rows)
			{
				roll -= entry.Rate;
				if (roll < 0)
					return entry;
			}
			return rows[rows.Count - 1];
		}

		// RandomShopPurchaseReq → the offer in that slot, if still for sale, is paid in carat and
		// given: GetPlayerAdditoryInfoAck, AddItemAck (ADD_RANDOM_SHOP) for an item, then
		// RandomShopPurchaseAck with the slot. Too little carat or a sold slot: only the unchanged
		// currency.
		private void RandomShopPurchase(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_RandomShopPurchaseReq req = new fcPacket_RandomShopPurchaseReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.shop_type = reader.Get(req.shop_type);
			req.index = reader.Get(req.index);
			req.purchase_type = reader.Get(req.purchase_type);
			req.value = reader.Get(req.value);
			req.buy_value = reader.Get(req.buy_value);

			lock (GameState.Instance.Sync)
			{
				RandomShopInfo info;
				RandomShopInfoDetail offer = null;
				if (player.RandomShops.TryGetValue(req.shop_type, out info))
					offer = System.Array.Find(info.random_shop_info_detail, d => d.is_sell && d.index == req.index);
				if (offer == null || !ShopPay(player, "Carat", offer.buy_value))
				{
					connection.Send(AdditoryInfoAck(player));
					return;
				}
				offer.is_sell = false;
				if (offer.type == (ushort)fcE_REWARD_TYPE.Gold)
					player.GoldReward += offer.count;
				else if (offer.type == (ushort)fcE_REWARD_TYPE.CaratReward)
					player.CaratReward += offer.count;
				connection.Send(AdditoryInfoAck(player));
				if (offer.type == (ushort)fcE_REWARD_TYPE.Item)
					connection.Send(ShopAddItemAck(ShopGiveItem(player, offer.value, (uint)offer.count), (byte)fcE_CHANGE_ITEM_REASON.ADD_RANDOM_SHOP));
				fcPacket_RandomShopPurchaseAck ack = new fcPacket_RandomShopPurchaseAck();
				ack.shop_type = req.shop_type;
				ack.index = req.index;
				connection.Send(new AckWriter(ack, fcPacketType.Packet_RandomShopPurchaseAck)
					.Put(ack.tmp1).Put(ack.shop_type).Put(ack.index).Bytes());
			}
		}

		// RandomShopRefreshReq → the refresh cost (OtherDataOne RandomShopResetCost) in carat, new
		// offers, one more refresh: GetPlayerAdditoryInfoAck, RandomShopRefreshAck and the new
		// RandomShopListAck. Too little carat: only the unchanged currency.
		private void RandomShopRefresh(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_RandomShopRefreshReq req = new fcPacket_RandomShopRefreshReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.shop_type = reader.Get(req.shop_type);

			lock (GameState.Instance.Sync)
			{
				if (!ShopPay(player, "Carat", GameState.Instance.OtherDataInt("RandomShopResetCost")))
				{
					connection.Send(AdditoryInfoAck(player));
					return;
				}
				player.RandomShopRefreshes++;
				player.RandomShops[req.shop_type] = DrawRandomShop(req.shop_type);
				connection.Send(AdditoryInfoAck(player));
				fcPacket_RandomShopRefreshAck ack = new fcPacket_RandomShopRefreshAck();
				connection.Send(new AckWriter(ack, fcPacketType.Packet_RandomShopRefreshAck).Put(ack.tmp1).Bytes());
				connection.Send(RandomShopListAck(player, req.shop_type));
			}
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

		// ConsumeAnySdkCashItemReq (paid) → the pending order's product is charged to its receiver
		// (the buyer, or the player it is a gift for): carat for a carat product, the product joins
		// the receiver's package purchase list; to the buyer's own: GetPlayerAdditoryInfoAck,
		// UpdatePackagePurchaseAck (the row's time left, kept by the client while above 0); then ConsumePurchaseCashItemAck success. An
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
					Player receiver = GameState.Instance.PlayerByNo(order.Key) ?? player;
					if (row.SellType == "Carat_Purchase")
						receiver.CaratPurchase += row.SellValue;
					else if (row.SellType == "Carat_Reward")
						receiver.CaratReward += row.SellValue;
					if (!receiver.ShopPackages.Contains(row.Key))
						receiver.ShopPackages.Add(row.Key);
					CountPurchaseQuests(receiver, row);
					if (row.Time > 0)
						receiver.ShopPackageEnds[row.Key] = System.DateTime.UtcNow.AddHours(row.Time);
					if (receiver == player)
					{
						connection.Send(AdditoryInfoAck(player));
						connection.Send(PackageAck(row.Key, row.Time * 3600));
					}
					ack.result = (byte)fcPacket_ConsumePurchaseCashItemAck.result_type.success;
				}
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_ConsumePurchaseCashItemAck)
				.Put(ack.tmp1).Put(ack.result).Put(ack.world_no).Put(ack.store_type).Put(ack.product_type).Bytes());
		}

		// GetRecivedPlayerInfoReq (the name XOR-35 by the game's EncodeString) → GetRecivedPlayerInfoAck
		// with the named player of this world, its level and its playing hero, to buy a gift for;
		// reason 1 when there is none.
		private void GetRecivedPlayerInfo(Connection connection, byte[] frame)
		{
			if (connection.Player == null)
				return;
			fcPacket_GetRecivedPlayerInfoReq req = new fcPacket_GetRecivedPlayerInfoReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.received_player_name = reader.Get(req.received_player_name);

			fcPacket_GetRecivedPlayerInfoAck ack = new fcPacket_GetRecivedPlayerInfoAck();
			lock (GameState.Instance.Sync)
			{
				Player found = GameState.Instance.PlayerByName(Text.Decoded(req.received_player_name));
				if (found == null || found.WorldNo != _world_no)
				{
					ack.reason = 1;
				}
				else
				{
					ack.server_name = Text.Chars(GameState.Instance.World(_world_no).WorldName, ack.server_name.Length);
					ack.received_player_no = (ulong)found.Uid;
					ack.received_player_name = Text.Chars(found.Name, ack.received_player_name.Length);
					ack.received_player_level = found.Level;
					Hero hero = found.Hero(found.HeroNo);
					if (hero != null)
					{
						ack.received_hero_no = (ulong)hero.Uid;
						ack.received_hero_level = hero.Level;
						ack.received_hero_key = (uint)hero.Key;
					}
				}
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_GetRecivedPlayerInfoAck)
				.Put(ack.tmp1).Put(ack.reason).Put(ack.server_name).Put(ack.received_player_no).Put(ack.received_player_name)
				.Put(ack.received_player_level).Put(ack.received_hero_no).Put(ack.received_hero_level).Put(ack.received_hero_key).Bytes());
		}

		// GetTradeListReq → GetTradeListAck: the open sales whose item is of the category (item type)
		// and of the sub-type (0: any), in the order asked, the page asked for, in one chunk
		// (TradeInfoLoadCount entries, the unused ones empty), each with its options' rate.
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
					if ((int)fcDataType.GetItemType(GameState.Instance.ItemType(trade.ItemKey)) == req.category1
						&& (req.category2 == 0 || TradeSubType(trade.ItemKey) == req.category2))
						found.Add(trade);
				}
				found = TradeSorted(found, req.sort_method);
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
						info._option_value = TradeOptionRate(trade);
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

		// The item's sub-type as the market's filter numbers it: the item row's SubType as the
		// fcE_ITEM_EQUIP_TYPE, fcE_ITEM_ARTIFACT_TYPE or fcE_ITEM_AVATAR_TYPE of its item type.
		private static int TradeSubType(int itemKey)
		{
			Dictionary<string, string> row = GameState.SheetRow("Item", itemKey);
			string type = row != null ? row["ItemType"].Trim() : "";
			string sub = row != null ? row["SubType"].Trim() : "";
			if (type == "Equip")
				return (int)fcDataType.GetItemEquipType(sub);
			if (type == "Artifact")
				return (int)fcDataType.GetArtifactType(sub);
			return type == "Avatar" ? (int)fcDataType.GetItemAvatarType(sub) : 0;
		}

		// The sales in the market's sort (fcUIM_TradeMarket_Purchase: 1/2 name, 3/4 option, 5/6
		// reinforce, 7/8 grade, 9/10 price, odd ascending, even descending; 0 oldest first). The
		// name is the item row's Name (the server holds no texts).
		private static List<TradeEntry> TradeSorted(List<TradeEntry> trades, int sortMethod)
		{
			System.Func<TradeEntry, System.IComparable> key;
			switch ((sortMethod + 1) / 2)
			{
				case 1: key = t => GameState.SheetRow("Item", t.ItemKey)["Name"]; break;
				case 2: key = t => TradeOptionRate(t); break;
				case 3: key = t => t.Reinforce; break;
				case 4: key = t => (int)fcDataType.GetItemGrade(GameState.SheetRow("Item", t.ItemKey)["ItemGrade"].Trim()); break;
				case 5: key = t => t.Price; break;
				default: return trades;
			}
			return new List<TradeEntry>(sortMethod % 2 == 1 ? System.Linq.Enumerable.OrderBy(trades, key) : System.Linq.Enumerable.OrderByDescending(trades, key));
		}

		// The sale's options' rate as the client shows an item's (fcItemInfo.GetOptionRate): each value,
		// to a tenth, in percent of its option's MaxValue, summed over the option count of grade R.
		private static float TradeOptionRate(TradeEntry trade)
		{
			float rate = 0;
			if (trade.Options == null || trade.Options.Length == 0)
				return rate;
			foreach (ItemOption option in trade.Options)
				rate += (float)System.Math.Round(option.item_option_value, 1) * 100 / float.Parse(GameState.SheetRow("ItemOption", option.item_option_no)["MaxValue"], System.Globalization.CultureInfo.InvariantCulture);
			return rate / SmithOptionCount(GameState.SheetRow("Item", trade.ItemKey)["ItemType"].Trim(), (int)fcE_ITEM_GRADE.Grade_R);
		}

		// GetTradeItemReq → GetTradeItemAck with the sale's item, its options and its time left.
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
					if (trade.Options != null)
						trade.Options.CopyTo(ack.trade_item._options, 0);
					ack.trade_item._end_time_minutes = 24 * 60;
				}
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_GetTradeItemAck)
				.Put(ack.tmp1).Put(s => ack.trade_item.Serialize(ref s)).Bytes());
		}

		// BuyTradeItemReq → the price in purchased (red) carat goes from the buyer to the seller, less
		// the market's fee (OtherDataOne TradeMarketBaseInfo Float1 percent, as the game shows it), the
		// item with its options to the buyer (AddItemAck, reason ADD_TRADE_RESULT), both get a history
		// line, then BuyTradeItemAck 0; a sale no longer open answers 1 (sold out), too little carat 2.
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
						int percent = GameState.Instance.OtherDataInt("TradeMarketBaseInfo", "Float1");
						seller.CaratPurchase += trade.Price - (int)(trade.Price * percent * 0.01f + 0.05f);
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
					Item item = new Item((long)trade.ItemNo, trade.ItemKey, player.HeroNo);
					item.Reinforce = trade.Reinforce;
					player.Items.Add(item);
					if (trade.Options != null)
						player.ItemOptions[item.Uid] = trade.Options;
					connection.Send(AdditoryInfoAck(player));
					connection.Send(SmithAddItemAck(player, item, fcE_CHANGE_ITEM_REASON.ADD_TRADE_RESULT));
				}
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_BuyTradeItemAck).Put(ack.tmp1).Put(ack.result).Bytes());
		}

		// SellTradeItemReq → the register charge (OtherDataOne TradeMarketBaseInfo Float2) is taken in
		// gold, the item (one of the player's items) leaves the player (RemoveItemAck,
		// REMOVE_TRADE_SELL) and is put up for sale at the price with its options:
		// GetPlayerAdditoryInfoAck, SellTradeItemAck 0; an item the player does not have or too little
		// gold answers 1.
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
				Item item = player.Item((long)req.item_no);
				if (item == null || !ShopPay(player, "Gold", GameState.Instance.OtherDataInt("TradeMarketBaseInfo", "Float2")))
				{
					ack.result = 1;
				}
				else
				{
					player.Items.Remove(item);
					TradeEntry trade = new TradeEntry();
					trade.TradeNo = GameState.Instance.NewTradeNo();
					trade.SellerNo = player.Uid;
					trade.SellerName = player.Name;
					trade.ItemNo = req.item_no;
					trade.ItemKey = item.Key;
					trade.Reinforce = item.Reinforce;
					trade.Price = req.price;
					player.ItemOptions.TryGetValue(item.Uid, out trade.Options);
					GameState.Instance.Trades.Add(trade);
					connection.Send(AdditoryInfoAck(player));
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

		// CancelTradeReq → the player's own sale is taken off the market and its item given back with
		// its options (AddItemAck, ADD_TRADE_CANCEL): CancelTradeAck 0; a sale no longer open answers 1.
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
					Item item = new Item((long)trade.ItemNo, trade.ItemKey, player.HeroNo);
					item.Reinforce = trade.Reinforce;
					// It was on sale, so it comes back tradable.
					item.State = 1;
					player.Items.Add(item);
					connection.Send(SmithAddItemAck(player, item, fcE_CHANGE_ITEM_REASON.ADD_TRADE_CANCEL));
				}
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_CancelTradeAck).Put(ack.tmp1).Put(ack.result).Bytes());
		}

		// GetTradeHistoryReq → GetTradeHistoryAck: the player's last trades, newest first, each with the
		// minutes from now to the minute of its sale (negative: the client adds them to its clock).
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
						info._update_time_minutes = (int)(record.Time.Ticks / System.TimeSpan.TicksPerMinute - System.DateTime.UtcNow.Ticks / System.TimeSpan.TicksPerMinute);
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
