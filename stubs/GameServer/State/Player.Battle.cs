// Stand-in for the game server's per-player battle state (stages and battle job).
using System.Collections.Generic;

namespace GameServer
{
	public partial class Player
	{
		// The mission of the battle running now (0: none).
		public int BattleMission;
		// HP of each character of that battle, by battle id (1: the player's hero).
		public readonly Dictionary<int, int> BattleHp = new Dictionary<int, int>();
		// The characters of that battle, by battle id.
		public readonly Dictionary<int, StageCharacter> BattleCharacters = new Dictionary<int, StageCharacter>();
		// The missions this player has cleared.
		public readonly HashSet<int> BattleCleared = new HashSet<int>();
	}
}
