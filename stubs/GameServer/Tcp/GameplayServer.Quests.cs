// Stand-in for the game server's answers to the requests of the jobs: quests, rewards, events, options, tutorial, account, admin.
using System.Collections.Generic;

namespace GameServer
{
	public partial class GameplayServer
	{
		private static GameplayServer _quests_server;

		private void HandleQuests()
		{
			_quests_server = this;
			Handle(fcPacketType.Packet_GetQuestListReq, GetQuestList);
			Handle(fcPacketType.Packet_RewardQuestReq, RewardQuest);
			Handle(fcPacketType.Packet_UseCouponReq, UseCoupon);
			Handle(fcPacketType.Packet_AdminCommandReq, AdminCommand);
			Handle(fcPacketType.Packet_AttendanceReceiveReq, AttendanceReceive);
			Handle(fcPacketType.Packet_UpdatePlayerTimeAttendReq, (c, f) => { if (c.Player != null) c.Send(PlayTimeAttendAck(c.Player)); });
		}

		// Sends to the game link of the player when it is online.
		private static void SendToPlayer(Player player, byte[] packet)
		{
			GameplayServer server = _quests_server;
			if (server == null)
				return;
			foreach (Connection connection in server.Connections())
			{
				if (connection.Player == player)
					connection.Send(packet);
			}
		}

		// What the player did that the quests of the type (Quest sheet) count: each step it reaches is
		// told to its client (CompleteQuestAck, steps numbered from 0).
		private static void CountQuests(Player player, string type, int amount)
		{
			lock (GameState.Instance.Sync)
			{
				foreach (int key in GameState.Instance.QuestKeys(type))
				{
					player.CountQuest(key, 0);
					int before = player.Quests[key].Count;
					player.CountQuest(key, amount);
					List<int> values = GameState.Instance.QuestValues(key);
					for (int step = 0; step < values.Count; step++)
					{
						if (before < values[step] && values[step] <= before + amount)
						{
							fcPacket_CompleteQuestAck ack = new fcPacket_CompleteQuestAck();
							ack.quest_key = key;
							ack.step = step;
							SendToPlayer(player, new AckWriter(ack, fcPacketType.Packet_CompleteQuestAck).Put(ack.tmp1).Put(ack.quest_key).Put(ack.step).Bytes());
						}
					}
				}
			}
		}

		// The first reward of a random group (gold or carat) goes to the player's reward currency.
		private static void GiveGroupReward(Player player, int groupKey)
		{
			GroupReward reward = GameState.Instance.GroupRewardOne(groupKey);
			if (reward != null && reward.Type == "Gold")
				player.GoldReward += reward.Count;
			else if (reward != null && reward.Type == "Carat")
				player.CaratReward += reward.Count;
		}

		// What the game server pushes at entry for these jobs: the attendance, the events active now.
		private static void SendQuestsEntryInfo(Connection connection, Player player)
		{
			connection.Send(AttendanceAck(player, "Nomal"));
			SortedDictionary<int, int> days = new SortedDictionary<int, int>();
			Attendance first = player.AttendanceOf("New");
			if (GameState.Instance.AttendanceTable("New", days) != 0 && (first.Days < days.Count || first.TakenToday))
				connection.Send(AttendanceAck(player, "New"));
			List<int[]> events = GameState.Instance.ActiveEvents();
			int sent = 0;
			do
			{
				fcPacket_GetActiveEventsAck ack = new fcPacket_GetActiveEventsAck();
				ack.start = sent == 0;
				ack.event_composition_count = System.Math.Min(ack.event_compositions.Length, events.Count - sent);
				ack.end = sent + ack.event_composition_count >= events.Count;
				for (int i = 0; i < ack.event_composition_count; i++)
				{
					int[] e = events[sent + i];
					ack.event_compositions[i].no = e[0];
					ack.event_compositions[i].type = (short)e[1];
					ack.event_compositions[i].rewards[0].type = (short)e[2];
					ack.event_compositions[i].rewards[0].values[0] = e[3];
					ack.event_compositions[i].rewards[0].count = e[4];
				}
				AckWriter writer = new AckWriter(ack, fcPacketType.Packet_GetActiveEventsAck)
					.Put(ack.tmp1).Put(ack.start).Put(ack.end).Put(ack.event_composition_count);
				foreach (EventComposition composition in ack.event_compositions)
					writer.Put(st => composition.Serialize(ref st));
				connection.Send(writer.Bytes());
				sent += ack.event_composition_count;
			}
			while (sent < events.Count);
		}

