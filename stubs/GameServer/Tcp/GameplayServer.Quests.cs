// Stand-in for the game server's answers to the requests of the jobs: quests, rewards, events, options, tutorial, account, admin.
using System.Collections.Generic;

namespace GameServer
{
	public partial class GameplayServer
	{
		private void HandleQuests()
		{
			Handle(fcPacketType.Packet_GetQuestListReq, GetQuestList);
			Handle(fcPacketType.Packet_RewardQuestReq, RewardQuest);
			Handle(fcPacketType.Packet_UseCouponReq, UseCoupon);
			Handle(fcPacketType.Packet_AdminCommandReq, AdminCommand);
		}

		// GetQuestListReq → GetQuestListAck pages of at most 10 quests (start on the first, end on the last).
		private void GetQuestList(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			List<QuestInfo> quests = new List<QuestInfo>();
			lock (GameState.Instance.Sync)
			{
				foreach (KeyValuePair<int, QuestProgress> quest in player.Quests)
				{
					QuestInfo info = new QuestInfo();
					info.quest_key = quest.Key;
					info.count = quest.Value.Count;
					info.reward_step = quest.Value.RewardStep;
					quests.Add(info);
				}
			}
			int sent = 0;
			do
			{
				fcPacket_GetQuestListAck ack = new fcPacket_GetQuestListAck();
				ack.start = sent == 0;
				ack.quest_count = System.Math.Min(10, quests.Count - sent);
				ack.end = sent + ack.quest_count >= quests.Count;
				AckWriter writer = new AckWriter(ack, fcPacketType.Packet_GetQuestListAck)
					.Put(ack.tmp1).Put(ack.start).Put(ack.end).Put(ack.quest_count);
				for (int i = 0; i < 10; i++)
				{
					QuestInfo info = i < ack.quest_count ? quests[sent + i] : new QuestInfo();
					writer.Put(s => info.Serialize(ref s));
				}
				connection.Send(writer.Bytes());
				sent += ack.quest_count;
			}
			while (sent < quests.Count);
		}

		// RewardQuestReq → the next step's reward (the first of its random group: gold or carat),
		// GetPlayerAdditoryInfoAck with the new currency, then RewardQuestAck with the step now taken.
		private void RewardQuest(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_RewardQuestReq req = new fcPacket_RewardQuestReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.quest_key = reader.Get(req.quest_key);
			req.count = reader.Get(req.count);
			req.reward_step = reader.Get(req.reward_step);

			fcPacket_RewardQuestAck ack = new fcPacket_RewardQuestAck();
			lock (GameState.Instance.Sync)
			{
				QuestProgress progress;
				if (!player.Quests.TryGetValue(req.quest_key, out progress) || progress.RewardStep != req.reward_step)
					return;
				progress.RewardStep++;
				GroupReward reward = GameState.Instance.GroupRewardOne(GameState.Instance.QuestGroupKey(req.quest_key, progress.RewardStep));
				if (reward != null && reward.Type == "Gold")
					player.GoldReward += reward.Count;
				else if (reward != null && reward.Type == "Carat")
					player.CaratReward += reward.Count;
				ack.quest_key = req.quest_key;
				ack.reward_step = progress.RewardStep;
				connection.Send(AdditoryInfoAck(player));
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_RewardQuestAck)
				.Put(ack.tmp1).Put(ack.quest_key).Put(ack.reward_step).Bytes());
		}

		// UseCouponReq → an issued coupon gives its reward group's first reward once per player
		// (GetPlayerAdditoryInfoAck), then UseCouponAck: succes, coupon_invalid or coupon_already_used.
		private void UseCoupon(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_UseCouponReq req = new fcPacket_UseCouponReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.coupon_id = reader.Get(req.coupon_id);

			string code = Text.Decoded(req.coupon_id);
			fcPacket_UseCouponAck ack = new fcPacket_UseCouponAck();
			lock (GameState.Instance.Sync)
			{
				int groupKey = GameState.Instance.CouponGroupKey(code);
				if (groupKey == 0)
					ack.result = (byte)fcPacket_UseCouponAck.result_type.coupon_invalid;
				else if (player.UsedCoupons.Contains(code))
					ack.result = (byte)fcPacket_UseCouponAck.result_type.coupon_already_used;
				else
				{
					player.UsedCoupons.Add(code);
					GroupReward reward = GameState.Instance.GroupRewardOne(groupKey);
					if (reward != null && reward.Type == "Gold")
						player.GoldReward += reward.Count;
					else if (reward != null && reward.Type == "Carat")
						player.CaratReward += reward.Count;
					connection.Send(AdditoryInfoAck(player));
				}
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_UseCouponAck).Put(ack.tmp1).Put(ack.result).Bytes());
		}

		// AdminCommandReq (no ack): gold and carat add the amount (value_int32) to the reward
		// currency, plevel sets the player's level (value_int16); GetPlayerAdditoryInfoAck follows.
		private void AdminCommand(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_AdminCommandReq req = new fcPacket_AdminCommandReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.adminType = reader.Get(req.adminType);
			req.value_int8 = reader.Get(req.value_int8);
			req.value_int16 = reader.Get(req.value_int16);
			req.value_int32 = reader.Get(req.value_int32);
			req.value_int64 = reader.Get(req.value_int64);

			lock (GameState.Instance.Sync)
			{
				fcE_ADMIN_COMMAND command = (fcE_ADMIN_COMMAND)req.adminType;
				if (command == fcE_ADMIN_COMMAND.gold)
					player.GoldReward += req.value_int32;
				else if (command == fcE_ADMIN_COMMAND.carat)
					player.CaratReward += req.value_int32;
				else if (command == fcE_ADMIN_COMMAND.plevel)
					player.Level = (ushort)req.value_int16;
				else
					return;
				connection.Send(AdditoryInfoAck(player));
			}
		}
	}
}
