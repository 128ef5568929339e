// Stand-in for the game server's stage settings (skip, training zone, stamina job): rows of the OtherData sheets.
using System.Collections.Generic;
using System.IO;

namespace GameServer
{
	public partial class GameState
	{
		// A stamina type's maximum and recovery seconds (its MissionInfo row; 0, 0 if none).
		public static int[] StaminaInfo(fcE_STAMINA_TYPE type)
		{
			Dictionary<string, string> row = OtherDataListRow("MissionInfo", type.ToString());
			return row == null ? new[] { 0, 0 } : new[] { int.Parse(row["Param2"]), int.Parse(row["Param3"]) };
		}

		// The player's VIP level, as the client works it out: the highest VIPPoint row (Param1) whose
		// points (Param2) the VIP point item reaches.
		public static int VipLevel(Player player)
		{
			Item points = player.Items.Find(i => i.Key == GameplayServer.VipPointItem);
			int level = 0;
			foreach (Dictionary<string, string> row in SheetRows("OtherDataList"))
				if (row["Type"].Trim() == "VIPPoint" && (points != null ? points.StackCount : 0) >= uint.Parse(row["Param2"]))
					level = System.Math.Max(level, int.Parse(row["Param1"]));
			return level;
		}

		// A VIP right's row at a level (null if none).
		public static Dictionary<string, string> VipRight(int level, string type)
		{
			return SheetRows("VIP").Find(r => r["Level"].Trim() == level.ToString() && r["VIPType"].Trim() == type);
		}

		// The lowest level whose row of a right is on (Param3), 0 if none (the client's GetTrueVIPLevel).
		public static int VipTrueLevel(string type)
		{
			int level = int.MaxValue;
			foreach (Dictionary<string, string> row in SheetRows("VIP"))
				if (row["VIPType"].Trim() == type && bool.Parse(row["Param3"]))
					level = System.Math.Min(level, int.Parse(row["Level"]));
			return level == int.MaxValue ? 0 : level;
		}
	}
}
