// Stand-in for the game servers' tables: the rows of the sheets the client also loads (Assets/Data/Sheets).
using System.Collections.Generic;
using System.IO;

namespace GameServer
{
	public partial class GameState
	{
		private static readonly Dictionary<string, List<Dictionary<string, string>>> _sheets = new Dictionary<string, List<Dictionary<string, string>>>();

		// Read once: a board of many players looks rows up for each of their items.
		public static List<Dictionary<string, string>> SheetRows(string sheet)
		{
			lock (_sheets)
			{
				List<Dictionary<string, string>> rows;
				if (!_sheets.TryGetValue(sheet, out rows))
					_sheets[sheet] = rows = ReadSheet(Path.Combine(FindAssets(), "Data", "Sheets", sheet + ".txt"));
				return rows;
			}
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
