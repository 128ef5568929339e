// Stand-in for the game server's answers on the heroes screen (delete, restore, a hero's
// equipment) and to the slot expansions (hero inventory, warehouse, hero slots) paid in carat.
namespace GameServer
{
	public partial class GameplayServer
	{
		private void HandleHeroes()
		{
			Handle(fcPacketType.Packet_DeleteHeroReq, DeleteHero);
			Handle(fcPacketType.Packet_RestoreHeroReq, RestoreHero);
			Handle(fcPacketType.Packet_CharacterEquipListReq, CharacterEquipList);
			Handle(fcPacketType.Packet_ExpandItemSlotReq, ExpandItemSlot);
		}

		private static byte[] LeaderAck(Hero hero)
		{
			fcPacket_SetLeaderHeroAck ack = new fcPacket_SetLeaderHeroAck();
			ack.leader_hero_no = (ulong)hero.Uid;
			ack.leader_hero_key = (short)hero.Key;
			return new AckWriter(ack, fcPacketType.Packet_SetLeaderHeroAck)
				.Put(ack.tmp1).Put(ack.result).Put(ack.leader_hero_no).Put(ack.leader_hero_key).Bytes();
		}

		// DeleteHeroReq → DeleteHeroAck with the seconds the hero waits before it is gone.
		private void DeleteHero(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_DeleteHeroReq req = new fcPacket_DeleteHeroReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.hero_no = reader.Get(req.hero_no);

			lock (GameState.Instance.Sync)
			{
				if (player.Hero((long)req.hero_no) == null)
					return;
				if (!player.HeroDeletedAt.ContainsKey((long)req.hero_no))
					player.HeroDeletedAt[(long)req.hero_no] = System.DateTime.UtcNow;
				fcPacket_DeleteHeroAck ack = new fcPacket_DeleteHeroAck();
				ack.hero_no = req.hero_no;
				ack.wait_delete = player.HeroDeleteWait((long)req.hero_no);
				connection.Send(new AckWriter(ack, fcPacketType.Packet_DeleteHeroAck).Put(ack.tmp1).Put(ack.hero_no).Put(ack.wait_delete).Bytes());
			}
		}

		// RestoreHeroReq → RestoreHeroAck (result 0, or 1 for a hero that isn't waiting to be deleted).
		private void RestoreHero(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_RestoreHeroReq req = new fcPacket_RestoreHeroReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.hero_no = reader.Get(req.hero_no);

			fcPacket_RestoreHeroAck ack = new fcPacket_RestoreHeroAck();
			lock (GameState.Instance.Sync)
			{
				ack.result = (byte)(player.HeroDeletedAt.Remove((long)req.hero_no) ? 0 : 1);
			}
			ack.hero_no = req.hero_no;
			connection.Send(new AckWriter(ack, fcPacketType.Packet_RestoreHeroAck).Put(ack.tmp1).Put(ack.result).Put(ack.hero_no).Bytes());
		}

		// CharacterEquipListReq → CharacterEquipListAck: the item keys the hero wears (up to 15).
		private void CharacterEquipList(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_CharacterEquipListReq req = new fcPacket_CharacterEquipListReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.hero_no = reader.Get(req.hero_no);

			fcPacket_CharacterEquipListAck ack = new fcPacket_CharacterEquipListAck();
			ack.hero_no = req.hero_no;
			lock (GameState.Instance.Sync)
			{
				foreach (Item item in player.Items)
				{
					if (item.HeroNo == (long)req.hero_no && item.Position != 0 && ack.item_count < ack.item_key.Length)
						ack.item_key[ack.item_count++] = (uint)item.Key;
				}
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_CharacterEquipListAck).Put(ack.tmp1).Put(ack.hero_no).Put(ack.item_key).Put(ack.item_count).Bytes());
		}

		// ExpandItemSlotReq (1 = the hero's inventory, 2 = the warehouse, by 4 slots a count; 3 = hero
		// slots, by one a count) → the carat is taken (ShopPay: reward carat first), the player's new carat
		// (GetPlayerAdditoryInfoAck) and ExpandItemSlotAck with the new size.
		private void ExpandItemSlot(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_ExpandItemSlotReq req = new fcPacket_ExpandItemSlotReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.expand_type = reader.Get(req.expand_type);
			req.expand_count = reader.Get(req.expand_count);

			string[] costs = { null, "InvenSlotExpandCost", "WarehouseSlotExpandCost", "HeroSlotExpandCost" };
			if (req.expand_type < 1 || req.expand_type > 3)
				return;
			int count = (int)req.expand_count;
			int cost = GameState.Instance.OtherDataInt(costs[req.expand_type]) * count;
			fcPacket_ExpandItemSlotAck ack = new fcPacket_ExpandItemSlotAck();
			ack.expand_type = req.expand_type;
			lock (GameState.Instance.Sync)
			{
				Hero hero = player.Hero(player.HeroNo);
				if (hero == null || player.CaratReward + player.CaratPurchase < cost)
					return;
				ShopPay(player, "Carat", cost);
				if (req.expand_type == 1)
					ack.result_expand_size = hero.MaxInvenSlot += (byte)(4 * count);
				else if (req.expand_type == 2)
					ack.result_expand_size = player.WarehouseSlot += (ushort)(4 * count);
				else
					ack.result_expand_size = player.MaxHeroSlot += (byte)count;
				connection.Send(AdditoryInfoAck(player));
				connection.Send(new AckWriter(ack, fcPacketType.Packet_ExpandItemSlotAck).Put(ack.tmp1).Put(ack.expand_type).Put(ack.result_expand_size).Bytes());
			}
		}
	}
}
