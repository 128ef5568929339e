// Stand-in for the game server's answers to the requests of the jobs: stage skips, the training zone and stamina.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class GameplayServer
	{
		private void HandleStages()
		{
			Handle(fcPacketType.Packet_GetLatestActivityReq, (c, f) => { if (c.Player != null) c.Send(LatestActivityListAck(c.Player)); });
			Handle(fcPacketType.Packet_SkipMissionReq, SkipMission);
			Handle(fcPacketType.Packet_PurchaseSkipCntReq, PurchaseSkipCount);
			Handle(fcPacketType.Packet_BattleRecordInitReq, BattleRecordInit);
			Handle(fcPacketType.Packet_ReceiveStaminaReq, ReceiveStamina);
			Handle(fcPacketType.Packet_SetTrainingzoneHeroInfoReq, SetTrainingzoneHeroInfo);
			Handle(fcPacketType.Packet_AddMonsterTrainingzoneReq, AddMonsterTrainingzone);
			Handle(fcPacketType.Packet_EnterTrainingzoneReq, EnterTrainingzone);
		}

		// At entry: the player's stamina of every type (GetLatestActivityListAck) and battle records
		// (GetPlayerBattleRecordAck, 60 a page; the treasure missions' always, their plays come from the
		// VIP level). Called with the state locked.
		private static void SendStageInfo(Connection connection, Player player)
		{
			connection.Send(LatestActivityListAck(player));
			foreach (Dictionary<string, string> row in GameState.SheetRows("Mission"))
				if (row["SubMissionType"].Trim() == "Treasure")
					Record(player, int.Parse(row["Key"]));
			List<BattleRecordInfo> records = new List<BattleRecordInfo>();
			foreach (KeyValuePair<int, StageRecord> r in player.StageRecords)
				records.Add(new BattleRecordInfo { mission_key = r.Key, grade = r.Value.Grade, play_count = r.Value.PlayCount, init_count = r.Value.InitCount });
			int index = 0;
			do
			{
				fcPacket_GetPlayerBattleRecordAck ack = new fcPacket_GetPlayerBattleRecordAck();
				int count = Math.Min(records.Count - index, ack.record_info.Length);
				AckWriter writer = new AckWriter(ack, fcPacketType.Packet_GetPlayerBattleRecordAck).Put(ack.tmp1);
				for (int i = 0; i < ack.record_info.Length; i++)
				{
					BattleRecordInfo info = i < count ? records[index + i] : new BattleRecordInfo();
					writer.Put(s => info.Serialize(ref s));
				}
				ack.start = index == 0;
				index += count;
				ack.end = index >= records.Count;
				connection.Send(writer.Put((byte)count).Put(ack.refresh_day).Put(ack.start).Put(ack.end).Bytes());
			}
			while (index < records.Count);
		}

		// The player's record of a mission; one never played has no grade and all its plays.
		private static StageRecord Record(Player player, int mission)
		{
			StageRecord record;
			if (!player.StageRecords.TryGetValue(mission, out record))
			{
				record = new StageRecord { PlayCount = MaxPlays(player, mission) };
				player.StageRecords[mission] = record;
			}
			return record;
		}

		// A mission's plays a day: its MaxClearCount; a treasure mission's, the VIP level's GoblinDungeon right.
		private static int MaxPlays(Player player, int mission)
		{
			Dictionary<string, string> row = GameState.SheetRow("Mission", mission);
			Dictionary<string, string> right = GameState.VipRight(GameState.VipLevel(player), "GoblinDungeon");
			return int.Parse(row["SubMissionType"].Trim() == "Treasure" && right != null ? right["Param1"] : row["MaxClearCount"]);
		}

		private static byte[] LatestActivityListAck(Player player)
		{
			fcPacket_GetLatestActivityListAck ack = new fcPacket_GetLatestActivityListAck();
			AckWriter writer = new AckWriter(ack, fcPacketType.Packet_GetLatestActivityListAck).Put(ack.tmp1);
			lock (GameState.Instance.Sync)
			{
				for (int i = 0; i < ack.info.Length; i++)
				{
					ActivityInfo info = i + 1 < (int)fcE_STAMINA_TYPE.Count ? Activity(player, (fcE_STAMINA_TYPE)(i + 1)) : new ActivityInfo();
					writer.Put(s => info.Serialize(ref s));
				}
			}
			return writer.Put((byte)((int)fcE_STAMINA_TYPE.Count - 1)).Bytes();
		}

		private static byte[] LatestActivityAck(Player player, fcE_STAMINA_TYPE type)
		{
			fcPacket_GetLatestActivityAck ack = new fcPacket_GetLatestActivityAck();
			ActivityInfo info = Activity(player, type);
			return new AckWriter(ack, fcPacketType.Packet_GetLatestActivityAck).Put(ack.tmp1).Put(s => info.Serialize(ref s)).Bytes();
		}

		// A stamina type as the client gets it: the value now and the seconds to the next point.
		private static ActivityInfo Activity(Player player, fcE_STAMINA_TYPE type)
		{
			int t = (int)type;
			int[] info = GameState.StaminaInfo(type);
			DateTime now = DateTime.Now;
			if (player.StaminaTime[t] == default(DateTime))
			{
				// A new player starts full.
				player.Stamina[t] = info[0];
				player.StaminaTime[t] = now;
			}
			// One point every recovery time up to the maximum; the clock restarts when full.
			if (info[1] > 0 && player.Stamina[t] < info[0])
			{
				int gained = (int)((now - player.StaminaTime[t]).TotalSeconds / info[1]);
				player.Stamina[t] = Math.Min(info[0], player.Stamina[t] + gained);
				player.StaminaTime[t] = player.StaminaTime[t].AddSeconds(gained * info[1]);
			}
			if (player.Stamina[t] >= info[0])
				player.StaminaTime[t] = now;
			return new ActivityInfo
			{
				activity_type = t,
				activity = player.Stamina[t],
				activity_purchase_count = player.StaminaPurchases[t],
				next_activity_update_second = info[1] > 0 ? info[1] - (int)(now - player.StaminaTime[t]).TotalSeconds : 0,
			};
		}

		// The missions that share a mission's plays: those of its ClearCountGroupKey (none without one).
		private static List<int> PlayGroup(Dictionary<string, string> mission)
		{
			List<int> keys = new List<int>();
			if (int.Parse(mission["ClearCountGroupKey"]) > 0)
				foreach (Dictionary<string, string> row in GameState.SheetRows("Mission"))
					if (row["ClearCountGroupKey"].Trim() == mission["ClearCountGroupKey"].Trim())
						keys.Add(int.Parse(row["Key"]));
			return keys;
		}

		// A play (a clear or a skip) of a mission with a group: each mission of the group has one play
		// less (UpdatePlayerBattleRecordPlayCountAck).
		private static void CountPlay(Player player, List<byte[]> packets, Dictionary<string, string> mission)
		{
			fcPacket_UpdatePlayerBattleRecordPlayCountAck plays = new fcPacket_UpdatePlayerBattleRecordPlayCountAck();
			int count = 0, left = 0;
			foreach (int key in PlayGroup(mission))
			{
				left = --Record(player, key).PlayCount;
				if (count < plays.mission_key.Length)
					plays.mission_key[count++] = key;
			}
			if (count > 0)
				packets.Add(new AckWriter(plays, fcPacketType.Packet_UpdatePlayerBattleRecordPlayCountAck)
					.Put(plays.tmp1).Put(plays.mission_key).Put((byte)count).Put(left).Bytes());
		}

		// SkipMissionReq (one run; skip_count 0 for a single skip, else the run's number in a
		// series of skips, which the client asks for one by one, from the VIP level whose
		// SkipCardUse10 is on) of a mission cleared with grade B or better → the run costs a skip
		// ticket (or, without one, the PurchaseSkipCost in carats) and the mission's stamina, and
		// brings its rewards: the ticket's RemoveItemAck, the stamina (GetLatestActivityAck), the plays
		// left (CountPlay), the rewards (MissionRewards: BattleRewardListAck (SKIP, with the run's
		// number), BattleRewardExpAck, the player's currency, the hero's level and experience) and
		// UpdatePlayerLevelAndExpAck, which lets the result show.
		private void SkipMission(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_SkipMissionReq req = new fcPacket_SkipMissionReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.mission_key = reader.Get(req.mission_key);
			req.skip_count = reader.Get(req.skip_count);

			List<byte[]> packets = new List<byte[]>();
			lock (GameState.Instance.Sync)
			{
				Dictionary<string, string> mission = GameState.SheetRow("Mission", req.mission_key);
				StageRecord record;
				if (mission == null || !player.StageRecords.TryGetValue(req.mission_key, out record) || record.Grade < (byte)fcE_MISSION_CLEAR_GRADE.B)
					return;
				fcE_STAMINA_TYPE staminaType = fcDataType.GetStaminaType(mission["StaminaType"]);
				int staminaCost = int.Parse(mission["StaminaValue"]);
				bool counted = PlayGroup(mission).Count > 0;
				int ticketKey = int.Parse(GameState.OtherDataListRow("GamePointType", "Skip")["Param2"]);
				Item ticket = player.Items.Find(i => i.Key == ticketKey);
				int caratCost = ticket == null ? GameState.Instance.OtherDataInt("PurchaseSkipCost") : 0;
				if (Activity(player, staminaType).activity < staminaCost || (counted && record.PlayCount <= 0)
					|| player.CaratReward + player.CaratPurchase < caratCost
					|| (req.skip_count > 0 && GameState.VipLevel(player) < GameState.VipTrueLevel("SkipCardUse10")))
					return;

				if (ticket != null)
				{
					ticket.StackCount -= 1;
					if (ticket.StackCount == 0)
						player.Items.Remove(ticket);
					packets.Add(RemoveItemAck(ticket, 1, fcE_CHANGE_ITEM_REASON.REMOVE_USE));
				}
				ShopPay(player, "Carat", caratCost);
				if (staminaCost > 0)
				{
					player.Stamina[(int)staminaType] -= staminaCost;
					packets.Add(LatestActivityAck(player, staminaType));
				}
				CountPlay(player, packets, mission);

				fcPacket_BattleRewardListAck rewards = new fcPacket_BattleRewardListAck();
				rewards.reward_type = (byte)BATTLE_REWARD_TYPE.SKIP;
				rewards.clear_grade = record.Grade;
				rewards.skip_count = req.skip_count;
				MissionRewards(player, packets, mission, rewards);
				fcPacket_UpdatePlayerLevelAndExpAck level = new fcPacket_UpdatePlayerLevelAndExpAck();
				packets.Add(new AckWriter(level, fcPacketType.Packet_UpdatePlayerLevelAndExpAck)
					.Put(level.tmp1).Put(player.Level).Put(player.Exp).Bytes());
			}
			foreach (byte[] packet in packets)
				connection.Send(packet);
		}

		// PurchaseSkipCntReq → the tickets for PurchaseSkipCost carats each: AddItemAck with the
		// whole stack (ADD_PURCHASE) and the player's carats (GetPlayerAdditoryInfoAck).
		private void PurchaseSkipCount(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_PurchaseSkipCntReq req = new fcPacket_PurchaseSkipCntReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.expand_skip_cnt = reader.Get(req.expand_skip_cnt);

			List<byte[]> packets = new List<byte[]>();
			lock (GameState.Instance.Sync)
			{
				int cost = req.expand_skip_cnt * GameState.Instance.OtherDataInt("PurchaseSkipCost");
				if (player.CaratReward + player.CaratPurchase < cost)
					return;
				ShopPay(player, "Carat", cost);
				int ticketKey = int.Parse(GameState.OtherDataListRow("GamePointType", "Skip")["Param2"]);
				Item ticket = player.Items.Find(i => i.Key == ticketKey);
				if (ticket == null)
				{
					ticket = new Item(GameState.Instance.NewUid(), ticketKey, 0) { StackCount = 0 };
					player.Items.Add(ticket);
				}
				ticket.StackCount += req.expand_skip_cnt;

				fcPacket_AddItemAck ack = new fcPacket_AddItemAck();
				ack.item = ticket.Property();
				ack.reason = (byte)fcE_CHANGE_ITEM_REASON.ADD_PURCHASE;
				packets.Add(new AckWriter(ack, fcPacketType.Packet_AddItemAck)
					.Put(ack.tmp1).Put(s => ack.item.Serialize(ref s)).Put(ack.reason).Bytes());
				packets.Add(AdditoryInfoAck(player));
			}
			foreach (byte[] packet in packets)
				connection.Send(packet);
		}

		// BattleRecordInitReq (a mission, the inits bought) → within the VIP level's
		// NormalMissionInitRight, for the MissionInitCost carats of each (the mission's sub type, a daily
		// dungeon's group, else All's; past the last count its last price), the missions of its group
		// get their plays back: the carats (GetPlayerAdditoryInfoAck) and
		// UpdatePlayerBattleRecordInitCountAck with the inits and the plays. Else no answer.
		private void BattleRecordInit(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_BattleRecordInitReq req = new fcPacket_BattleRecordInitReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.mission_key = reader.Get(req.mission_key);
			req.add_init_count = reader.Get(req.add_init_count);

			lock (GameState.Instance.Sync)
			{
				Dictionary<string, string> mission = GameState.SheetRow("Mission", req.mission_key);
				Dictionary<string, string> right = GameState.VipRight(GameState.VipLevel(player), "NormalMissionInitRight");
				if (mission == null || PlayGroup(mission).Count == 0 || right == null || req.add_init_count <= 0)
					return;
				StageRecord record = Record(player, req.mission_key);
				string sub = mission["SubMissionType"].Trim();
				string group = sub == "DailyDungeon" ? mission["ClearCountGroupKey"].Trim() : "0";
				List<Dictionary<string, string>> costs = GameState.SheetRows("OtherDataList").FindAll(r => r["Type"].Trim() == "MissionInitCost" && r["Param1"].Trim() == sub && r["Param2"].Trim() == group);
				if (costs.Count == 0)
					costs = GameState.SheetRows("OtherDataList").FindAll(r => r["Type"].Trim() == "MissionInitCost" && r["Param1"].Trim() == "All");
				int cost = 0;
				for (int i = 1; i <= req.add_init_count; i++)
					cost += int.Parse((costs.Find(r => r["Param3"].Trim() == (record.InitCount + i).ToString()) ?? costs[costs.Count - 1])["Param4"]);
				if (record.InitCount + req.add_init_count > int.Parse(right["Param1"]) || !ShopPay(player, "Carat", cost))
					return;
				fcPacket_UpdatePlayerBattleRecordInitCountAck ack = new fcPacket_UpdatePlayerBattleRecordInitCountAck();
				int inits = record.InitCount + req.add_init_count;
				foreach (int key in PlayGroup(mission))
				{
					StageRecord r = Record(player, key);
					r.InitCount = inits;
					r.PlayCount = MaxPlays(player, key);
					if (ack.info_count < ack.mission_key.Length)
						ack.mission_key[ack.info_count++] = key;
				}
				ack.init_count = record.InitCount;
				ack.play_count = record.PlayCount;
				connection.Send(AdditoryInfoAck(player));
				connection.Send(new AckWriter(ack, fcPacketType.Packet_UpdatePlayerBattleRecordInitCountAck)
					.Put(ack.tmp1).Put(ack.mission_key).Put(ack.info_count).Put(ack.play_count).Put(ack.init_count).Bytes());
			}
		}

		// ReceiveStaminaReq → the DailyStaminaTime row whose hours hold the hour now (from Param1, for
		// Param3 hours) gives its stamina (Param2) to the normal stamina once a day: the stamina
		// (GetLatestActivityAck), the row taken (GetPlayerExpandableInfoAck: the day and its hour, as
		// the client keys it) and ReceiveStaminaAck. Outside the hours or taken: no answer.
		private void ReceiveStamina(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			DateTime now = DateTime.UtcNow;
			lock (GameState.Instance.Sync)
			{
				Dictionary<string, string> row = GameState.SheetRows("OtherDataList").Find(r => r["Type"].Trim() == "DailyStaminaTime"
					&& now.Hour >= int.Parse(r["Param1"]) && now.Hour < int.Parse(r["Param1"]) + int.Parse(r["Param3"]));
				int taken = row != null ? int.Parse(now.ToString("yyyyMMdd") + row["Param1"].Trim()) : 0;
				if (row == null || player.LastReceivedStamina == taken)
					return;
				player.LastReceivedStamina = taken;
				fcPacket_ReceiveStaminaAck ack = new fcPacket_ReceiveStaminaAck();
				ack.add_stamina = int.Parse(row["Param2"]);
				ack.ret_stamina = Activity(player, fcE_STAMINA_TYPE.Normal).activity + ack.add_stamina;
				player.Stamina[(int)fcE_STAMINA_TYPE.Normal] = ack.ret_stamina;
				connection.Send(LatestActivityAck(player, fcE_STAMINA_TYPE.Normal));
				connection.Send(ExpandableInfoAck(player));
				connection.Send(new AckWriter(ack, fcPacketType.Packet_ReceiveStaminaAck).Put(ack.tmp1).Put(ack.add_stamina).Put(ack.ret_stamina).Bytes());
			}
		}

		// A training zone's session: the player who starts it is its host (SetTrainingzoneHostUidAck
		// with the hero's battle id 1) and the hero stands in the red team (SetTrainingzoneHeroInfoAck),
		// no kill score set and no kills yet.
		private void StartTrainingZone(Connection connection)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			lock (GameState.Instance.Sync)
			{
				if (!TrainingZone(player))
					return;
				player.TrainingHost = player;
				player.TrainingTeam = 10; // fcE_TrainingZoneTeam_Type.Red
				player.TrainingKillScore = 0;
				Array.Clear(player.TrainingKills, 0, player.TrainingKills.Length);
			}
			fcPacket_SetTrainingzoneHostUidAck host = new fcPacket_SetTrainingzoneHostUidAck();
			host.host_uid = 1;
			connection.Send(new AckWriter(host, fcPacketType.Packet_SetTrainingzoneHostUidAck).Put(host.tmp1).Put(host.host_uid).Bytes());
			TrainingzoneHeroInfoData red = new TrainingzoneHeroInfoData();
			red.battle_uid = 1;
			red.team_id = (short)player.TrainingTeam;
			connection.Send(TrainingzoneHeroInfoAck(new[] { red }, true, true));
		}

		private static bool TrainingZone(Player player)
		{
			Dictionary<string, string> mission = player.BattleMission != 0 ? GameState.SheetRow("Mission", player.BattleMission) : null;
			return mission != null && mission["MissionType"] == "TrainingZone";
		}

		// In a training zone a character that a hero brings down counts for that hero's team (red,
		// blue; an observer's count for none) and the battle goes on, with no clear:
		// NotifyUpdateTeamScoreAck with the two teams' kills and, once a team's kills reach the kill
		// score the host applied, that team as the winner; the round is then over and the kills stay
		// until the host applies the settings again.
		private static void TrainingZoneKill(Player player, Player killer, List<byte[]> packets)
		{
			int team = killer.TrainingTeam - 10;
			if (!TrainingZone(player) || team < 0 || team > 1 || TrainingZoneWinner(player) != 0)
				return;
			player.TrainingKills[team]++;
			packets.Add(TeamScoreAck(player.TrainingKills, TrainingZoneWinner(player)));
		}

		// The team whose kills have reached the kill score (0: none).
		private static int TrainingZoneWinner(Player player)
		{
			for (int team = 0; team < player.TrainingKills.Length; team++)
				if (player.TrainingKillScore > 0 && player.TrainingKills[team] >= player.TrainingKillScore)
					return 10 + team;
			return 0;
		}

		private static byte[] TeamScoreAck(int[] kills, int winner)
		{
			fcPacket_NotifyUpdateTeamScoreAck ack = new fcPacket_NotifyUpdateTeamScoreAck();
			ack.win_team_id = winner;
			ack.is_process_score = winner != 0;
			return new AckWriter(ack, fcPacketType.Packet_NotifyUpdateTeamScoreAck).Put(ack.tmp1)
				.Put(kills[0]).Put(kills[1]).Put(ack.win_team_id).Put(ack.is_process_score).Bytes();
		}

		private static byte[] TrainingzoneHeroInfoAck(TrainingzoneHeroInfoData[] list, bool start, bool end)
		{
			fcPacket_SetTrainingzoneHeroInfoAck ack = new fcPacket_SetTrainingzoneHeroInfoAck();
			AckWriter writer = new AckWriter(ack, fcPacketType.Packet_SetTrainingzoneHeroInfoAck).Put(ack.tmp1);
			for (int i = 0; i < ack.info_list.Length; i++)
			{
				TrainingzoneHeroInfoData info = i < list.Length ? list[i] : new TrainingzoneHeroInfoData();
				writer.Put(s => info.Serialize(ref s));
			}
			return writer.Put((byte)list.Length).Put(start).Put(end).Bytes();
		}

		// SetTrainingzoneHeroInfoReq (the host's teams, ten heroes a packet, and the kill score) → the
		// same teams in SetTrainingzoneHeroInfoAck to the session (and to the other players of its
		// zone: TrainingTeamsToMembers); each player's team and the kill score are kept and the
		// first packet starts a new round: no kills (NotifyUpdateTeamScoreAck).
		private void SetTrainingzoneHeroInfo(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_SetTrainingzoneHeroInfoReq req = new fcPacket_SetTrainingzoneHeroInfoReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			for (int i = 0; i < req.info_list.Length; i++)
			{
				req.info_list[i] = new TrainingzoneHeroInfoData();
				req.info_list[i].battle_uid = reader.Get(req.info_list[i].battle_uid);
				req.info_list[i].team_id = reader.Get(req.info_list[i].team_id);
			}
			req.info_count = reader.Get(req.info_count);
			req.kill_count = reader.Get(req.kill_count);
			req.is_start = reader.Get(req.is_start);
			req.is_end = reader.Get(req.is_end);
			TrainingzoneHeroInfoData[] list = new TrainingzoneHeroInfoData[Math.Min(req.info_count, req.info_list.Length)];
			Array.Copy(req.info_list, list, list.Length);
			byte[] score;
			lock (GameState.Instance.Sync)
			{
				Player fighter;
				foreach (TrainingzoneHeroInfoData info in list)
					if (player.BattleFighters.TryGetValue(info.battle_uid, out fighter))
						fighter.TrainingTeam = info.team_id;
				if (req.is_start)
				{
					player.TrainingKillScore = req.kill_count;
					Array.Clear(player.TrainingKills, 0, player.TrainingKills.Length);
				}
				score = TeamScoreAck(player.TrainingKills, 0);
			}
			connection.Send(TrainingzoneHeroInfoAck(list, req.is_start, req.is_end));
			if (req.is_start)
				connection.Send(score);
			TrainingTeamsToMembers(player, list, req.kill_count, req.is_start, req.is_end);
		}

		// AddMonsterTrainingzoneReq → the monster (its Character row) joins the battle in the
		// monsters' team (fcE_TrainingZoneTeam_Type.Monster, 1) at the sector's spawn: CharacterListAck.
		private void AddMonsterTrainingzone(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_AddMonsterTrainingzoneReq req = new fcPacket_AddMonsterTrainingzoneReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.monster_key = reader.Get(req.monster_key);

			CharacterBattleInfo info;
			lock (GameState.Instance.Sync)
			{
				if (player.BattleMission == 0)
					return;
				StageCharacter monster = GameState.Character(req.monster_key);
				float[] spawn = GameState.SectorSpawn(player.BattleMission, 1);
				monster.X = spawn[0];
				monster.Z = spawn[1] + 5f;
				monster.DirZ = -1f;
				int id = 100;
				foreach (int key in player.BattleCharacters.Keys)
					id = Math.Max(id, key);
				info = BattleInfo(++id, monster, 1);
				player.BattleCharacters[id] = monster;
				player.BattleHp[id] = info.hp;
			}
			fcPacket_CharacterListAck list = new fcPacket_CharacterListAck();
			AckWriter writer = new AckWriter(list, fcPacketType.Packet_CharacterListAck).Put(list.tmp1);
			for (int i = 0; i < 5; i++)
			{
				CharacterBattleInfo c = i == 0 ? info : new CharacterBattleInfo();
				writer.Put(s => c.Serialize(ref s));
			}
			connection.Send(writer.Put((byte)1).Bytes());
		}
	}
}
