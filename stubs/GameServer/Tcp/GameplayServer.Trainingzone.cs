// Stand-in for the game server's answers to the requests of the jobs: another player in a host's training zone.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class GameplayServer
	{
		// EnterTrainingzoneReq (the player who invited) → EnterTrainingzoneAck: NotFoundPlayer when
		// the inviter is not signed in or no longer in a training zone of its own, MaxPlayerCount when
		// its zone holds MaxTrainingzonePlayerCount players (OtherDataOne); else the player's battle of
		// the host's training zone starts (the answer to StartBattleReq) with the heroes there, and its
		// hero enters their battles: CharacterListAck, PlayerHeroBattleInfoListAck,
		// HeroEnterOrLeaveInfoAck, the host's battle id (SetTrainingzoneHostUidAck) and the teams
		// (SetTrainingzoneHeroInfoAck; each hero comes in its team, and one that enters stands in the
		// red team).
		private void EnterTrainingzone(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_EnterTrainingzoneReq req = new fcPacket_EnterTrainingzoneReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.sender_player_no = reader.Get(req.sender_player_no);
			Player host = GameState.Instance.PlayerByNo((long)req.sender_player_no);
			fcPacket_EnterTrainingzoneAck ack = new fcPacket_EnterTrainingzoneAck();
			List<Player> members;
			lock (GameState.Instance.Sync)
			{
				members = host != null && IsOnline(host) && TrainingZone(host) && host.TrainingHost == host ? TrainingZoneMembers(host) : null;
				if (members == null)
					ack.result = 1; // fcE_ENTER_TRAININGZONE_RESULT.NotFoundPlayer
				else if (members.Count >= GameState.Instance.OtherDataInt("MaxTrainingzonePlayerCount"))
					ack.result = 2; // fcE_ENTER_TRAININGZONE_RESULT.MaxPlayerCount
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_EnterTrainingzoneAck).Put(ack.tmp1).Put(ack.result).Bytes());
			if (ack.result != 0)
				return;

			StartMission(connection, host.BattleMission);
			List<CharacterBattleInfo> heroes = new List<CharacterBattleInfo>();
			List<KeyValuePair<int, Player>> drawn = new List<KeyValuePair<int, Player>>();
			List<TrainingzoneHeroInfoData> teams = new List<TrainingzoneHeroInfoData>();
			fcPacket_SetTrainingzoneHostUidAck hostUid = new fcPacket_SetTrainingzoneHostUidAck();
			lock (GameState.Instance.Sync)
			{
				player.TrainingHost = host;
				player.TrainingTeam = 10; // fcE_TrainingZoneTeam_Type.Red
				player.TrainingKillScore = host.TrainingKillScore;
				Array.Clear(player.TrainingKills, 0, player.TrainingKills.Length);
				teams.Add(new TrainingzoneHeroInfoData { battle_uid = 1, team_id = (short)player.TrainingTeam });
				int id = 10;
				foreach (Player member in members)
				{
					heroes.Add(HeroInBattle(player, member, ++id, (byte)member.TrainingTeam));
					drawn.Add(new KeyValuePair<int, Player>(id, member));
					teams.Add(new TrainingzoneHeroInfoData { battle_uid = (short)id, team_id = (short)member.TrainingTeam });
					if (member == host)
						hostUid.host_uid = id;
				}
				TrainingZoneFoes(player);
			}
			foreach (byte[] list in CharacterListAcks(heroes))
				connection.Send(list);
			SendPlayerHeroBattleInfo(connection, drawn);
			foreach (KeyValuePair<int, Player> hero in drawn)
				connection.Send(HeroEnterAck(hero.Key));
			connection.Send(new AckWriter(hostUid, fcPacketType.Packet_SetTrainingzoneHostUidAck).Put(hostUid.tmp1).Put(hostUid.host_uid).Bytes());
			connection.Send(TrainingzoneHeroInfoAck(teams.ToArray(), true, true));

			foreach (Player member in members)
			{
				Connection link = LinkOf(member);
				if (link == null)
					continue;
				CharacterBattleInfo info;
				lock (GameState.Instance.Sync)
				{
					int id = 10;
					foreach (int used in member.BattleFighters.Keys)
						id = Math.Max(id, used);
					info = HeroInBattle(member, player, ++id, (byte)player.TrainingTeam);
					TrainingZoneFoes(member);
				}
				foreach (byte[] list in CharacterListAcks(new List<CharacterBattleInfo> { info }))
					link.Send(list);
				SendPlayerHeroBattleInfo(link, new[] { new KeyValuePair<int, Player>(info.battle_id, player) });
				link.Send(HeroEnterAck(info.battle_id));
				TrainingzoneHeroInfoData row = new TrainingzoneHeroInfoData { battle_uid = (short)info.battle_id, team_id = (short)player.TrainingTeam };
				link.Send(TrainingzoneHeroInfoAck(new[] { row }, false, true));
			}
		}

		// The players in the host's training zone (the host first): those of its battle who are
		// signed in and in the training zone the host leads.
		private static List<Player> TrainingZoneMembers(Player host)
		{
			List<Player> members = new List<Player>();
			foreach (Player fighter in host.BattleFighters.Values)
				if (fighter.TrainingHost == host && TrainingZone(fighter) && IsOnline(fighter) && !members.Contains(fighter))
					members.Add(fighter);
			return members;
		}

		// Another player's hero in the viewer's training zone is fought when it stands in the other
		// team of the two (red, blue; kept with the viewer's enemies, as HeroInBattle keeps an opponent) and not otherwise.
		private static void TrainingZoneFoes(Player viewer)
		{
			foreach (KeyValuePair<int, Player> fighter in new List<KeyValuePair<int, Player>>(viewer.BattleFighters))
			{
				if (fighter.Key == 1)
					continue;
				int team = fighter.Value.TrainingTeam;
				bool foe = team != viewer.TrainingTeam && (team == 10 || team == 11) && (viewer.TrainingTeam == 10 || viewer.TrainingTeam == 11);
				if (foe && !viewer.BattleCharacters.ContainsKey(fighter.Key))
					HeroInBattle(viewer, fighter.Value, fighter.Key, 2);
				else if (!foe)
				{
					viewer.BattleCharacters.Remove(fighter.Key);
					viewer.BattleHp.Remove(fighter.Key);
				}
			}
		}

		// The host's teams (SetTrainingzoneHeroInfoReq, its battle ids) go to the other players of its
		// zone by their own battle ids (SetTrainingzoneHeroInfoAck), and a first packet's kill score
		// starts their round too (NotifyUpdateTeamScoreAck); each battle fights the other team's heroes.
		private void TrainingTeamsToMembers(Player host, TrainingzoneHeroInfoData[] list, int killScore, bool start, bool end)
		{
			List<KeyValuePair<Connection, List<byte[]>>> sends = new List<KeyValuePair<Connection, List<byte[]>>>();
			lock (GameState.Instance.Sync)
			{
				if (!TrainingZone(host) || host.TrainingHost != host)
					return;
				foreach (Player member in TrainingZoneMembers(host))
				{
					TrainingZoneFoes(member);
					Connection link = member != host ? LinkOf(member) : null;
					if (link == null)
						continue;
					List<TrainingzoneHeroInfoData> rows = new List<TrainingzoneHeroInfoData>();
					foreach (TrainingzoneHeroInfoData info in list)
					{
						Player fighter;
						if (host.BattleFighters.TryGetValue(info.battle_uid, out fighter))
							foreach (KeyValuePair<int, Player> seen in member.BattleFighters)
								if (seen.Value == fighter)
									rows.Add(new TrainingzoneHeroInfoData { battle_uid = (short)seen.Key, team_id = info.team_id });
					}
					List<byte[]> packets = new List<byte[]> { TrainingzoneHeroInfoAck(rows.ToArray(), start, end) };
					if (start)
					{
						member.TrainingKillScore = killScore;
						Array.Clear(member.TrainingKills, 0, member.TrainingKills.Length);
						packets.Add(TeamScoreAck(member.TrainingKills, 0));
					}
					sends.Add(new KeyValuePair<Connection, List<byte[]>>(link, packets));
				}
			}
			foreach (KeyValuePair<Connection, List<byte[]>> send in sends)
				foreach (byte[] packet in send.Value)
					send.Key.Send(packet);
		}

		// HeroEnterOrLeaveInfoAck: the hero of that battle id has entered the battle.
		private static byte[] HeroEnterAck(int battleId)
		{
			fcPacket_HeroEnterOrLeaveInfoAck ack = new fcPacket_HeroEnterOrLeaveInfoAck();
			ack.battle_uid = battleId;
			ack.is_enter = true;
			return new AckWriter(ack, fcPacketType.Packet_HeroEnterOrLeaveInfoAck).Put(ack.tmp1).Put(ack.battle_uid).Put(ack.is_enter).Put(ack.is_disconnect).Bytes();
		}
	}
}
