// Stand-in for the game servers' smithing tables: the rows of the sheets the client also loads (Assets/Data/Sheets: OtherDataList, OtherDataOne, Item, CombineGroup, Combine).
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace GameServer
{
	public partial class GameState
	{
		public static List<Dictionary<string, string>> SmithingRows(string sheet)
		{
			return ReadSheet(Path.Combine(FindAssets(), "Data", "Sheets", sheet + ".txt"));
		}

		// The row of a sheet whose Key is the one given (null if none).
		public static Dictionary<string, string> SmithingRow(string sheet, string key)
		{
			foreach (Dictionary<string, string> row in SmithingRows(sheet))
			{
				if (row["Key"].Trim() == key)
					return row;
			}
			return null;
		}

		// The OtherDataList row of this type whose Param1 is the one given (null if none).
		public static Dictionary<string, string> SmithingSetting(string type, string param1)
		{
			foreach (Dictionary<string, string> row in SmithingRows("OtherDataList"))
			{
				if (row["Type"].Trim() == type && row["Param1"].Trim() == param1)
					return row;
			}
			return null;
		}

		// A column (Float1, Int1) of the OtherDataOne row of this name (0 if none).
		public static float SmithingValue(string name, string column = "Float1")
		{
			foreach (Dictionary<string, string> row in SmithingRows("OtherDataOne"))
			{
				if (row["Name"].Trim() == name)
					return float.Parse(row[column], CultureInfo.InvariantCulture);
			}
			return 0f;
		}

		// The item sheet's row of this key (null if none).
		public static Dictionary<string, string> SmithingItemRow(int key)
		{
			return SmithingRow("Item", key.ToString());
		}
	}
}
