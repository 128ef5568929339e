// Stand-in for the game server's stage data (stages and battle job): a mission's map and the characters of its sectors.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml;

namespace GameServer
{
	// One character the stage lists: its data key, where it stands and its stats from the Character sheet.
	public class StageCharacter
	{
		public int Key;
		public float X, Z, DirX, DirZ;
		public int Hp, Attack, Defense;
		public float MoveSpeed, AttackSpeed;
	}

	public partial class GameState
	{
		// The row of a sheet under Assets/Data/Sheets with the key given (null if none).
		public static Dictionary<string, string> SheetRow(string sheet, int key)
		{
			string[] lines = File.ReadAllLines(Path.Combine(BattleAssets(), "Data", "Sheets", sheet + ".txt"));
			string[] names = lines[0].Split('\t');
			for (int i = 2; i < lines.Length; i++)
			{
				string[] cells = lines[i].Split('\t');
				if (cells[0] != key.ToString())
					continue;
				Dictionary<string, string> row = new Dictionary<string, string>();
				for (int c = 0; c < names.Length && c < cells.Length; c++)
					row[names[c]] = cells[c];
				return row;
			}
			return null;
		}

		// The enemies of a sector of the mission's map file (Assets/Bundles/*/<MissionRes>).
		public static List<StageCharacter> SectorEnemies(int missionKey, int sectorIndex)
		{
			List<StageCharacter> list = new List<StageCharacter>();
			Dictionary<string, string> mission = SheetRow("Mission", missionKey);
			if (mission == null)
				return list;
			string map = null;
			foreach (string file in Directory.GetFiles(Path.Combine(BattleAssets(), "Bundles"), mission["MissionRes"], SearchOption.AllDirectories))
				map = file;
			if (map == null)
				return list;
			XmlDocument doc = new XmlDocument();
			doc.Load(map);
			foreach (XmlElement sector in doc.DocumentElement.GetElementsByTagName("Sector"))
			{
				if (sector.GetAttribute("Index") != sectorIndex.ToString())
					continue;
				foreach (XmlElement node in sector.GetElementsByTagName("Node"))
				{
					if (node.GetAttribute("Type") != "fcMapInfoEnemy")
						continue;
					int count = node.HasAttribute("CreateCount") ? int.Parse(node.GetAttribute("CreateCount")) : 1;
					for (int i = 0; i < count; i++)
					{
						StageCharacter ch = Character(int.Parse(node.GetAttribute("Key")));
						float[] pos = Floats(node.GetAttribute("Position"));
						float[] dir = Floats(node.GetAttribute("Forward"));
						ch.X = pos[0];
						ch.Z = pos[2];
						ch.DirX = dir[0];
						ch.DirZ = dir[2];
						list.Add(ch);
					}
				}
			}
			return list;
		}

		// The first spawn point of a sector (x, z).
		public static float[] SectorSpawn(int missionKey, int sectorIndex)
		{
			Dictionary<string, string> mission = SheetRow("Mission", missionKey);
			if (mission != null)
				foreach (string file in Directory.GetFiles(Path.Combine(BattleAssets(), "Bundles"), mission["MissionRes"], SearchOption.AllDirectories))
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(file);
					foreach (XmlElement sector in doc.DocumentElement.GetElementsByTagName("Sector"))
						if (sector.GetAttribute("Index") == sectorIndex.ToString())
							foreach (XmlElement node in sector.GetElementsByTagName("Node"))
								if (node.GetAttribute("Type") == "fcMapInfoSpawn")
								{
									float[] pos = Floats(node.GetAttribute("Position"));
									return new[] { pos[0], pos[2] };
								}
				}
			return new[] { 0f, 0f };
		}

		// A character's stats from the Character sheet.
		public static StageCharacter Character(int key)
		{
			StageCharacter ch = new StageCharacter { Key = key, DirZ = 1f };
			Dictionary<string, string> row = SheetRow("Character", key);
			if (row != null)
			{
				ch.Hp = int.Parse(row["HP"]);
				ch.Attack = int.Parse(row["Attack"]);
				ch.Defense = int.Parse(row["Defense"]);
				ch.MoveSpeed = float.Parse(row["MoveSpeed"], CultureInfo.InvariantCulture);
				ch.AttackSpeed = float.Parse(row["AttSpeed"], CultureInfo.InvariantCulture);
			}
			return ch;
		}

		private static float[] Floats(string text)
		{
			string[] parts = text.Split('/');
			float[] values = new float[3];
			for (int i = 0; i < parts.Length && i < 3; i++)
				values[i] = float.Parse(parts[i], CultureInfo.InvariantCulture);
			return values;
		}

		// The Assets folder above the running program or this source file.
		private static string BattleAssets([CallerFilePath] string source = "")
		{
			foreach (string start in new[] { AppContext.BaseDirectory, Path.GetDirectoryName(source) })
				for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
				{
					string path = Path.Combine(dir.FullName, "Assets");
					if (Directory.Exists(Path.Combine(path, "Data", "Sheets")))
						return path;
				}
			return Path.Combine(Directory.GetCurrentDirectory(), "Assets");
		}
	}
}
