// Stand-in for the game server's answers to the requests of the jobs: items, smithing, skill stones, player skills.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class GameplayServer
	{
		private void HandleItems()
		{
			// The server sends the hero's items after the hero's AddHeroAck: at entry, on a new hero
			// (which starts with its equipment) and on a hero change; the player skill points at entry
			// and on a new hero.
			Handle(fcPacketType.Packet_GetPlayerBasicInfoReq, (c, f) => { GetPlayerBasicInfo(c, f); SendItemList(c); SendPlayerSkills(c); });
			Handle(fcPacketType.Packet_CreateHeroReq, CreateHeroWithItems);
			Handle(fcPacketType.Packet_ChangeHeroReq, (c, f) => { ChangeHero(c, f); SendItemList(c); });
			Handle(fcPacketType.Packet_EquipOnReq, EquipOn);
			Handle(fcPacketType.Packet_EquipOffReq, EquipOff);
			Handle(fcPacketType.Packet_SellItemReq, SellItem);
			Handle(fcPacketType.Packet_SellItemMultiReq, SellItemMulti);
			Handle(fcPacketType.Packet_SellEquipItemMultiReq, SellEquipItemMulti);
			Handle(fcPacketType.Packet_UpdateStateItemReq, UpdateStateItem);
			Handle(fcPacketType.Packet_MoveItemPositionReq, MoveItemPosition);
			Handle(fcPacketType.Packet_ReinforceReq, Reinforce);
			HandlePlayerSkills();
			HandleHeroes();
			HandleUseItem();
			HandleDecks();
		}

		private void CreateHeroWithItems(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			int before;
			lock (GameState.Instance.Sync)
			{
				before = player.Heroes.Count;
			}
			CreateHero(connection, frame);
			lock (GameState.Instance.Sync)
			{
				if (player.Heroes.Count > before)
				{
					Hero hero = player.Heroes[player.Heroes.Count - 1];
					foreach (int key in ItemTable.StartingOf(hero.Key))
					{
						Item item = new Item(GameState.Instance.NewUid(), key, hero.Uid);
						player.Items.Add(item);
						player.ItemOptions[item.Uid] = GrantOptions(key);
					}
					Item stones = new Item(GameState.Instance.NewUid(), ItemTable.ReinforceStone, hero.Uid);
					stones.StackCount = ItemTable.StartingStones;
					player.Items.Add(stones);
					// The first hero leads: the client learns its leader from this answer.
					if (before == 0)
						connection.Send(LeaderAck(hero));
				}
			}
			SendItemList(connection);
			SendPlayerSkills(connection);
			// A new player's first hero starts in the tutorial map (OtherDataOne TutorialMapKey),
			// where tutorial 1 runs.
			bool tutorial;
			lock (GameState.Instance.Sync)
			{
				tutorial = before == 0 && player.Heroes.Count > 0 && !player.Tutorials.Contains(1u);
			}
			int map = GameState.Instance.OtherDataInt("TutorialMapKey");
			if (tutorial && GameState.SheetRow("Mission", map) != null)
				StartMission(connection, map);
		}

		// ItemListAck in chunks of 20: the played hero's items and the warehouse's, with their options
		// (SmithProperty); start on the first chunk, end on the last.
		private void SendItemList(Connection connection)
		{
			SendItemDecks(connection);
			Player player = connection.Player;
			if (player == null || player.HeroNo == 0)
				return;
			lock (GameState.Instance.Sync)
			{
				List<Item> items = player.ItemsOf(player.HeroNo);
				int index = 0;
				do
				{
					fcPacket_ItemListAck ack = new fcPacket_ItemListAck();
					ack.start = index == 0;
					int count = Math.Min(items.Count - index, ack.item_list.Length);
					for (int i = 0; i < ack.item_list.Length; ++i)
						ack.item_list[i] = i < count ? SmithProperty(player, items[index + i]) : new ItemProperty();
					index += count;
					ack.item_count = (byte)count;
					ack.end = index >= items.Count;
					AckWriter writer = new AckWriter(ack, fcPacketType.Packet_ItemListAck).Put(ack.tmp1);
					foreach (ItemProperty property in ack.item_list)
						writer.Put(s => property.Serialize(ref s));
					connection.Send(writer.Put(ack.item_count).Put(ack.start).Put(ack.end).Put(ack.item_type).Bytes());
				}
				while (index < items.Count);
			}
		}

		private static byte[] EquipOffAck(Item item)
		{
			fcPacket_EquipOffAck ack = new fcPacket_EquipOffAck();
			ack.item_no = (ulong)item.Uid;
			return new AckWriter(ack, fcPacketType.Packet_EquipOffAck).Put(ack.tmp1).Put(ack.item_no).Bytes();
		}

		private static byte[] RemoveItemAck(Item item, int count, fcE_CHANGE_ITEM_REASON reason)
		{
			fcPacket_RemoveItemAck ack = new fcPacket_RemoveItemAck();
			ack.item_no = (ulong)item.Uid;
			ack.move_count = count;
			ack.reason = (byte)reason;
			return new AckWriter(ack, fcPacketType.Packet_RemoveItemAck).Put(ack.tmp1).Put(ack.item_no).Put(ack.move_count).Put(ack.reason).Bytes();
		}

		// EquipOnReq → the item of the same kind (equipment, artifact) in that slot (if any) goes back
		// to the inventory (EquipOffAck), then EquipOnAck with the item and its slot.
		private void EquipOn(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_EquipOnReq req = new fcPacket_EquipOnReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.item_no = reader.Get(req.item_no);
			req.slot = reader.Get(req.slot);
			req.deck_no = reader.Get(req.deck_no);

			lock (GameState.Instance.Sync)
			{
				Item item = player.Item((long)req.item_no);
				if (item == null || item.HeroNo != player.HeroNo || req.slot == 0)
					return;
				foreach (Item worn in player.ItemsOf(player.HeroNo))
				{
					if (worn != item && worn.HeroNo == player.HeroNo && worn.Position == req.slot && GameState.Instance.ItemType(worn.Key) == GameState.Instance.ItemType(item.Key))
					{
						worn.Position = 0;
						connection.Send(EquipOffAck(worn));
					}
				}
				item.Position = req.slot;
				fcPacket_EquipOnAck ack = new fcPacket_EquipOnAck();
				ack.item_no = req.item_no;
				ack.slot = req.slot;
				connection.Send(new AckWriter(ack, fcPacketType.Packet_EquipOnAck).Put(ack.tmp1).Put(ack.item_no).Put(ack.slot).Bytes());
			}
		}

		// EquipOffReq → EquipOffAck; the item goes back to the hero's inventory.
		private void EquipOff(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_EquipOffReq req = new fcPacket_EquipOffReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.item_no = reader.Get(req.item_no);
			req.deck_no = reader.Get(req.deck_no);

			lock (GameState.Instance.Sync)
			{
				Item item = player.Item((long)req.item_no);
				if (item == null || item.HeroNo != player.HeroNo || item.Position == 0)
					return;
				item.Position = 0;
				connection.Send(EquipOffAck(item));
			}
		}

		// Takes count of the item away (all of it when count reaches its stack) and pays its sale
		// price into the player's reward gold.
		private static int Sell(Player player, Item item, uint count)
		{
			if (count == 0 || count > item.StackCount)
				count = item.StackCount;
			int gold = ItemTable.SalePrice(item.Key) * (int)count;
			item.StackCount -= count;
			if (item.StackCount == 0)
				player.Items.Remove(item);
			player.GoldReward += gold;
			return (int)count;
		}

		// SellItemReq → SellItemAck (the count removed) and the player's new gold
		// (GetPlayerAdditoryInfoAck).
		private void SellItem(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_SellItemReq req = new fcPacket_SellItemReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.item_no = reader.Get(req.item_no);
			req.item_count = reader.Get(req.item_count);

			lock (GameState.Instance.Sync)
			{
				Item item = player.Item((long)req.item_no);
				if (item == null)
					return;
				fcPacket_SellItemAck ack = new fcPacket_SellItemAck();
				ack.item_no = req.item_no;
				ack.remove_count = Sell(player, item, req.item_count);
				connection.Send(new AckWriter(ack, fcPacketType.Packet_SellItemAck)
					.Put(ack.tmp1).Put(ack.item_no).Put(ack.remove_count).Put(ack.result).Bytes());
				connection.Send(AdditoryInfoAck(player));
			}
		}

		// SellItemMultiReq (no numbers: the server picks) → every item the game's IsCanSell totals (the
		// played hero's inventory, not worn, not locked, with a sale price) is sold whole;
		// SellItemMultiAck with their numbers in chunks of 10, then the player's new gold.
		private void SellItemMulti(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			lock (GameState.Instance.Sync)
			{
				List<Item> items = player.Items.FindAll(i => i.HeroNo == player.HeroNo && i.Position == 0 && (i.State & 0x02) == 0 && ItemTable.SalePrice(i.Key) > 0);
				int index = 0;
				do
				{
					fcPacket_SellItemMultiAck ack = new fcPacket_SellItemMultiAck();
					ack.start = index == 0;
					ack.item_cnt = (byte)Math.Min(items.Count - index, ack.item_no.Length);
					for (int i = 0; i < ack.item_cnt; ++i)
					{
						ack.item_no[i] = (ulong)items[index + i].Uid;
						Sell(player, items[index + i], items[index + i].StackCount);
					}
					index += ack.item_cnt;
					ack.end = index >= items.Count;
					connection.Send(new AckWriter(ack, fcPacketType.Packet_SellItemMultiAck)
						.Put(ack.tmp1).Put(ack.start).Put(ack.end).Put(ack.item_no).Put(ack.item_cnt).Bytes());
				}
				while (index < items.Count);
				connection.Send(AdditoryInfoAck(player));
			}
		}

		// SellEquipItemMultiReq (up to 10 numbers, 0 = none) → each sold item's RemoveItemAck, the
		// player's new gold and SellEquipItemMultiAck.
		private void SellEquipItemMulti(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_SellEquipItemMultiReq req = new fcPacket_SellEquipItemMultiReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.item_no = reader.Get(req.item_no);

			lock (GameState.Instance.Sync)
			{
				foreach (ulong no in req.item_no)
				{
					Item item = no != 0 ? player.Item((long)no) : null;
					if (item == null)
						continue;
					int count = Sell(player, item, item.StackCount);
					connection.Send(RemoveItemAck(item, count, fcE_CHANGE_ITEM_REASON.REMOVE_SELL));
				}
				connection.Send(AdditoryInfoAck(player));
				fcPacket_SellEquipItemMultiAck ack = new fcPacket_SellEquipItemMultiAck();
				connection.Send(new AckWriter(ack, fcPacketType.Packet_SellEquipItemMultiAck).Put(ack.tmp1).Bytes());
			}
		}

		// UpdateStateItemReq → UpdateStateItemAck with the item's new state: is_lock flips the lock
		// (bit 0x02); is_tradable sets the trade mark (bit 0x01) for the item's TradeMarketTradableItem
		// cost in purchased (red) carat (GetPlayerAdditoryInfoAck), unchanged without it.
		private void UpdateStateItem(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_UpdateStateItemReq req = new fcPacket_UpdateStateItemReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.item_no = reader.Get(req.item_no);
			req.is_lock = reader.Get(req.is_lock);
			req.is_tradable = reader.Get(req.is_tradable);

			lock (GameState.Instance.Sync)
			{
				Item item = player.Item((long)req.item_no);
				if (item == null)
					return;
				if (req.is_lock)
					item.State ^= 0x02;
				// The market's release: the item's red carat cost makes it tradable.
				int cost = ItemTable.TradableCost(item.Key);
				if (req.is_tradable && (item.State & 0x01) == 0 && cost > 0 && player.CaratPurchase >= cost)
				{
					player.CaratPurchase -= cost;
					item.State |= 0x01;
					connection.Send(AdditoryInfoAck(player));
				}
				fcPacket_UpdateStateItemAck ack = new fcPacket_UpdateStateItemAck();
				ack.item_no = req.item_no;
				ack.state = item.State;
				connection.Send(new AckWriter(ack, fcPacketType.Packet_UpdateStateItemAck).Put(ack.tmp1).Put(ack.item_no).Put(ack.state).Bytes());
			}
		}

		// MoveItemPositionReq → MoveItemPositionAck: an item of the hero's inventory goes to the
		// warehouse (owner 0), a warehouse item to the played hero's inventory.
		private void MoveItemPosition(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_MoveItemPositionReq req = new fcPacket_MoveItemPositionReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.item_no = reader.Get(req.item_no);

			lock (GameState.Instance.Sync)
			{
				Item item = player.Item((long)req.item_no);
				if (item == null || item.Position != 0)
					return;
				item.HeroNo = item.HeroNo == 0 ? player.HeroNo : 0;
				fcPacket_MoveItemPositionAck ack = new fcPacket_MoveItemPositionAck();
				ack.item_no = req.item_no;
				ack.hero_no = (ulong)item.HeroNo;
				connection.Send(new AckWriter(ack, fcPacketType.Packet_MoveItemPositionAck).Put(ack.tmp1).Put(ack.item_no).Put(ack.hero_no).Bytes());
			}
		}

		// ReinforceReq (the item, how many levels, the gold a level costs) → for each level its
		// stones (RemoveItemAck) and gold (the grade's ReinforceCost row) are taken; ReinforceAck with
		// the new level and the player's new gold; each level counts for the quests. Without the stones
		// or the gold, or past MaxItemReinforce, ReinforceAck keeps the level it has.
		private void Reinforce(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_ReinforceReq req = new fcPacket_ReinforceReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.item_no = reader.Get(req.item_no);
			req.reinforce_count = reader.Get(req.reinforce_count);
			req.gold = reader.Get(req.gold);

			lock (GameState.Instance.Sync)
			{
				Item item = player.Item((long)req.item_no);
				Dictionary<string, string> cost = item != null ? ItemTable.GradeRow("ReinforceCost", item.Key) : null;
				if (cost == null)
					return;
				Item stones = null;
				foreach (Item owned in player.ItemsOf(player.HeroNo))
				{
					if (owned.Key == int.Parse(cost["Param2"]))
						stones = owned;
				}
				int count = Math.Max(req.reinforce_count, 1);
				int need = int.Parse(cost["Param3"]) * count;
				int gold = int.Parse(cost["Param4"]) * count;
				fcPacket_ReinforceAck ack = new fcPacket_ReinforceAck();
				ack.item_no = req.item_no;
				if (stones != null && stones.StackCount >= need && player.GoldReward + player.GoldPurchase >= gold
					&& item.Reinforce + count <= GameState.Instance.OtherDataInt("MaxItemReinforce"))
				{
					stones.StackCount -= (uint)need;
					if (stones.StackCount == 0)
						player.Items.Remove(stones);
					connection.Send(RemoveItemAck(stones, need, fcE_CHANGE_ITEM_REASON.REMOVE_REINFORCE));
					ShopPay(player, "Gold", gold);
					item.Reinforce += (byte)count;
					CountQuests(player, "ItemReinforce", count);
				}
				ack.reinforce = item.Reinforce;
				connection.Send(new AckWriter(ack, fcPacketType.Packet_ReinforceAck).Put(ack.tmp1).Put(ack.item_no).Put(ack.reinforce).Bytes());
				connection.Send(AdditoryInfoAck(player));
			}
		}
	}
}