		// EventDataInfoAck: an attendance table of the type (monthly, new player), today's day (the days
		// taken, one more until today's is taken) and whether today's was taken; at entry and after each taking.
		private static byte[] AttendanceAck(Player player, string type)
		{
			Attendance attendance = player.AttendanceOf(type);
			fcPacket_EventDataInfoAck ack = new fcPacket_EventDataInfoAck();
			ack.attendance_key = (short)GameState.Instance.AttendanceTable(type, new SortedDictionary<int, int>());
			ack.attendance_count = (byte)(attendance.Days + (attendance.TakenToday ? 0 : 1));
			ack.today_received = (byte)(attendance.TakenToday ? 1 : 0);
			return new AckWriter(ack, fcPacketType.Packet_EventDataInfoAck)
				.Put(ack.tmp1).Put(ack.attendance_key).Put(ack.attendance_count).Put(ack.today_received).Bytes();
		}

		// UpdatePlayerTimeAttendAck: the play-time table, the step taken last, the step to take next
		// (the last step once all are taken) and the seconds of play still needed for it.
		private static byte[] PlayTimeAttendAck(Player player)
		{
			SortedDictionary<int, int> steps = new SortedDictionary<int, int>();
			fcPacket_UpdatePlayerTimeAttendAck ack = new fcPacket_UpdatePlayerTimeAttendAck();
			lock (GameState.Instance.Sync)
			{
				ack.attendance_key = (short)GameState.Instance.AttendanceTable("PlayTime", steps);
				int next = player.PlayTimeTaken;
				foreach (int time in steps.Keys)
					if (time > player.PlayTimeTaken)
					{
						next = time;
						break;
					}
				ack.received_count = (byte)player.PlayTimeTaken;
				ack.receive_count = (byte)next;
				double played = (System.DateTime.UtcNow - player.PlayingSince).TotalSeconds;
				ack.connect_time = next == player.PlayTimeTaken ? 0 : (int)System.Math.Max(0, next * 60 - played);
			}
			return new AckWriter(ack, fcPacketType.Packet_UpdatePlayerTimeAttendAck)
				.Put(ack.tmp1).Put(ack.attendance_key).Put(ack.received_count).Put(ack.receive_count).Put(ack.connect_time).Bytes();
		}

