// Stand-in for the game server's answers to the requests of the jobs: stages and battle.
using System.Collections.Generic;

namespace GameServer
{
	public partial class GameplayServer
	{
		private void HandleBattle()
		{
			// The battle's start, then for a training zone its host and teams (GameplayServer.Stages.cs).
			Handle(fcPacketType.Packet_StartBattleReq, (c, f) => { StartBattle(c, f); StartTrainingZone(c); });
			Handle(fcPacketType.Packet_BattleClientStateReq, BattleClientState);
			Handle(fcPacketType.Packet_NormalAttackTargetReq, NormalAttackTarget);
			Handle(fcPacketType.Packet_UseSkillReq, UseSkill);
			Handle(fcPacketType.Packet_FinishBattleReq, FinishBattle);
			Handle(fcPacketType.Packet_UpdateDeckInfoReq, UpdateDeckInfo);
			Handle(fcPacketType.Packet_AutoTargetReq, AutoTarget);
			Handle(fcPacketType.Packet_AutoSkillReq, AutoSkill);
			Handle(fcPacketType.Packet_ResurrectionReq, Resurrection);
			Handle(fcPacketType.Packet_UsePotionReq, UsePotion);
			Handle(fcPacketType.Packet_SetBattleSpeedReq, SetBattleSpeed);
			Handle(fcPacketType.Packet_BattleScoreReq, BattleScoreAsked);
			Handle(fcPacketType.Packet_BattleZoneReturnReq, BattleZoneReturn);
			HandleWalk();
			HandleBattleTarget();
		}

		// SetBattleSpeedReq (no ack): Stop holds the battle's clock (the game's menu, a tutorial's
		// message); another speed lets a held clock run again.
		private void SetBattleSpeed(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_SetBattleSpeedReq req = new fcPacket_SetBattleSpeedReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.speed_type = reader.Get(req.speed_type);
			lock (GameState.Instance.Sync)
			{
				if (req.speed_type == (short)fcE_BATTLE_SPEED_TYPE.Stop && player.BattleTimer != null)
				{
					StopBattleClock(player);
					player.BattleHeld = true;
				}
				else if (req.speed_type != (short)fcE_BATTLE_SPEED_TYPE.Stop && player.BattleHeld)
				{
					player.BattleHeld = false;
					if (player.BattleMission != 0 && player.BattleHp[1] > 0)
						StartBattleClock(connection, player);
				}
			}
		}

		// The operator commands of the battle (from AdminCommandReq): angel gives the played hero
		// the skill stone value_int32 (AngelStoneUpdateAck; a second one raises its point); die
		// brings the hero of the running battle down (its HP to 0: GameOver).
		private static void BattleAdmin(Connection connection, Player player, fcE_ADMIN_COMMAND command, fcPacket_AdminCommandReq req)
		{
			if (command == fcE_ADMIN_COMMAND.die && player.BattleMission != 0 && player.BattleHp[1] > 0)
			{
				List<byte[]> packets = new List<byte[]>();
				Hit(player, packets, 0, 1, player.BattleHp[1], 0);
				HeroFell(connection, player, packets);
				foreach (byte[] packet in packets)
					connection.Send(packet);
			}
			if (command == fcE_ADMIN_COMMAND.angel && GameState.SheetRow("Skill", req.value_int32) != null)
			{
				SkillInfo skill;
				if (player.SkillStones.TryGetValue(req.value_int32, out skill))
					skill.point += 1;
				else
				{
					skill = new SkillInfo { skill_key = req.value_int32, level = 1, grade = 1 };
					player.SkillStones[skill.skill_key] = skill;
				}
				fcPacket_AngelStoneUpdateAck ack = new fcPacket_AngelStoneUpdateAck();
				connection.Send(new AckWriter(ack, fcPacketType.Packet_AngelStoneUpdateAck).Put(ack.tmp1).Put(s => skill.Serialize(ref s)).Bytes());
			}
		}

		// At entry, after the hero: its skill stones (AngelStoneListAck, up to 50) and skill decks
		// (UpdateDeckInfoListAck, up to 10).
		private static void SendSkillStonesAndDecks(Connection connection, Player player)
		{
			fcPacket_AngelStoneListAck stones = new fcPacket_AngelStoneListAck();
			stones.start = true;
			stones.end = true;
			foreach (SkillInfo skill in player.SkillStones.Values)
				if (stones.skill_info_count < stones.skill_info.Length)
					stones.skill_info[stones.skill_info_count++] = skill;
			AckWriter writer = new AckWriter(stones, fcPacketType.Packet_AngelStoneListAck).Put(stones.tmp1).Put(stones.start).Put(stones.end);
			foreach (SkillInfo skill in stones.skill_info)
			{
				SkillInfo info = skill ?? new SkillInfo();
				writer.Put(s => info.Serialize(ref s));
			}
			connection.Send(writer.Put(stones.skill_info_count).Bytes());

			fcPacket_UpdateDeckInfoListAck decks = new fcPacket_UpdateDeckInfoListAck();
			decks.owner_player_no = (ulong)player.Uid;
			foreach (SkillDeckListInfo deck in player.SkillDecks.Values)
				if (decks.info_count < decks.deck_info.Length)
					decks.deck_info[decks.info_count++] = deck;
			writer = new AckWriter(decks, fcPacketType.Packet_UpdateDeckInfoListAck).Put(decks.tmp1).Put(decks.owner_player_no);
			foreach (SkillDeckListInfo deck in decks.deck_info)
			{
				SkillDeckListInfo info = deck ?? new SkillDeckListInfo();
				writer.Put(s => info.Serialize(ref s));
			}
			connection.Send(writer.Put(decks.info_count).Bytes());
		}

