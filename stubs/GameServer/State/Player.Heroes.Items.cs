// Stand-in for a player record of the game servers: the heroes waiting to be deleted.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class Player
	{
		// A deleted hero waits a day before it is gone and can be restored until then (the stand-in
		// keeps it until it is restored).
		public const int HeroDeleteWaitSeconds = 24 * 60 * 60;

		// When each hero waiting to be deleted was deleted.
		public readonly Dictionary<long, DateTime> HeroDeletedAt = new Dictionary<long, DateTime>();

		// Seconds the hero still waits before it is gone (0 = not deleted).
		public int HeroDeleteWait(long heroNo)
		{
			DateTime at;
			if (!HeroDeletedAt.TryGetValue(heroNo, out at))
				return 0;
			return Math.Max(1, HeroDeleteWaitSeconds - (int)(DateTime.UtcNow - at).TotalSeconds);
		}
	}
}
