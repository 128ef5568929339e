// Stand-in for the game server's per-player stage state (skip, training zone, stamina job).
using System;
using System.Collections.Generic;

namespace GameServer
{
	// A mission's battle record: the clear grade (fcE_MISSION_CLEAR_GRADE), the plays left, the inits bought.
	public class StageRecord
	{
		public byte Grade;
		public int PlayCount;
		public int InitCount;
	}

	public partial class Player
	{
		// Stamina by fcE_STAMINA_TYPE: the value when last counted and when that was (unset: full).
		public readonly int[] Stamina = new int[(int)fcE_STAMINA_TYPE.Count];
		public readonly DateTime[] StaminaTime = new DateTime[(int)fcE_STAMINA_TYPE.Count];
		public readonly int[] StaminaPurchases = new int[(int)fcE_STAMINA_TYPE.Count];

		// Battle records by mission key.
		public readonly Dictionary<int, StageRecord> StageRecords = new Dictionary<int, StageRecord>();

		// The training zone's session: the player who leads the training zone the player is in (the
		// player itself in its own), the hero's team (fcE_TrainingZoneTeam_Type), the kill score the
		// host applied (0: none) and the kills of the red and the blue team.
		public Player TrainingHost;
		public int TrainingTeam;
		public int TrainingKillScore;
		public readonly int[] TrainingKills = new int[2];

		// The endless dungeon's deepest floor cleared and the play time (seconds) of that clear.
		public ushort EndlessStep;
		public uint EndlessClearTime;
	}
}
