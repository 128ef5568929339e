// Stand-in for the operators' in-game notices: the top notices the web API lists (TopNotices.txt) and
// the announcements the world manager relays to a player entering the world (Announcements.txt).
using System.Collections.Generic;
using System.IO;

namespace GameServer
{
	public partial class GameState
	{
		// The texts of a notice file beside this file (No<TAB>text), in order.
		public List<string> OperatorTexts(string name)
		{
			List<string> texts = new List<string>();
			string file = Path.Combine(StateFolder(), name);
			if (File.Exists(file))
				foreach (string line in File.ReadAllLines(file))
				{
					string[] c = line.Split('\t');
					if (!line.StartsWith("#") && c.Length >= 2)
						texts.Add(c[1]);
				}
			return texts;
		}
	}
}
