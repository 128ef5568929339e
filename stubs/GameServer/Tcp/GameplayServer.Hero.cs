// Stand-in for the game server's hero requests.
using System;

namespace GameServer
{
	public partial class GameplayServer
	{
		// fcE_ADD_HERO_TYPE values (the enum is internal to the game's assembly).
		private const byte AddHeroCreate = 0;
		private const byte AddHeroSelect = 1;
		private const byte AddHeroChange = 2;

		private void HandleHero()
		{
			Handle(fcPacketType.Packet_CreateHeroReq, CreateHero);
			Handle(fcPacketType.Packet_GetHeroListReq, GetHeroList);
			Handle(fcPacketType.Packet_ChangeHeroReq, ChangeHero);
			Handle(fcPacketType.Packet_SetLeaderHeroReq, SetLeaderHero);
		}

		private static byte[] AddHeroAck(Player player, Hero hero, byte addHeroType)
		{
			fcPacket_AddHeroAck ack = new fcPacket_AddHeroAck();
			ack.hero_no = (ulong)hero.Uid;
			ack.hero_key = (ushort)hero.Key;
			ack.level = hero.Level;
			ack.exp = hero.Exp;
			ack.name = Text.Chars(player.Name, ack.name.Length);
			ack.max_inven_slot = hero.MaxInvenSlot;
			ack.current_deck_no = hero.CurrentDeckNo;
			ack.ranking_match_deck_no = hero.RankingMatchDeckNo;
			ack.create_hero_time = hero.CreateTime;
			ack.add_hero_type = addHeroType;
			return new AckWriter(ack, fcPacketType.Packet_AddHeroAck)
				.Put(ack.tmp1).Put(ack.hero_no).Put(ack.hero_key).Put(ack.level).Put(ack.exp).Put(ack.name)
				.Put(ack.max_inven_slot).Put(ack.current_deck_no).Put(ack.ranking_match_deck_no)
				.Put(ack.create_hero_time).Put(ack.add_hero_type).Bytes();
		}

		// CreateHeroReq → CreateHeroAck (result 0, or 1 when the hero slots are full) and the new
		// hero's AddHeroAck; the new hero becomes the one played (and the leader when it is the first).
		private void CreateHero(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_CreateHeroReq req = new fcPacket_CreateHeroReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.hero_key = reader.Get(req.hero_key);

			fcPacket_CreateHeroAck ack = new fcPacket_CreateHeroAck();
			lock (GameState.Instance.Sync)
			{
				Hero hero = null;
				if (player.Heroes.Count < player.MaxHeroSlot)
				{
					hero = new Hero(GameState.Instance.NewUid(), (int)req.hero_key, (ulong)DateTimeOffset.UtcNow.ToUnixTimeSeconds());
					player.Heroes.Add(hero);
					player.HeroNo = hero.Uid;
					if (player.LeaderHeroNo == 0)
						player.LeaderHeroNo = hero.Uid;
				}
				ack.result = hero != null ? 0u : 1u;
				connection.Send(new AckWriter(ack, fcPacketType.Packet_CreateHeroAck).Put(ack.tmp1).Put(ack.result).Bytes());
				if (hero != null)
					connection.Send(AddHeroAck(player, hero, AddHeroCreate));
			}
		}

		// GetHeroListReq → GetHeroListAck: the player's heroes (up to 10).
		private void GetHeroList(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_GetHeroListAck ack = new fcPacket_GetHeroListAck();
			lock (GameState.Instance.Sync)
			{
				for (int i = 0; i < ack.hero_list.Length; ++i)
				{
					HeroInfo info = new HeroInfo();
					if (i < player.Heroes.Count)
					{
						Hero hero = player.Heroes[i];
						info.hero_no = (ulong)hero.Uid;
						info.hero_key = (uint)hero.Key;
						info.level = hero.Level;
						info.name = Text.Chars(player.Name, info.name.Length);
						info.wait_time = player.HeroDeleteWait(hero.Uid);
					}
					ack.hero_list[i] = info;
				}
				ack.hero_list_count = (byte)Math.Min(player.Heroes.Count, ack.hero_list.Length);
			}
			AckWriter writer = new AckWriter(ack, fcPacketType.Packet_GetHeroListAck).Put(ack.tmp1);
			foreach (HeroInfo info in ack.hero_list)
				writer.Put(s => info.Serialize(ref s));
			connection.Send(writer.Put(ack.hero_list_count).Bytes());
		}

		// ChangeHeroReq → ChangeHeroAck and the chosen hero's AddHeroAck (it becomes the one played).
		private void ChangeHero(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_ChangeHeroReq req = new fcPacket_ChangeHeroReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.change_hero_no = reader.Get(req.change_hero_no);
			req.change_hero_key = reader.Get(req.change_hero_key);

			lock (GameState.Instance.Sync)
			{
				Hero hero = player.Hero((long)req.change_hero_no);
				if (hero == null)
					return;
				player.HeroNo = hero.Uid;
				fcPacket_ChangeHeroAck ack = new fcPacket_ChangeHeroAck();
				ack.hero_no = (ulong)hero.Uid;
				ack.change_hero_key = (ushort)hero.Key;
				connection.Send(new AckWriter(ack, fcPacketType.Packet_ChangeHeroAck).Put(ack.tmp1).Put(ack.hero_no).Put(ack.change_hero_key).Bytes());
				connection.Send(AddHeroAck(player, hero, AddHeroChange));
			}
		}

		// SetLeaderHeroReq → SetLeaderHeroAck (result 0, or 1 for a hero the player doesn't have).
		private void SetLeaderHero(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_SetLeaderHeroReq req = new fcPacket_SetLeaderHeroReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.leader_hero_no = reader.Get(req.leader_hero_no);
			req.leader_hero_key = reader.Get(req.leader_hero_key);

			fcPacket_SetLeaderHeroAck ack = new fcPacket_SetLeaderHeroAck();
			lock (GameState.Instance.Sync)
			{
				Hero hero = player.Hero((long)req.leader_hero_no);
				if (hero != null)
					player.LeaderHeroNo = hero.Uid;
				ack.result = (byte)(hero != null ? 0 : 1);
				ack.leader_hero_no = req.leader_hero_no;
				ack.leader_hero_key = req.leader_hero_key;
			}
			connection.Send(new AckWriter(ack, fcPacketType.Packet_SetLeaderHeroAck)
				.Put(ack.tmp1).Put(ack.result).Put(ack.leader_hero_no).Put(ack.leader_hero_key).Bytes());
		}
	}
}
