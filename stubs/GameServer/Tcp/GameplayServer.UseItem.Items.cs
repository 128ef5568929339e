// Stand-in for the game server's answer to using an item from the inventory (a box).
using System.Collections.Generic;

namespace GameServer
{
	public partial class GameplayServer
	{
		private static GameplayServer _items_server;

		private void HandleUseItem()
		{
			_items_server = this;
			Handle(fcPacketType.Packet_UseItemReq, UseItem);
		}

		private static byte[] UseAddItemAck(Item item, fcE_CHANGE_ITEM_REASON reason)
		{
			fcPacket_AddItemAck ack = new fcPacket_AddItemAck();
			ack.item = item.Property();
			ack.reason = (byte)reason;
			return new AckWriter(ack, fcPacketType.Packet_AddItemAck).Put(ack.tmp1).Put(s => ack.item.Serialize(ref s)).Put(ack.reason).Bytes();
		}

		// UseItemReq (the item; param1 = how many) → the used count is taken (RemoveItemAck) and counts
		// for the quests (UseRandomBox), the box's
		// whole group is given (gold and carat: GetPlayerAdditoryInfoAck; items: AddItemAck), then
		// UseItemAck with what it gave (the first thing of the group, counted for all used).
		private void UseItem(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_UseItemReq req = new fcPacket_UseItemReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.item_no = reader.Get(req.item_no);
			req.param1 = reader.Get(req.param1);
			req.param2 = reader.Get(req.param2);

			lock (GameState.Instance.Sync)
			{
				Item used = player.Item((long)req.item_no);
				if (used == null)
					return;
				List<RandomGroupRow> group = GameState.Instance.RandomGroup(GameState.Instance.ItemOptionGroup(used.Key));
				if (group.Count == 0)
					return;
				uint count = (uint)System.Math.Min(System.Math.Max(req.param1, 1), (int)used.StackCount);
				used.StackCount -= count;
				if (used.StackCount == 0)
					player.Items.Remove(used);
				connection.Send(RemoveItemAck(used, (int)count, fcE_CHANGE_ITEM_REASON.REMOVE_USE));
				CountQuests(player, "UseRandomBox", (int)count);
				foreach (RandomGroupRow row in group)
				{
					int amount = row.Count * (int)count;
					if (row.Type == "Gold")
						player.GoldReward += amount;
					else if (row.Type == "Carat")
						player.CaratReward += amount;
					else if (row.Type == "Item")
					{
						Item item = new Item(GameState.Instance.NewUid(), row.Value, player.HeroNo);
						item.StackCount = (uint)amount;
						player.Items.Add(item);
						connection.Send(UseAddItemAck(item, fcE_CHANGE_ITEM_REASON.ADD_USE));
					}
				}
				connection.Send(AdditoryInfoAck(player));
				fcPacket_UseItemAck ack = new fcPacket_UseItemAck();
				RandomGroupRow first = group[0];
				ack.attach_type = (byte)(first.Type == "Gold" ? fcE_REWARD_TYPE.Gold : first.Type == "Carat" ? fcE_REWARD_TYPE.CaratReward : fcE_REWARD_TYPE.Item);
				ack.attach_value = (uint)first.Value;
				ack.attach_cnt = (uint)(first.Count * (int)count);
				ack.reason = (int)fcE_CHANGE_ITEM_REASON.ADD_USE;
				connection.Send(new AckWriter(ack, fcPacketType.Packet_UseItemAck)
					.Put(ack.tmp1).Put(ack.attach_type).Put(ack.attach_value).Put(ack.attach_cnt).Put(ack.reason).Bytes());
			}
		}
	}
}
