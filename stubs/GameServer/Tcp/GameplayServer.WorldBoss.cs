// Stand-in for the game server's answers to the world boss battle.
using System.Collections.Generic;

namespace GameServer
{
	public partial class GameplayServer
	{
		private void HandleWorldBoss()
		{
		}

		// The world boss mission's step rows (OtherDataList WorldBossStepInfo, as the client reads
		// them: Param1 step, Param2 map key, Param4 the boss's character key).
		private static Dictionary<string, string> WorldBossStepRow(int mapKey, int step)
		{
			foreach (Dictionary<string, string> row in GameState.SheetRows("OtherDataList"))
				if (row["Type"].Trim() == "WorldBossStepInfo" && row["Param1"].Trim() == step.ToString() && row["Param2"].Trim() == mapKey.ToString())
					return row;
			return null;
		}

		// The step the player fights next on a boss map (from 1).
		private static ushort WorldBossStep(Player player, int mapKey)
		{
			ushort step;
			return player.WorldBossSteps.TryGetValue(mapKey, out step) ? step : (ushort)1;
		}

		// The enemies of a battle's sector: the map's, and in a world boss mission the boss of the
		// player's step.
		private static List<StageCharacter> BattleEnemies(Player player, int missionKey, int sector)
		{
			List<StageCharacter> enemies = GameState.SectorEnemies(missionKey, sector);
			Dictionary<string, string> row = WorldBossStepRow(missionKey, WorldBossStep(player, missionKey));
			if (row != null)
				enemies.Add(GameState.Character(int.Parse(row["Param4"])));
			return enemies;
		}

		// At the end of a world boss battle: the points of the steps cleared before (their bosses'
		// HP, as the client counts them) and the damage done to this step's boss; the best points
		// are kept, and a boss brought down moves the player to the next step.
		private static void WorldBossRecord(Player player)
		{
			int key = player.BattleMission;
			ushort step = WorldBossStep(player, key);
			Dictionary<string, string> row = WorldBossStepRow(key, step);
			if (row == null)
				return;
			int point = 0;
			for (int i = 1; i < step; i++)
				point += GameState.Character(int.Parse(WorldBossStepRow(key, i)["Param4"])).Hp;
			foreach (KeyValuePair<int, StageCharacter> c in player.BattleCharacters)
				if (c.Key != 1 && c.Value.Key == int.Parse(row["Param4"]))
				{
					point += c.Value.Hp - player.BattleHp[c.Key];
					if (player.BattleHp[c.Key] == 0)
						player.WorldBossSteps[key] = (ushort)(step + 1);
				}
			if (point > Points(player, key))
				player.WorldBossPoints[key] = (uint)point;
		}
	}
}
