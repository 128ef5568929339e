// Stand-in for the game server's stage settings (skip, training zone, stamina job): rows of the OtherData sheets.
using System.Collections.Generic;
using System.IO;

namespace GameServer
{
	public partial class GameState
	{
		// The OtherDataList row of the category given whose Param1 is param1 (null if none).
		public static Dictionary<string, string> StagesSetting(string type, string param1)
		{
			string[] lines = File.ReadAllLines(Path.Combine(BattleAssets(), "Data", "Sheets", "OtherDataList.txt"));
			string[] names = lines[0].Split('\t');
			for (int i = 2; i < lines.Length; i++)
			{
				string[] cells = lines[i].Split('\t');
				if (cells.Length < 3 || cells[1] != type || cells[2] != param1)
					continue;
				Dictionary<string, string> row = new Dictionary<string, string>();
				for (int c = 0; c < names.Length && c < cells.Length; c++)
					row[names[c]] = cells[c];
				return row;
			}
			return null;
		}

		// The Int1 value of the OtherDataOne row with the name given ("0" if none).
		public static string StagesValue(string name)
		{
			foreach (string line in File.ReadAllLines(Path.Combine(BattleAssets(), "Data", "Sheets", "OtherDataOne.txt")))
			{
				string[] cells = line.Split('\t');
				if (cells.Length > 2 && cells[1] == name)
					return cells[2];
			}
			return "0";
		}

		// A stamina type's maximum and recovery seconds (its MissionInfo row; 0, 0 if none).
		public static int[] StaminaInfo(fcE_STAMINA_TYPE type)
		{
			Dictionary<string, string> row = StagesSetting("MissionInfo", type.ToString());
			return row == null ? new[] { 0, 0 } : new[] { int.Parse(row["Param2"]), int.Parse(row["Param3"]) };
		}
	}
}
