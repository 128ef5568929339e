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
		// The enemies of a sector of the mission's map file (Assets/Bundles/*/<MissionRes>).
		public static List<StageCharacter> SectorEnemies(int missionKey, int sectorIndex)
		{
			List<StageCharacter> list = new List<StageCharacter>();
			Dictionary<string, string> mission = SheetRow("Mission", missionKey);
			if (mission == null)
				return list;
			string map = null;
			foreach (string file in Directory.GetFiles(Path.Combine(FindAssets(), "Bundles"), mission["MissionRes"], SearchOption.AllDirectories))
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

		// A sector of the mission's map file (its Sector element), or null.
		private static XmlElement Sector(int missionKey, int sectorIndex)
		{
			Dictionary<string, string> mission = SheetRow("Mission", missionKey);
			if (mission != null)
				foreach (string file in Directory.GetFiles(Path.Combine(FindAssets(), "Bundles"), mission["MissionRes"], SearchOption.AllDirectories))
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(file);
					foreach (XmlElement sector in doc.DocumentElement.GetElementsByTagName("Sector"))
						if (sector.GetAttribute("Index") == sectorIndex.ToString())
							return sector;
				}
			return null;
		}

		// The first spawn point of a sector (x, z).
		public static float[] SectorSpawn(int missionKey, int sectorIndex)
		{
			XmlElement sector = Sector(missionKey, sectorIndex);
			if (sector != null)
				foreach (XmlElement node in sector.GetElementsByTagName("Node"))
					if (node.GetAttribute("Type") == "fcMapInfoSpawn")
					{
						float[] pos = Floats(node.GetAttribute("Position"));
						return new[] { pos[0], pos[2] };
					}
			return new[] { 0f, 0f };
		}

		// A sector's ground (x, z of its centre, then its half width and half depth), or null.
		public static float[] SectorArea(int missionKey, int sectorIndex)
		{
			XmlElement sector = Sector(missionKey, sectorIndex);
			if (sector == null)
				return null;
			float[] pos = Floats(sector.GetAttribute("Position")), size = Floats(sector.GetAttribute("Size"));
			return new[] { pos[0], pos[2], size[0] / 2, size[2] / 2 };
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
	}
}