		// AttendanceReceiveReq: monthly or new player → today's day is taken once (its reward group's first reward);
		// play time → the next step once played long enough. The new currency and state follow.
		private void AttendanceReceive(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_AttendanceReceiveReq req = new fcPacket_AttendanceReceiveReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.attend_type = reader.Get(req.attend_type);

			SortedDictionary<int, int> steps = new SortedDictionary<int, int>();
			lock (GameState.Instance.Sync)
			{
				if (req.attend_type == (byte)fcE_ATTENDANCE_STATE_TYPE.Nomal || req.attend_type == (byte)fcE_ATTENDANCE_STATE_TYPE.New)
				{
					string type = ((fcE_ATTENDANCE_STATE_TYPE)req.attend_type).ToString();
					Attendance attendance = player.AttendanceOf(type);
					GameState.Instance.AttendanceTable(type, steps);
					int group;
					if (!attendance.TakenToday && steps.TryGetValue(attendance.Days + 1, out group))
					{
						attendance.Days++;
						attendance.TakenToday = true;
						GiveGroupReward(player, group);
						connection.Send(AdditoryInfoAck(player));
					}
					connection.Send(AttendanceAck(player, type));
				}
				else if (req.attend_type == (byte)fcE_ATTENDANCE_STATE_TYPE.PlayTime)
				{
					GameState.Instance.AttendanceTable("PlayTime", steps);
					double minutes = (System.DateTime.UtcNow - player.PlayingSince).TotalMinutes;
					foreach (KeyValuePair<int, int> step in steps)
						if (step.Key > player.PlayTimeTaken)
						{
							if (minutes >= step.Key)
							{
								player.PlayTimeTaken = step.Key;
								GiveGroupReward(player, step.Value);
								connection.Send(AdditoryInfoAck(player));
							}
							break;
						}
					connection.Send(PlayTimeAttendAck(player));
				}
			}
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
				CountRewardQuests(player);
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

		// RewardQuestReq → the next step's reward (the first of its random group: gold, carat or an item (AddItemAck)),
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
				GiveGroupReward(player, GameState.Instance.QuestGroupKey(req.quest_key, progress.RewardStep));
				GiveGroupItem(connection, player, GameState.Instance.QuestGroupKey(req.quest_key, progress.RewardStep));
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
					GiveGroupReward(player, groupKey);
					connection.Send(AdditoryInfoAck(player));
				}
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_UseCouponAck).Put(ack.tmp1).Put(ack.result).Bytes());
		}

		// AdminCommandReq (no ack): gold and carat add the amount (value_int32) to the reward
		// currency, carat's second amount (value_int64) to the purchased (red) carat, plevel sets the
		// player's level (value_int16); GetPlayerAdditoryInfoAck follows.
		// The commands of the player's progress: ProgressAdmin; of the battle: BattleAdmin.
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
				{
					player.CaratReward += req.value_int32;
					player.CaratPurchase += (int)req.value_int64;
				}
				else if (command == fcE_ADMIN_COMMAND.plevel)
					player.Level = (ushort)req.value_int16;
				else if (command == fcE_ADMIN_COMMAND.present)
					AdminPresent(player, req);
				else if (!ProgressAdmin(connection, player, command, req))
				{
					BattleAdmin(connection, player, command, req);
					return;
				}
				connection.Send(AdditoryInfoAck(player));
			}
		}

		// The operator commands of the player's progress, through the grants the server makes: item (key
		// value_int32, count value_int64) into the played hero's inventory; hlevel the hero's level
		// (value_int16); skill value_int16 points (at least one) of the skill stone value_int32; vip the VIP level (value_int32: its VIPPoint row's points are made up);
		// stamina adds value_int16 to the stamina of type value_int8; guildpoint adds value_int32 to the
		// player's guild; tutorial completes the tutorial value_int32; cooltime ends the running
		// battle's skill cooldowns; reinforce, areinforce and creinforce set the level of the hero's
		// item of key value_int32 to value_int16; reset starts the player's day anew (today's
		// attendances, stamina purchases, the missions' plays and the day's quests). False for others.
		private static bool ProgressAdmin(Connection connection, Player player, fcE_ADMIN_COMMAND command, fcPacket_AdminCommandReq req)
		{
			if (command == fcE_ADMIN_COMMAND.item)
				SmithGrant(player, req.value_int32, (uint)req.value_int64);
			else if (command == fcE_ADMIN_COMMAND.hlevel)
				HeroLevelGrant(player, (ushort)req.value_int16);
			else if (command == fcE_ADMIN_COMMAND.skill)
				SkillStoneGrant(player, req.value_int32, System.Math.Max(1, (int)req.value_int16));
			else if (command == fcE_ADMIN_COMMAND.vip)
			{
				Dictionary<string, string> row = GameState.OtherDataListRow("VIPPoint", req.value_int32.ToString());
				Item points = player.Items.Find(i => i.Key == VipPointItem);
				uint have = points != null ? points.StackCount : 0;
				if (row != null && uint.Parse(row["Param2"]) > have)
					GiveVipPoints(player, uint.Parse(row["Param2"]) - have);
			}
			else if (command == fcE_ADMIN_COMMAND.stamina)
			{
				if (req.value_int8 == 0 || req.value_int8 >= (int)fcE_STAMINA_TYPE.Count)
					return true;
				Activity(player, (fcE_STAMINA_TYPE)req.value_int8);
				player.Stamina[req.value_int8] = System.Math.Max(0, player.Stamina[req.value_int8] + req.value_int16);
				connection.Send(LatestActivityAck(player, (fcE_STAMINA_TYPE)req.value_int8));
			}
			else if (command == fcE_ADMIN_COMMAND.guildpoint)
			{
				Guild guild = GameState.Instance.Guilds.Find(g => g.No == player.GuildNo);
				if (guild != null)
					guild.Point += req.value_int32;
			}
			else if (command == fcE_ADMIN_COMMAND.tutorial)
			{
				if (!player.Tutorials.Contains((uint)req.value_int32))
					player.Tutorials.Add((uint)req.value_int32);
				fcPacket_TutorialCompleteAck ack = new fcPacket_TutorialCompleteAck();
				ack.key = (uint)req.value_int32;
				connection.Send(new AckWriter(ack, fcPacketType.Packet_TutorialCompleteAck).Put(ack.tmp1).Put(ack.key).Bytes());
			}
			else if (command == fcE_ADMIN_COMMAND.cooltime)
				player.BattleSkillUsed.Clear();
			else if (command == fcE_ADMIN_COMMAND.reinforce || command == fcE_ADMIN_COMMAND.areinforce || command == fcE_ADMIN_COMMAND.creinforce)
			{
				Item item = player.ItemsOf(player.HeroNo).Find(i => i.Key == req.value_int32 && i.HeroNo == player.HeroNo);
				if (item == null)
					return true;
				item.Reinforce = (byte)req.value_int16;
				connection.Send(SmithAddItemAck(player, item, fcE_CHANGE_ITEM_REASON.ADD_ADMIN));
			}
			else if (command == fcE_ADMIN_COMMAND.reset)
			{
				foreach (Attendance attendance in player.Attendances.Values)
					attendance.TakenToday = false;
				System.Array.Clear(player.StaminaPurchases, 0, player.StaminaPurchases.Length);
				foreach (KeyValuePair<int, StageRecord> record in player.StageRecords)
				{
					record.Value.PlayCount = MaxPlays(player, record.Key);
					record.Value.InitCount = 0;
				}
				player.PurchaseDay = System.DateTime.MinValue;
			}
			else
				return false;
			return true;
		}
	}
}