		// UpdateDeckInfoReq (deck type, nine slots of skill key and slot number) → the deck is kept
		// and UpdateDeckInfoAck carries it back.
		private void UpdateDeckInfo(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_UpdateDeckInfoReq req = new fcPacket_UpdateDeckInfoReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.mission_type = reader.Get(req.mission_type);
			fcPacket_UpdateDeckInfoAck ack = new fcPacket_UpdateDeckInfoAck();
			ack.owner_player_no = (ulong)player.Uid;
			ack.deck_info.type = req.mission_type;
			for (int i = 0; i < 9; i++)
			{
				int key = reader.Get(0);
				byte slot = reader.Get((byte)0);
				if (key == 0)
					continue;
				ack.deck_info.info[ack.deck_info.count].skill_key = key;
				ack.deck_info.info[ack.deck_info.count].slot = slot;
				ack.deck_info.count++;
			}
			lock (GameState.Instance.Sync)
			{
				player.SkillDecks[req.mission_type] = ack.deck_info;
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_UpdateDeckInfoAck)
				.Put(ack.tmp1).Put(ack.owner_player_no).Put(s => ack.deck_info.Serialize(ref s)).Bytes());
		}

		// StartBattleReq → StartBattleAck (the mission starts in sector 1), then the characters
		// of the stage's data (the player's hero at the sector's spawn and the sector's enemies)
		// in CharacterListAck, then StartBattleInfoEndAck so the client loads the mission.
		private void StartBattle(Connection connection, byte[] frame)
		{
			if (connection.Player == null)
				return;
			fcPacket_StartBattleReq req = new fcPacket_StartBattleReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.mission_key = reader.Get(req.mission_key);
			req.is_restart = reader.Get(req.is_restart);
			req.is_world_boss_practice = reader.Get(req.is_world_boss_practice);
			StartMission(connection, req.mission_key);
		}

		// The mission's battle (asked for, or the tutorial map the server starts for a new hero).
		private static void StartMission(Connection connection, int missionKey)
		{
			Player player = connection.Player;
			fcPacket_StartBattleAck ack = new fcPacket_StartBattleAck();
			List<CharacterBattleInfo> characters = new List<CharacterBattleInfo>();
			lock (GameState.Instance.Sync)
			{
				ack.mission_key = missionKey;
				ack.sector_index = 1;
				player.BattleMission = missionKey;
				player.BattleSector = 1;
				player.BattleHeld = false;
				player.BattleReturnLeft = 0f;
				player.BattleHp.Clear();
				player.BattleCharacters.Clear();
				player.BattlePotions = 0;
				player.BattleResurrections = 0;
				player.BattleMana = 100;
				player.BattleSkillUsed.Clear();
				player.BattleFighters.Clear();
				player.BattleFighters[1] = player;
				player.BattleKills = 0;
				player.BattleGold = 0;
				player.BattleTarget = 0;

				Hero hero = player.Hero(player.HeroNo);
				StageCharacter self = GameState.Character(hero != null ? hero.Key : 0);
				float[] spawn = GameState.SectorSpawn(missionKey, ack.sector_index);
				self.X = spawn[0];
				self.Z = spawn[1];
				CharacterBattleInfo info = BattleInfo(1, self, GuildWarTeam(player, player, 1));
				info.player_no = (ulong)player.Uid;
				info.hero_no = (ulong)player.HeroNo;
				info.level = hero != null ? hero.Level : (ushort)1;
				info.name = Text.Chars(player.Name, info.name.Length);
				characters.Add(info);

				int id = 100;
				foreach (StageCharacter enemy in BattleEnemies(player, missionKey, ack.sector_index))
				{
					characters.Add(BattleInfo(++id, enemy, 2));
					player.BattleCharacters[id] = enemy;
				}
				player.BattleCharacters[1] = self;
				foreach (CharacterBattleInfo c in characters)
					player.BattleHp[c.battle_id] = c.hp;
			}
			connection.Send(StartBattleAck(ack));
			foreach (byte[] list in CharacterListAcks(characters))
				connection.Send(list);

			fcPacket_StartBattleInfoEndAck end = new fcPacket_StartBattleInfoEndAck();
			connection.Send(new AckWriter(end, fcPacketType.Packet_StartBattleInfoEndAck).Put(end.tmp1).Bytes());
		}

		private static byte[] StartBattleAck(fcPacket_StartBattleAck ack)
		{
			return new AckWriter(ack, fcPacketType.Packet_StartBattleAck)
				.Put(ack.tmp1).Put(ack.result).Put(ack.mission_key).Put(ack.sector_index).Put(ack.prev_sector_index)
				.Put(ack.is_sector_move).Put(ack.resurrection_count).Put(ack.is_continue_play).Put(ack.team_group_no).Bytes();
		}

