// Stand-in for the game servers' tables: the rows of the sheets the client also loads (Assets/Data/Sheets).
using System.Collections.Generic;
using System.IO;

namespace GameServer
{
	public partial class GameState
	{
		public static List<Dictionary<string, string>> SheetRows(string sheet)
		{
			return ReadSheet(Path.Combine(FindAssets(), "Data", "Sheets", sheet + ".txt"));
		}

		// The row of a sheet whose Key is the one given (null if none).
		public static Dictionary<string, string> SheetRow(string sheet, int key)
		{
			foreach (Dictionary<string, string> row in SheetRows(sheet))
			{
				if (row["Key"].Trim() == key.ToString())
					return row;
			}
			return null;
		}

		// The OtherDataList row of this type whose Param1 is the one given (null if none).
		public static Dictionary<string, string> OtherDataListRow(string type, string param1)
		{
			foreach (Dictionary<string, string> row in SheetRows("OtherDataList"))
			{
				if (row["Type"].Trim() == type && row["Param1"].Trim() == param1)
					return row;
			}
			return null;
		}
	}
}
