// Stand-in for the game servers' smithing tables: the number columns of OtherDataOne (Assets/Data/Sheets).
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace GameServer
{
	public partial class GameState
	{
		// A column (Float1, Int1) of the OtherDataOne row of this name (0 if none).
		public static float SmithingValue(string name, string column = "Float1")
		{
			foreach (Dictionary<string, string> row in SheetRows("OtherDataOne"))
			{
				if (row["Name"].Trim() == name)
					return float.Parse(row[column], CultureInfo.InvariantCulture);
			}
			return 0f;
		}
	}
}