		// Five characters a packet, as the ack carries them.
		private static List<byte[]> CharacterListAcks(List<CharacterBattleInfo> characters)
		{
			List<byte[]> packets = new List<byte[]>();
			for (int start = 0; start < characters.Count; start += 5)
			{
				fcPacket_CharacterListAck list = new fcPacket_CharacterListAck();
				AckWriter writer = new AckWriter(list, fcPacketType.Packet_CharacterListAck).Put(list.tmp1);
				for (int i = 0; i < 5; i++)
				{
					CharacterBattleInfo c = start + i < characters.Count ? characters[start + i] : new CharacterBattleInfo();
					writer.Put(s => c.Serialize(ref s));
				}
				list.info_count = (byte)System.Math.Min(5, characters.Count - start);
				packets.Add(writer.Put(list.info_count).Bytes());
			}
			return packets;
		}

		// A map of several sectors: once a sector's enemies are down the battle moves on to the
		// next (StartBattleAck as a sector move) and that sector's enemies come (CharacterListAck)
		// and walk up to the hero; the mission is cleared after the last sector.
		private static bool NextSector(Player player, List<byte[]> packets)
		{
			List<StageCharacter> enemies = GameState.SectorEnemies(player.BattleMission, player.BattleSector + 1);
			if (enemies.Count == 0)
				return false;
			fcPacket_StartBattleAck ack = new fcPacket_StartBattleAck();
			ack.mission_key = player.BattleMission;
			ack.prev_sector_index = (ushort)player.BattleSector;
			ack.sector_index = (ushort)++player.BattleSector;
			ack.is_sector_move = true;
			packets.Add(StartBattleAck(ack));
			int id = 100;
			foreach (int used in player.BattleCharacters.Keys)
				id = System.Math.Max(id, used);
			List<CharacterBattleInfo> characters = new List<CharacterBattleInfo>();
			foreach (StageCharacter enemy in enemies)
			{
				characters.Add(BattleInfo(++id, enemy, 2));
				player.BattleCharacters[id] = enemy;
				player.BattleHp[id] = enemy.Hp;
			}
			packets.AddRange(CharacterListAcks(characters));
			foreach (CharacterBattleInfo c in characters)
				if (WalkToHero(player, c.battle_id) is byte[] walk)
					packets.Add(walk);
			return true;
		}

		private static CharacterBattleInfo BattleInfo(int battleId, StageCharacter ch, byte team)
		{
			CharacterBattleInfo info = new CharacterBattleInfo();
			info.battle_id = battleId;
			info.character_key = ch.Key;
			info.level = 1;
			info.hp = ch.Hp;
			info.max_hp = ch.Hp;
			info.mana = 100;
			info.max_mana = 100;
			info.team_id = team;
			info.pos_x = ch.X;
			info.pos_z = ch.Z;
			info.dir_x = ch.DirX;
			info.dir_z = ch.DirZ;
			info.move_speed = ch.MoveSpeed;
			info.attack_speed = ch.AttackSpeed;
			return info;
		}
	
		// BattleClientStateReq(LoadComplete) → BattleRunAck (the battle screen), then the room
		// state GameStart and Run; the battle's clock (and its play time) starts and the enemies walk
		// up to the hero; a battle zone's or guild match's scores (BattleScores) at its start.
		private void BattleClientState(Connection connection, byte[] frame)
		{
			fcPacket_BattleClientStateReq req = new fcPacket_BattleClientStateReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.state = reader.Get(req.state);
			if (req.state != (byte)fcE_BATTLE_CLIENT_STATE.LoadComplete)
				return;
			fcPacket_BattleRunAck run = new fcPacket_BattleRunAck();
			connection.Send(new AckWriter(run, fcPacketType.Packet_BattleRunAck).Put(run.tmp1).Bytes());
			connection.Send(RoomState(fcE_BATTLEROOM_STATE.GameStart));
			connection.Send(RoomState(fcE_BATTLEROOM_STATE.Run));
			if (connection.Player != null)
				lock (GameState.Instance.Sync)
				{
					connection.Player.BattleStart = System.DateTime.UtcNow;
					StartBattleClock(connection, connection.Player);
					// The hero starts the battle waiting (whatever state it ended its last battle in).
					connection.Send(AIInfo(connection.Player, 1, fcE_AI_STATE.Wait, 0, 0, 0f));
					foreach (int id in new List<int>(connection.Player.BattleCharacters.Keys))
						if (id != 1 && WalkToHero(connection.Player, id) is byte[] walk)
							connection.Send(walk);
					foreach (byte[] score in BattleScores(connection.Player))
						connection.Send(score);
				}
		}

		// NormalAttackTargetReq → AttackListAck: the hero hits its target (HeroTarget).
		private void NormalAttackTarget(Connection connection, byte[] frame)
		{
			HeroAttack(connection, 0);
		}

		// UseSkillReq → AttackListAck with the skill's key: the hero hits its target (HeroTarget).
		private void UseSkill(Connection connection, byte[] frame)
		{
			fcPacket_UseSkillReq req = new fcPacket_UseSkillReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.skill_key = reader.Get(req.skill_key);
			req.pos_x = reader.Get(req.pos_x);
			req.pos_z = reader.Get(req.pos_z);
			req.is_use_target = reader.Get(req.is_use_target);
			HeroAttack(connection, req.skill_key);
		}

