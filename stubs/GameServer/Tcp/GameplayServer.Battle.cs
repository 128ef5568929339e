// Stand-in for the game server's answers to the requests of the jobs: stages and battle.
using System.Collections.Generic;

namespace GameServer
{
	public partial class GameplayServer
	{
		private void HandleBattle()
		{
			Handle(fcPacketType.Packet_StartBattleReq, StartBattle);
			Handle(fcPacketType.Packet_BattleClientStateReq, BattleClientState);
			Handle(fcPacketType.Packet_NormalAttackTargetReq, NormalAttackTarget);
			Handle(fcPacketType.Packet_UseSkillReq, UseSkill);
			Handle(fcPacketType.Packet_FinishBattleReq, FinishBattle);
		}

		// StartBattleReq → StartBattleAck (the mission starts in sector 1), then the characters
		// of the stage's data (the player's hero at the sector's spawn and the sector's enemies)
		// in CharacterListAck, then StartBattleInfoEndAck so the client loads the mission.
		private void StartBattle(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_StartBattleReq req = new fcPacket_StartBattleReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.mission_key = reader.Get(req.mission_key);
			req.is_restart = reader.Get(req.is_restart);
			req.is_world_boss_practice = reader.Get(req.is_world_boss_practice);

			fcPacket_StartBattleAck ack = new fcPacket_StartBattleAck();
			List<CharacterBattleInfo> characters = new List<CharacterBattleInfo>();
			lock (GameState.Instance.Sync)
			{
				ack.mission_key = req.mission_key;
				ack.sector_index = 1;
				player.BattleMission = req.mission_key;
				player.BattleHp.Clear();
				player.BattleCharacters.Clear();

				Hero hero = player.Hero(player.HeroNo);
				StageCharacter self = GameState.Character(hero != null ? hero.Key : 0);
				float[] spawn = GameState.SectorSpawn(req.mission_key, ack.sector_index);
				self.X = spawn[0];
				self.Z = spawn[1];
				CharacterBattleInfo info = BattleInfo(1, self, 1);
				info.player_no = (ulong)player.Uid;
				info.hero_no = (ulong)player.HeroNo;
				info.level = hero != null ? hero.Level : (ushort)1;
				info.name = Text.Chars(player.Name, info.name.Length);
				characters.Add(info);

				int id = 100;
				foreach (StageCharacter enemy in GameState.SectorEnemies(req.mission_key, ack.sector_index))
				{
					characters.Add(BattleInfo(++id, enemy, 2));
					player.BattleCharacters[id] = enemy;
				}
				player.BattleCharacters[1] = self;
				foreach (CharacterBattleInfo c in characters)
					player.BattleHp[c.battle_id] = c.hp;
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_StartBattleAck)
				.Put(ack.tmp1).Put(ack.result).Put(ack.mission_key).Put(ack.sector_index).Put(ack.prev_sector_index)
				.Put(ack.is_sector_move).Put(ack.resurrection_count).Put(ack.is_continue_play).Put(ack.team_group_no).Bytes());

			// Five characters a packet, as the ack carries them.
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
				connection.Send(writer.Put(list.info_count).Bytes());
			}

			fcPacket_StartBattleInfoEndAck end = new fcPacket_StartBattleInfoEndAck();
			connection.Send(new AckWriter(end, fcPacketType.Packet_StartBattleInfoEndAck).Put(end.tmp1).Bytes());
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
		// state GameStart and Run.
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
		}

		// NormalAttackTargetReq → AttackListAck: the hero hits the first enemy still standing.
		private void NormalAttackTarget(Connection connection, byte[] frame)
		{
			HeroAttack(connection, 0);
		}

		// UseSkillReq → AttackListAck with the skill's key: the hero hits the first enemy still standing.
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

		// The damage is the attacker's attack less the target's defense (at least 1); when the
		// last enemy is down the mission is cleared: its rewards (the mission's gold and
		// experience) go to the player and the room state turns GameClear.
		private void HeroAttack(Connection connection, int skillKey)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			List<byte[]> packets = new List<byte[]>();
			lock (GameState.Instance.Sync)
			{
				if (player.BattleMission == 0)
					return;
				int target = 0;
				foreach (KeyValuePair<int, StageCharacter> c in player.BattleCharacters)
					if (c.Key != 1 && player.BattleHp[c.Key] > 0)
					{
						target = c.Key;
						break;
					}
				if (target == 0)
					return;
				int damage = System.Math.Max(1, player.BattleCharacters[1].Attack - player.BattleCharacters[target].Defense);
				int hp = System.Math.Max(0, player.BattleHp[target] - damage);
				player.BattleHp[target] = hp;

				fcPacket_AttackListAck list = new fcPacket_AttackListAck();
				AttackInfoData hit = new AttackInfoData();
				hit.attacker_uid = 1;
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

				bool cleared = true;
				foreach (KeyValuePair<int, int> c in player.BattleHp)
					if (c.Key != 1 && c.Value > 0)
						cleared = false;
				if (cleared)
				{
					Dictionary<string, string> mission = GameState.SheetRow("Mission", player.BattleMission);
					int gold = int.Parse(mission["RewardGold"]);
					int exp = int.Parse(mission["Exp"]);
					player.GoldReward += gold;
					player.Exp += (uint)exp;
					player.BattleCleared.Add(player.BattleMission);

					fcPacket_BattleRewardListAck rewards = new fcPacket_BattleRewardListAck();
					rewards.clear_grade = (byte)fcE_MISSION_CLEAR_GRADE.S;
					rewards.total_gold = gold;
					rewards.mission_add_gold = 0;
					packets.Add(new AckWriter(rewards, fcPacketType.Packet_BattleRewardListAck)
						.Put(rewards.tmp1).Put(rewards.reward_type).Put(rewards.clear_grade).Put(rewards.total_gold)
						.Put(rewards.mission_add_gold).Put(rewards.grade_gold).Put(rewards.event_gold).Put(rewards.guild_skill_gold)
						.Put(rewards.reward_type_list).Put(rewards.reward_value_list).Put(rewards.reward_count_list)
						.Put(rewards.info_count).Put(rewards.normal_play_time).Put(rewards.skip_count).Bytes());
					fcPacket_BattleRewardExpAck expAck = new fcPacket_BattleRewardExpAck();
					expAck.mission_add_exp = exp;
					packets.Add(new AckWriter(expAck, fcPacketType.Packet_BattleRewardExpAck)
						.Put(expAck.tmp1).Put(expAck.mission_add_exp).Put(expAck.event_exp).Put(expAck.guild_skill_exp)
						.Put(expAck.player_skill_exp).Bytes());
					packets.Add(AdditoryInfoAck(player));
					packets.Add(RoomState(fcE_BATTLEROOM_STATE.GameClear));
				}
			}
			foreach (byte[] packet in packets)
				connection.Send(packet);
		}

		// FinishBattleReq → FinishBattleAck: the battle is over, the client returns to the main scene.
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
				player.BattleMission = 0;
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_FinishBattleAck)
				.Put(ack.tmp1).Put(ack.result).Put(ack.mission_type).Bytes());
		}

		private static byte[] RoomState(fcE_BATTLEROOM_STATE state)
		{
			fcPacket_BattleRoomStateAck ack = new fcPacket_BattleRoomStateAck();
			ack.status = (byte)state;
			return new AckWriter(ack, fcPacketType.Packet_BattleRoomStateAck).Put(ack.tmp1).Put(ack.status).Bytes();
		}
	}
}
