// Stand-in for the chat server's part in party invitations: casts to a player whose device the
// stand-in plays (Player.Played) are answered the way that player's game answers them, and a played
// player's game invites others into its deathmatch party.
namespace GameServer
{
	public partial class ChatServer
	{
		// The played player of the world by that name that has no link of its own, or null.
		private Player Played(int worldNo, string name)
		{
			Player player = GameState.Instance.PlayerByName(name);
			return player != null && player.Played && player.WorldNo == worldNo && Receiver(worldNo, name) == null ? player : null;
		}

		// A raid party invitation (the mission key) reaches the played player: the returning copy
		// to the inviter, then its game's answer: a rejection (busy) when it is in a party already,
		// else the acceptance with the mission key. A request to add it (the party number): its
		// game joins that party.
		private bool PlayedScalar(Connection connection, fcPacket_UnicastScalarReq req)
		{
			Player played = Played(req.world_no, Text.Decoded(req.receiver_name));
			Player sender = GameState.Instance.PlayerByName(Text.Decoded(req.sender_name));
			if (played == null || sender == null)
				return false;
			fcE_COMMUNITY_CAST_TYPE cast = (fcE_COMMUNITY_CAST_TYPE)req.cast_type;
			if (cast == fcE_COMMUNITY_CAST_TYPE.CAST_PARTY_INVITATION)
			{
				connection.Send(ScalarAck(req, fcPacket_UnicastScalarAck.result_type.returning, sender, played, cast, req.scalar));
				bool busy = GameState.Instance.PartyOf(played) != null;
				connection.Send(ScalarAck(req, fcPacket_UnicastScalarAck.result_type.success, played, sender,
					busy ? fcE_COMMUNITY_CAST_TYPE.CAST_PARTY_REJECTION : fcE_COMMUNITY_CAST_TYPE.CAST_PARTY_ACCEPTANCE, busy ? 1 : req.scalar));
			}
			else if (cast == fcE_COMMUNITY_CAST_TYPE.CAST_PARTY_REQUEST_TO_ADD_PLAYER)
			{
				GameplayServer.Current.PlayedJoin(played, (ulong)req.scalar);
			}
			else if (cast == fcE_COMMUNITY_CAST_TYPE.CAST_PARTY_REJECTION && played.Invited.Contains(sender.Name))
			{
				PlayedInviteAnswered(played, sender.Name, connection, false);
			}
			else
			{
				return false;
			}
			return true;
		}

		// The chat server the played devices cast through.
		public static ChatServer Current;

		// The played player's game invites the named player into its deathmatch party (the cast of
		// fcUIM_Raid._SendInviteCallBack: CAST_DEATH_MATCH_INVITATION with the deathmatch mission's
		// key): UnicastBinary16Ack to the invitee's link; a played invitee's game answers at once
		// (accepts unless in a party already, as its _RejectInvitation).
		public void PlayedDeathMatchInvite(string masterName, string name)
		{
			Player master = GameState.Instance.PlayerByName(masterName);
			Player invitee = GameState.Instance.PlayerByName(name);
			Connection link = Receiver(master.WorldNo, name);
			lock (GameState.Instance.Sync)
			{
				master.Invited.Add(name);
			}
			if (link != null)
				link.Send(Binary16Ack(master, invitee, fcE_COMMUNITY_CAST_TYPE.CAST_DEATH_MATCH_INVITATION, GameplayServer.DeathMatchMapKey));
			else if (Played(master.WorldNo, name) != null)
				PlayedInviteAnswered(master, name, null, GameState.Instance.PartyOf(invitee) == null);
		}

		// A deathmatch acceptance to a played player (CAST_DEATH_MATCH_ACCEPTANCE) reaches its game.
		private bool PlayedBinary16(Connection connection, fcPacket_UnicastBinary16Req req)
		{
			Player played = Played(req.world_no, Text.Decoded(req.receiver_name));
			string sender = Text.Decoded(req.sender_name);
			if (played == null || req.cast_type != (byte)fcE_COMMUNITY_CAST_TYPE.CAST_DEATH_MATCH_ACCEPTANCE || !played.Invited.Contains(sender))
				return false;
			PlayedInviteAnswered(played, sender, connection, true);
			return true;
		}

		// The played master's game takes the answer to its invitation: an acceptance makes its party
		// (CreateDeathMatchPartyReq) and asks the invitee to join it (CAST_DEATH_MATCH_REQUEST_TO_ADD_PLAYER
		// with the party number; a played invitee's game joins); a rejection drops the invitation.
		private void PlayedInviteAnswered(Player master, string name, Connection invitee, bool accepted)
		{
			lock (GameState.Instance.Sync)
			{
				master.Invited.Remove(name);
			}
			if (!accepted)
				return;
			Party party = GameplayServer.PlayedDeathMatchParty(master);
			Player player = GameState.Instance.PlayerByName(name);
			if (invitee != null)
				invitee.Send(Binary16Ack(master, player, fcE_COMMUNITY_CAST_TYPE.CAST_DEATH_MATCH_REQUEST_TO_ADD_PLAYER, (long)party.No));
			else
				GameplayServer.Current.JoinDeathMatchParty(player, party.No);
		}

		// UnicastBinary16Ack of a deathmatch cast from one player to another: the value as the map
		// key of the game's fcDeathMatchInfo (mode 0).
		private static byte[] Binary16Ack(Player from, Player to, fcE_COMMUNITY_CAST_TYPE cast, long value)
		{
			fcPacket_UnicastBinary16Ack ack = new fcPacket_UnicastBinary16Ack();
			ack.game_id = (int)fcE_NETWORK_GAME_ID.GAME_VICTORY;
			ack.world_no = from.WorldNo;
			ack.group_type = StringGroupUnicast;
			ack.sender_account_no = (ulong)GameState.Instance.AccountOf(from).AccountNo;
			ack.sender_name = Text.Chars(from.Name, ack.sender_name.Length);
			ack.receiver_account_no = (ulong)GameState.Instance.AccountOf(to).AccountNo;
			ack.receiver_name = Text.Chars(to.Name, ack.receiver_name.Length);
			ack.cast_type = (byte)cast;
			fcDeathMatchInfo info = new fcDeathMatchInfo();
			info.map_key = (int)value;
			fcByteStream stream = new fcByteStream();
			info.Serialize(ref stream);
			stream.Data.CopyTo(ack.binary, 0);
			ack.binary_length = (byte)stream.Data.Length;
			return Binary16AckBytes(ack);
		}

		// UnicastScalarAck of a cast from one player to another.
		private static byte[] ScalarAck(fcPacket_UnicastScalarReq req, fcPacket_UnicastScalarAck.result_type result, Player from, Player to,
			fcE_COMMUNITY_CAST_TYPE cast, long scalar)
		{
			fcPacket_UnicastScalarAck ack = new fcPacket_UnicastScalarAck();
			ack.result = (byte)result;
			ack.sender_account_no = (ulong)GameState.Instance.AccountOf(from).AccountNo;
			ack.sender_name = Text.Chars(from.Name, ack.sender_name.Length);
			ack.receiver_account_no = (ulong)GameState.Instance.AccountOf(to).AccountNo;
			ack.receiver_name = Text.Chars(to.Name, ack.receiver_name.Length);
			ack.cast_type = (byte)cast;
			ack.scalar = scalar;
			ack.game_id = req.game_id;
			ack.world_no = req.world_no;
			ack.group_type = req.group_type;
			return ScalarAckBytes(ack);
		}
	}
}