		// A skill takes its UseMana from the hero's mana (UpdateHpAndManaAck), puts the hero in its
		// SkillAttack state (CharacterAIInfoAck) and starts its cooldown (SkillListInfoAck, time
		// since use 0); it is not used without enough mana or within its Cooltime.
		// The damage is the attacker's attack (for a skill of an owned stone: DamageRate % of it plus
		// DamageValue and DamageValueLevel a level above 1) less the target's defense (at least 1); when the
		// last enemy is down the mission is cleared: its grade (ClearGrade, from the play time and the
		// resurrections) goes into the player's record (UpdatePlayerBattleRecordGradeAck, the best
		// grade kept), a mission with a group counts the play (CountPlay), an endless dungeon's deeper
		// floor becomes the player's (GetPlayerExpandableInfoAck), its rewards (MissionRewards) go to the
		// player and the played hero, a normal mission counts for the quests, the play time goes to the
		// result (SetNormalPlayTimeAck) and the room state turns GameClear (a training zone has no clear:
		// its kills count for a team, TrainingZoneKill).
		private void HeroAttack(Connection connection, int skillKey)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			List<byte[]> packets = new List<byte[]>();
			lock (GameState.Instance.Sync)
			{
				HeroHit(player, packets, skillKey);
			}
			foreach (byte[] packet in packets)
				connection.Send(packet);
		}

		private static void HeroHit(Player player, List<byte[]> packets, int skillKey)
		{
			{
				if (player.BattleMission == 0 || player.BattleHp[1] == 0)
					return;
				int target = 0;
				foreach (KeyValuePair<int, StageCharacter> c in player.BattleCharacters)
					if (c.Key != 1 && player.BattleHp[c.Key] > 0)
					{
						target = c.Key;
						break;
					}
				target = HeroTarget(player, target);
				if (target == 0)
					return;
				int attack = player.BattleCharacters[1].Attack;
				Dictionary<string, string> skill = skillKey != 0 ? GameState.SheetRow("Skill", skillKey) : null;
				SkillInfo stone;
				if (skill != null && player.SkillStones.TryGetValue(skillKey, out stone))
					attack = attack * int.Parse(skill["DamageRate"]) / 100 + int.Parse(skill["DamageValue"]) + int.Parse(skill["DamageValueLevel"]) * (stone.level - 1);
				int damage = System.Math.Max(1, attack - player.BattleCharacters[target].Defense);
				if (skill != null)
				{
					int mana = int.Parse(skill["UseMana"]);
					if (!SkillReady(player, skillKey, skill))
						return;
					player.BattleMana -= mana;
					player.BattleSkillUsed[skillKey] = System.DateTime.UtcNow;
					packets.Add(HpInfo(false, player.BattleMana, 0, 100));
					packets.Add(AIInfo(player, 1, fcE_AI_STATE.SkillAttack, target, skillKey, 0f));
					fcPacket_SkillListInfoAck cool = new fcPacket_SkillListInfoAck();
					cool.skill_key_list[0] = skillKey;
					cool.skill_time_list[0] = 0f;
					packets.Add(new AckWriter(cool, fcPacketType.Packet_SkillListInfoAck)
						.Put(cool.tmp1).Put(cool.skill_key_list).Put(cool.skill_time_list).Put((byte)1).Bytes());
				}
				Hit(player, packets, 1, target, damage, skillKey);
				if (TrainingZone(player))
					return;

				bool cleared = true;
				foreach (KeyValuePair<int, int> c in player.BattleHp)
					if (c.Key != 1 && c.Value > 0)
						cleared = false;
				if (cleared && NextSector(player, packets))
					return;
				if (cleared && !RankingMatchOver(player, packets, true))
				{
					Dictionary<string, string> mission = GameState.SheetRow("Mission", player.BattleMission);
					float time = (float)(System.DateTime.UtcNow - player.BattleStart).TotalSeconds;
					fcPacket_BattleRewardListAck rewards = new fcPacket_BattleRewardListAck();
					rewards.clear_grade = ClearGrade(mission, time, player.BattleResurrections);
					rewards.normal_play_time = time;
					StageRecord record = Record(player, player.BattleMission);
					record.Grade = System.Math.Max(record.Grade, rewards.clear_grade);
					fcPacket_UpdatePlayerBattleRecordGradeAck grade = new fcPacket_UpdatePlayerBattleRecordGradeAck();
					grade.mission_key = player.BattleMission;
					grade.grade = record.Grade;
					packets.Add(new AckWriter(grade, fcPacketType.Packet_UpdatePlayerBattleRecordGradeAck)
						.Put(grade.tmp1).Put(grade.mission_key).Put(grade.grade).Bytes());
					CountPlay(player, packets, mission);
					if (mission["MissionType"].Trim() == "EndlessDungeon" && int.Parse(mission["MissionIndex"]) > player.EndlessStep)
					{
						player.EndlessStep = ushort.Parse(mission["MissionIndex"]);
						player.EndlessClearTime = (uint)time;
						packets.Add(ExpandableInfoAck(player));
					}
					MissionRewards(player, packets, mission, rewards);
					player.BattleGold += rewards.total_gold;
					BattleScoreChanged(player, player, packets);
					if (mission["MissionType"].Trim() == "Normal")
						CountQuests(player, "NormalMissionClear", 1);
					fcPacket_SetNormalPlayTimeAck played = new fcPacket_SetNormalPlayTimeAck();
					played.normal_play_time = time;
					packets.Add(new AckWriter(played, fcPacketType.Packet_SetNormalPlayTimeAck).Put(played.tmp1).Put(played.normal_play_time).Bytes());
					packets.Add(RoomState(fcE_BATTLEROOM_STATE.GameClear));
					StopBattleClock(player);
				}
			}
		}

		// The battle's clock, every half second while it runs: each enemy still standing hits the
		// hero (its attack less the hero's defense, at least 1); with auto target on, the hero hits
		// the first enemy still standing (with auto skill on, with a skill of its deck that is ready:
		// AutoSkillKey). The hero's HP at 0 ends the battle in GameOver.
		private static void StartBattleClock(Connection connection, Player player)
		{
			StopBattleClock(player);
			player.BattleTimer = new System.Threading.Timer(_ => BattleTick(connection, player), null, 500, 500);
		}

		// A client that goes away leaves its battle: the clock stops.
		protected override void OnClose(Connection connection)
		{
			if (connection.Player != null)
				lock (GameState.Instance.Sync)
				{
					StopBattleClock(connection.Player);
					Connection online;
					if (Online.TryGetValue(connection.Player.Uid, out online) && online == connection)
					{
						Online.Remove(connection.Player.Uid);
						connection.Player.LastLogout = System.DateTime.UtcNow;
					}
				}
		}

		// The grade of a clear by the client's rule: after a resurrection C, else S within the mission's
		// SGradeTime, A within its AGradeSectorTime, else B.
		private static byte ClearGrade(Dictionary<string, string> mission, float time, int resurrections)
		{
			if (resurrections > 0)
				return (byte)fcE_MISSION_CLEAR_GRADE.C;
			if (int.Parse(mission["SGradeTime"]) >= time)
				return (byte)fcE_MISSION_CLEAR_GRADE.S;
			if (int.Parse(mission["AGradeSectorTime"]) >= time)
				return (byte)fcE_MISSION_CLEAR_GRADE.A;
			return (byte)fcE_MISSION_CLEAR_GRADE.B;
		}

		// A mission's rewards (a clear or a skip): its gold and experience, with an active event's share
		// of each (AddMissionGold, AddExp: its value in per cent), go to the player and the played hero,
		// and the hero's share of the player's AddHeroExp skills (per cent) to the hero:
		// BattleRewardListAck, BattleRewardExpAck, the player's currency and the hero's level and experience.
		private static void MissionRewards(Player player, List<byte[]> packets, Dictionary<string, string> mission, fcPacket_BattleRewardListAck rewards)
		{
			int gold = int.Parse(mission["RewardGold"]);
			int exp = int.Parse(mission["Exp"]);
			rewards.total_gold = gold;
			rewards.event_gold = gold * GameState.Instance.ActiveEventValue(fcE_EVENT_REWARD_TYPE.AddMissionGold) / 100;
			int eventExp = exp * GameState.Instance.ActiveEventValue(fcE_EVENT_REWARD_TYPE.AddExp) / 100;
			int skillExp = (int)(exp * PlayerSkillValue(player, "AddHeroExp") / 100);
			player.GoldReward += gold + rewards.event_gold;
			PlayerExpGrant(player, exp + eventExp);
			AddRewards(packets, rewards, exp, eventExp, skillExp);
			packets.Add(AdditoryInfoAck(player));
			byte[] hero = HeroExpGrant(player, exp + eventExp + skillExp);
			if (hero != null)
				packets.Add(hero);
		}

		// Experience for the player (a clear, a skip): each full Exp of its level (the PlayerLevel sheet)
		// raises it a level, up to MaxPlayerLevel; the experience kept is that within the level, as the
		// client reads it against its level's row (m_max_exp). The player's skill points follow from the level.
		private static void PlayerExpGrant(Player player, int exp)
		{
			player.Exp += (uint)exp;
			Dictionary<string, string> row;
			while (player.Level < GameState.Instance.OtherDataInt("MaxPlayerLevel") && (row = GameState.SheetRow("PlayerLevel", player.Level)) != null
				&& player.Exp >= uint.Parse(row["Exp"]))
			{
				player.Exp -= uint.Parse(row["Exp"]);
				player.Level += 1;
			}
		}

		// BattleRewardListAck and BattleRewardExpAck of a mission's rewards (a clear or a skip).
		private static void AddRewards(List<byte[]> packets, fcPacket_BattleRewardListAck rewards, int exp, int eventExp, int skillExp)
		{
			packets.Add(new AckWriter(rewards, fcPacketType.Packet_BattleRewardListAck)
				.Put(rewards.tmp1).Put(rewards.reward_type).Put(rewards.clear_grade).Put(rewards.total_gold)
				.Put(rewards.mission_add_gold).Put(rewards.grade_gold).Put(rewards.event_gold).Put(rewards.guild_skill_gold)
				.Put(rewards.reward_type_list).Put(rewards.reward_value_list).Put(rewards.reward_count_list)
				.Put(rewards.info_count).Put(rewards.normal_play_time).Put(rewards.skip_count).Bytes());
			fcPacket_BattleRewardExpAck expAck = new fcPacket_BattleRewardExpAck();
			expAck.mission_add_exp = exp;
			expAck.event_exp = eventExp;
			expAck.player_skill_exp = skillExp;
			packets.Add(new AckWriter(expAck, fcPacketType.Packet_BattleRewardExpAck)
				.Put(expAck.tmp1).Put(expAck.mission_add_exp).Put(expAck.event_exp).Put(expAck.guild_skill_exp)
				.Put(expAck.player_skill_exp).Bytes());
		}

		private static void StopBattleClock(Player player)
		{
			if (player.BattleTimer != null)
				player.BattleTimer.Dispose();
			player.BattleTimer = null;
		}

		private static void BattleTick(Connection connection, Player player)
		{
			List<byte[]> packets = new List<byte[]>();
			lock (GameState.Instance.Sync)
			{
				if (player.BattleTimer == null || player.BattleMission == 0)
					return;
				StageCharacter hero = player.BattleCharacters[1];
				foreach (KeyValuePair<int, StageCharacter> c in player.BattleCharacters)
					if (c.Key != 1 && player.BattleHp[c.Key] > 0 && player.BattleHp[1] > 0)
						Hit(player, packets, c.Key, 1, System.Math.Max(1, c.Value.Attack - hero.Defense), 0);
				ReturnTick(player, packets);
				if (player.BattleHp[1] == 0)
					HeroFell(connection, player, packets);
				else if (player.BattleAutoTarget || RankingMatchBattle(player))
					HeroHit(player, packets, AutoSkillKey(player));
			}
			foreach (byte[] packet in packets)
				connection.Send(packet);
		}

		// AutoTargetReq (no ack): the hero attacks by itself on the battle's clock while it is on.
		private void AutoTarget(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_AutoTargetReq req = new fcPacket_AutoTargetReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.is_atuto_target = reader.Get(req.is_atuto_target);
			lock (GameState.Instance.Sync)
			{
				player.BattleAutoTarget = req.is_atuto_target;
				// The client's auto button turns its auto skill and auto resurrection off.
				player.BattleAutoSkill = player.BattleAutoResurrection = false;
			}
		}

		// ResurrectionReq → the cost in carat is taken (OtherDataOne ResurrectionCost, in a battle zone
		// ResurrectionCostInBattlezone, as the game's result screen shows and checks it) and the hero
		// rises (Rise); the carat counts for the quests (ShopPay).
		private void Resurrection(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			List<byte[]> packets = new List<byte[]>();
			lock (GameState.Instance.Sync)
			{
				if (player.BattleMission == 0 || player.BattleHp[1] > 0)
					return;
				string sub = GameState.SheetRow("Mission", player.BattleMission)["SubMissionType"].Trim();
				int cost = GameState.Instance.OtherDataInt(sub == "BattleZone" || sub == "GuildBattleZone" ? "ResurrectionCostInBattlezone" : "ResurrectionCost");
				if (!ShopPay(player, "Carat", cost))
					return;
				packets.Add(AdditoryInfoAck(player));
				Rise(connection, player, packets, 1);
			}
			foreach (byte[] packet in packets)
				connection.Send(packet);
		}

		// A fallen character stands again with its full HP where it fell (ResurrectionAck with its
		// battle id); the hero's HP goes to the client (UpdateHpAndManaAck), the room runs again and
		// so does its clock.
		private static void Rise(Connection connection, Player player, List<byte[]> packets, int id)
		{
			StageCharacter hero = player.BattleCharacters[id];
			player.BattleHp[id] = hero.Hp;
			fcPacket_ResurrectionAck ack = new fcPacket_ResurrectionAck();
			ack.hero_uid = (short)id;
			ack.pos_x = hero.X;
			ack.pos_z = hero.Z;
			packets.Add(new AckWriter(ack, fcPacketType.Packet_ResurrectionAck).Put(ack.tmp1).Put(ack.hero_uid).Put(ack.pos_x).Put(ack.pos_z).Bytes());
			if (id != 1)
				return;
			player.BattleResurrections += 1;
			packets.Add(HpInfo(true, hero.Hp, 0, hero.Hp));
			packets.Add(RoomState(fcE_BATTLEROOM_STATE.Run));
			StartBattleClock(connection, player);
		}

		// The hero is down: a ranking match or a deathmatch is over (RankingMatchOver); another battle
		// ends in GameOver with its scores and its clock stops, until the hero rises (RiseLater).
		private static void HeroFell(Connection connection, Player player, List<byte[]> packets)
		{
			if (RankingMatchOver(player, packets, false))
				return;
			packets.AddRange(BattleScores(player));
			packets.Add(RoomState(fcE_BATTLEROOM_STATE.GameOver));
			StopBattleClock(player);
			RiseLater(connection, player, 1);
		}

		// In a guild match or a training zone a fallen hero rises by itself, with no carat taken, once
		// the time that the game's resurrection bar fills over has passed (OtherDataOne
		// GuildMatchResurrectionTime; DeathMatchResurrectionTime for the training zone): the battle's
		// clock waits for it until then. So does another player's hero brought down in the viewer's
		// training zone, while the clock runs on; a rise of a battle that was left is dropped.
		private static void RiseLater(Connection connection, Player player, int id)
		{
			string type = GameState.SheetRow("Mission", player.BattleMission)["MissionType"].Trim();
			if (type != "GuildMatch" && type != "TrainingZone")
				return;
			int seconds = GameState.Instance.OtherDataInt(type == "GuildMatch" ? "GuildMatchResurrectionTime" : "DeathMatchResurrectionTime", "Float1");
			StageCharacter fallen = player.BattleCharacters[id];
			System.Threading.Timer timer = null;
			timer = new System.Threading.Timer(_ =>
			{
				List<byte[]> packets = new List<byte[]>();
				lock (GameState.Instance.Sync)
				{
					StageCharacter now;
					if (player.BattleMission != 0 && player.BattleCharacters.TryGetValue(id, out now) && now == fallen && player.BattleHp[id] == 0)
						Rise(connection, player, packets, id);
				}
				foreach (byte[] packet in packets)
					connection.Send(packet);
				System.GC.KeepAlive(timer); // a foe's rise timer is held by nothing else until it fires
			}, null, seconds * 1000, System.Threading.Timeout.Infinite);
			if (id == 1)
				player.BattleTimer = timer;
		}

		// One hit: AttackListAck with the target's HP after it, and the target's Dead state
		// (CharacterAIInfoAck, the killer in ai_param1) when that is 0; a fighter's hero that brings
		// it down counts the kill in its score (BattleScoreChanged), its guild's (GuildWarKill) and
		// its team's (TrainingZoneKill). Another player's hero brought down in a training zone rises
		// there later (RiseLater).
		private static void Hit(Player player, List<byte[]> packets, int attacker, int target, int damage, int skillKey)
		{
			int hp = System.Math.Max(0, player.BattleHp[target] - damage);
			player.BattleHp[target] = hp;
			fcPacket_AttackListAck list = new fcPacket_AttackListAck();
			AttackInfoData hit = new AttackInfoData();
			hit.attacker_uid = (ushort)attacker;
			hit.target_uid = (ushort)target;
			hit.target_hp = hp;
			hit.damage = damage;
			hit.skill_key = skillKey;
			AckWriter writer = new AckWriter(list, fcPacketType.Packet_AttackListAck).Put(list.tmp1);
			for (int i = 0; i < 5; i++)
			{
				AttackInfoData a = i == 0 ? hit : new AttackInfoData();
				writer.Put(s => a.Serialize(ref s));
			}
			packets.Add(writer.Put((byte)1).Bytes());
			if (hp == 0)
				packets.Add(AIInfo(player, target, fcE_AI_STATE.Dead, 0, 0, attacker));
			Player killer;
			if (hp == 0 && player.BattleFighters.TryGetValue(attacker, out killer))
			{
				killer.BattleKills++;
				BattleScoreChanged(player, killer, packets);
				GuildWarKill(player, killer, packets);
				TrainingZoneKill(player, killer, packets);
			}
			Connection link;
			if (hp == 0 && target != 1 && player.BattleFighters.ContainsKey(target) && TrainingZone(player) && Online.TryGetValue(player.Uid, out link))
				RiseLater(link, player, target);
			if (hp == 0 && target != 1)
			{
				player.BattlePotions++;
				packets.Add(PotionInfo(player, fcE_SET_POTION_TYPE.GET, player.BattleCharacters[target]));
			}
		}

		// SetPotionInfoAck: the hero's potion count, with what happened (GET: dropped where the
		// character stands, USE: drunk).
		private static byte[] PotionInfo(Player player, fcE_SET_POTION_TYPE type, StageCharacter at)
		{
			fcPacket_SetPotionInfoAck ack = new fcPacket_SetPotionInfoAck();
			ack.battle_uid = 1;
			ack.potion_count = player.BattlePotions;
			ack.pos_x = at.X;
			ack.pos_z = at.Z;
			ack.set_type = (byte)type;
			return new AckWriter(ack, fcPacketType.Packet_SetPotionInfoAck)
				.Put(ack.tmp1).Put(ack.battle_uid).Put(ack.potion_count).Put(ack.pos_x).Put(ack.pos_z).Put(ack.set_type).Bytes();
		}

		// UsePotionReq → the hero drinks one potion: StartPotionRecoveryRate % of its HP comes
		// back (UpdateHpAndManaAck, up to its full HP) and the count falls (SetPotionInfoAck USE).
		private void UsePotion(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			List<byte[]> packets = new List<byte[]>();
			lock (GameState.Instance.Sync)
			{
				if (player.BattleMission == 0 || player.BattlePotions == 0 || player.BattleHp[1] == 0)
					return;
				StageCharacter hero = player.BattleCharacters[1];
				int heal = hero.Hp * int.Parse(GameState.SheetRow("OtherDataOne", 2002)["Int1"]) / 100;
				int hp = System.Math.Min(hero.Hp, player.BattleHp[1] + heal);
				player.BattlePotions--;
				packets.Add(HpInfo(true, hp, hp - player.BattleHp[1], hero.Hp));
				player.BattleHp[1] = hp;
				packets.Add(PotionInfo(player, fcE_SET_POTION_TYPE.USE, hero));
			}
			foreach (byte[] packet in packets)
				connection.Send(packet);
		}

		// UpdateHpAndManaAck: the hero's HP or mana (with what came back) and its full value.
		private static byte[] HpInfo(bool isHp, int value, int plus, int max)
		{
			fcPacket_UpdateHpAndManaAck ack = new fcPacket_UpdateHpAndManaAck();
			HpAndManaInfoData info = new HpAndManaInfoData();
			info.target_uid = 1;
			info.is_hp = isHp;
			info.value = value;
			info.plus_value = plus;
			info.max_value = max;
			AckWriter writer = new AckWriter(ack, fcPacketType.Packet_UpdateHpAndManaAck).Put(ack.tmp1);
			for (int i = 0; i < 5; i++)
			{
				HpAndManaInfoData d = i == 0 ? info : new HpAndManaInfoData();
				writer.Put(s => d.Serialize(ref s));
			}
			return writer.Put((byte)1).Bytes();
		}

		// CharacterAIInfoAck: one character's AI state (with its target and skill) at its place.
		private static byte[] AIInfo(Player player, int uid, fcE_AI_STATE state, int target, int skillKey, float param1)
		{
			fcPacket_CharacterAIInfoAck ack = new fcPacket_CharacterAIInfoAck();
			CharacterAIInfoData info = new CharacterAIInfoData();
			StageCharacter ch = player.BattleCharacters[uid];
			info.state = (byte)state;
			info.battle_uid = (short)uid;
			info.target_uid = (short)target;
			info.skill_key = skillKey;
			info.pos_x = ch.X;
			info.pos_z = ch.Z;
			if (target != 0)
			{
				info.target_pos_x = player.BattleCharacters[target].X;
				info.target_pos_z = player.BattleCharacters[target].Z;
			}
			info.ai_param1 = param1;
			AckWriter writer = new AckWriter(ack, fcPacketType.Packet_CharacterAIInfoAck).Put(ack.tmp1);
			for (int i = 0; i < 5; i++)
			{
				CharacterAIInfoData a = i == 0 ? info : new CharacterAIInfoData();
				writer.Put(s => a.Serialize(ref s));
			}
			return writer.Put((byte)1).Bytes();
		}

		// FinishBattleReq → FinishBattleAck: the battle is over, the client returns to the main scene;
		// the residents a deathmatch matched into the player's party (members without a link) leave
		// it with the match, as the residents of its rivals are free of it, while the party stays the
		// player's until it leaves it.
		private void FinishBattle(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_FinishBattleAck ack = new fcPacket_FinishBattleAck();
			lock (GameState.Instance.Sync)
			{
				Dictionary<string, string> mission = player.BattleMission != 0 ? GameState.SheetRow("Mission", player.BattleMission) : null;
				ack.mission_type = mission != null ? (byte)fcDataType.GetMissionType(mission["MissionType"]) : (byte)0;
				if (ack.mission_type == (byte)fcE_MISSION_TYPE.WorldBoss)
					WorldBossRecord(player);
				if (ack.mission_type == (byte)fcE_MISSION_TYPE.DeathMatch && GameState.Instance.PartyOf(player) != null)
				{
					GameState.Instance.PartyOf(player).Members.RemoveAll(m => LinkOf(m) == null);
					GameState.Instance.PartyOf(player).Rivals = null;
				}
				player.BattleMission = 0;
				StopBattleClock(player);
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_FinishBattleAck)
				.Put(ack.tmp1).Put(ack.result).Put(ack.mission_type).Bytes());
		}

		// BattleScoreReq (the score board opened, a hero brought down) → the battle's scores.
		private void BattleScoreAsked(Connection connection, byte[] frame)
		{
			if (connection.Player == null)
				return;
			List<byte[]> packets;
			lock (GameState.Instance.Sync)
			{
				packets = BattleScores(connection.Player);
			}
			foreach (byte[] packet in packets)
				connection.Send(packet);
		}

		// A fighter's score changed in the viewer's battle: the scores go again to each player signed
		// in whose battle has that fighter (the viewer's with its packets).
		private static void BattleScoreChanged(Player viewer, Player fighter, List<byte[]> packets)
		{
			foreach (Connection online in new List<Connection>(Online.Values))
				if (online.Player != null && online.Player.BattleFighters.ContainsValue(fighter))
				{
					if (online.Player == viewer)
						packets.AddRange(BattleScores(viewer));
					else
						foreach (byte[] packet in BattleScores(online.Player))
							online.Send(packet);
				}
		}

		// BattleScoreAck of a battle zone's or a guild match's battle (none in another): each
		// fighter's kills and gold by its battle id in the viewer's battle, ten a packet, the first
		// marked start (the client's list anew) and the last end (the board drawn again).
		private static List<byte[]> BattleScores(Player viewer)
		{
			List<byte[]> packets = new List<byte[]>();
			Dictionary<string, string> mission = viewer.BattleMission != 0 ? GameState.SheetRow("Mission", viewer.BattleMission) : null;
			if (mission == null || (mission["MissionType"].Trim() != "BattleZone" && mission["MissionType"].Trim() != "GuildMatch"))
				return packets;
			List<BattleScore> scores = new List<BattleScore>();
			foreach (KeyValuePair<int, Player> fighter in viewer.BattleFighters)
				scores.Add(new BattleScore { battle_uid = (ushort)fighter.Key, kill = (ushort)fighter.Value.BattleKills, gold = (uint)fighter.Value.BattleGold });
			for (int first = 0; first < scores.Count; first += 10)
			{
				fcPacket_BattleScoreAck ack = new fcPacket_BattleScoreAck();
				ack.start = first == 0;
				ack.end = first + 10 >= scores.Count;
				AckWriter writer = new AckWriter(ack, fcPacketType.Packet_BattleScoreAck).Put(ack.tmp1).Put(ack.start).Put(ack.end);
				for (int i = 0; i < 10; i++)
				{
					BattleScore score = first + i < scores.Count ? scores[first + i] : new BattleScore();
					writer.Put(s => score.Serialize(ref s));
				}
				packets.Add(writer.Put((byte)System.Math.Min(10, scores.Count - first)).Bytes());
			}
			return packets;
		}

		private static byte[] RoomState(fcE_BATTLEROOM_STATE state)
		{
			fcPacket_BattleRoomStateAck ack = new fcPacket_BattleRoomStateAck();
			ack.status = (byte)state;
			return new AckWriter(ack, fcPacketType.Packet_BattleRoomStateAck).Put(ack.tmp1).Put(ack.status).Bytes();
		}
	}
}
