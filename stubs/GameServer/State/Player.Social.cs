// Stand-in for the game servers' social records of a player: presents (mail), buddies, guild membership.
using System.Collections.Generic;

namespace GameServer
{
	public class Present
	{
		public long No;
		public string Sender = "";
		public int MessageKey;
		public string Substitution = "";
		public byte AttachType;
		public int AttachValue;
		public int AttachCount;
		public int ExpireSeconds;
	}

	public partial class Player
	{
		public readonly List<Present> Presents = new List<Present>();
		public bool WelcomeSent;

		// Buddies (player numbers), requests this player sent, requests it received, helps and rewards.
		public readonly List<long> Buddies = new List<long>();
		public readonly List<long> BuddyRequestsSent = new List<long>();
		public readonly List<long> BuddyRequestsReceived = new List<long>();
		public byte GuildGrade;
		// When the player's game link last closed (players made in the state count from their making).
		public System.DateTime LastLogout = System.DateTime.UtcNow;

		// When this player last helped each buddy (player number → time), and the buddies whose help waits to be received.
		public readonly Dictionary<long, System.DateTime> HelpSent = new Dictionary<long, System.DateTime>();
		public readonly List<long> HelpWaiting = new List<long>();

		public Present Present(long no)
		{
			foreach (Present present in Presents)
			{
				if (present.No == no)
					return present;
			}
			return null;
		}
	}
}
