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
	}
}
