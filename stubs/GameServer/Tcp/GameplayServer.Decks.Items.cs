// Stand-in for the game server's item decks (the equipment sets a hero switches between) and the
// account's VIP points (the VIP point game-point item).
using System.Collections.Generic;

namespace GameServer
{
	public partial class GameplayServer
	{
		public const int VipPointItem = 1400;

		private void HandleDecks()
		{
			Handle(fcPacketType.Packet_UpdateItemDeckReq, UpdateItemDeck);
		}

		// The decks of the hero played (ItemDeckListAck in pages of 20): each kept deck's items and
		// the current deck's worn items. Sent before the item list so that the client has its decks.
		private void SendItemDecks(Connection connection)
		{
			Player player = connection.Player;
			if (player == null || player.HeroNo == 0)
				return;
			lock (GameState.Instance.Sync)
			{
				Hero hero = player.Hero(player.HeroNo);
				List<ItemDeckListInfo> entries = new List<ItemDeckListInfo>();
				foreach (KeyValuePair<uint, Dictionary<long, byte>> deck in player.DecksOf(hero.Uid))
				{
					if (deck.Key == hero.CurrentDeckNo)
						continue;
					foreach (long uid in deck.Value.Keys)
						entries.Add(new ItemDeckListInfo { deck_type = (byte)deck.Key, item_no = uid });
				}
				foreach (Item item in player.Items)
				{
					if (item.HeroNo == hero.Uid && item.Position != 0)
						entries.Add(new ItemDeckListInfo { deck_type = (byte)hero.CurrentDeckNo, item_no = item.Uid });
				}
				int index = 0;
				do
				{
					fcPakcet_ItemDeckListAck ack = new fcPakcet_ItemDeckListAck();
					ack.start = index == 0;
					AckWriter writer = new AckWriter(ack, fcPacketType.Packet_ItemDeckListAck).Put(ack.tmp1).Put(ack.start);
					for (int i = 0; i < ack.item_deck_info_list.Length; ++i, ++index)
					{
						ItemDeckListInfo entry = index < entries.Count ? entries[index] : new ItemDeckListInfo();
						writer.Put(s => entry.Serialize(ref s));
					}
					ack.end = index >= entries.Count;
					connection.Send(writer.Put(ack.end).Bytes());
				}
				while (index < entries.Count);
			}
		}

		// UpdateItemDeckReq → the worn items are kept as the current deck and taken off, the chosen
		// deck's items (those still in the hero's inventory) are worn, and UpdateItemDeckAck names it.
		private void UpdateItemDeck(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_UpdateItemDeckReq req = new fcPacket_UpdateItemDeckReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.hero_no = reader.Get(req.hero_no);
			req.deck_type = reader.Get(req.deck_type);

			lock (GameState.Instance.Sync)
			{
				Hero hero = player.Hero((long)req.hero_no);
				if (hero == null)
					return;
				Dictionary<uint, Dictionary<long, byte>> decks = player.DecksOf(hero.Uid);
				Dictionary<long, byte> worn = new Dictionary<long, byte>();
				foreach (Item item in player.Items)
				{
					if (item.HeroNo == hero.Uid && item.Position != 0)
					{
						worn[item.Uid] = item.Position;
						item.Position = 0;
					}
				}
				decks[hero.CurrentDeckNo] = worn;
				Dictionary<long, byte> chosen;
				if (decks.TryGetValue(req.deck_type, out chosen))
				{
					foreach (KeyValuePair<long, byte> entry in chosen)
					{
						Item item = player.Item(entry.Key);
						if (item != null && item.HeroNo == hero.Uid)
							item.Position = entry.Value;
					}
				}
				hero.CurrentDeckNo = req.deck_type;
				fcPacket_UpdateItemDeckAck ack = new fcPacket_UpdateItemDeckAck();
				ack.deck_type = req.deck_type;
				connection.Send(new AckWriter(ack, fcPacketType.Packet_UpdateItemDeckAck).Put(ack.tmp1).Put(ack.deck_type).Bytes());
			}
		}

		// Adds VIP points to the player's VIP point item (the account's, held in no hero) and tells
		// its client (AddItemAck with the new count).
		private static void GiveVipPoints(Player player, uint points)
		{
			Item item = null;
			lock (GameState.Instance.Sync)
			{
				foreach (Item owned in player.Items)
				{
					if (owned.Key == VipPointItem)
						item = owned;
				}
				if (item == null)
				{
					item = new Item(GameState.Instance.NewUid(), VipPointItem, 0);
					item.StackCount = 0;
					player.Items.Add(item);
				}
				item.StackCount += points;
			}
			GameplayServer server = _items_server;
			if (server == null)
				return;
			foreach (Connection connection in server.Connections())
			{
				if (connection.Player == player)
					connection.Send(UseAddItemAck(item, fcE_CHANGE_ITEM_REASON.ADD_ADMIN));
			}
		}
	}
}
