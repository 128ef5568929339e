// Stand-in for the game servers' shop tables and the trade market: the rows of the sheets the client also loads
// (Assets/Data/Sheets: Shop, RandomGroup, Item's types, OtherDataOne's numbers).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace GameServer
{
	public class ShopRow
	{
		public int Key;
		public string SellType;
		public int SellValue;
		public string BuyType;
		public int BuyValue;
		public int Param1;
		public string Android;
		public int ShopKey;
		public int RandomGroupKey;
		// Hours before a product with a time limit can be bought again (0: none).
		public int Time;
	}

	// A row of the random group sheet: one thing a random draw of its group can give.
	public class RandomGroupRow
	{
		public int Group;
		public int Rate;
		public string Type;
		public int Value;
		public int Count;
	}

	// An item put up for sale on the trade market, with its options (null: none).
	public class TradeEntry
	{
		public ulong TradeNo;
		public long SellerNo;
		public string SellerName;
		public ulong ItemNo;
		public int ItemKey;
		public byte Reinforce;
		public int Price;
		public ItemOption[] Options;
	}

	// A line of a player's trade history (1 bought, 2 sold), with the time of the sale.
	public class TradeRecord
	{
		public byte Type;
		public string Opponent;
		public int ItemKey;
		public int Price;
		public System.DateTime Time = System.DateTime.UtcNow;
	}

	public partial class GameState
	{
		private Dictionary<int, ShopRow> _shop_rows;
		private Dictionary<int, string> _item_types;

		// The trade market's open sales, oldest first.
		public readonly List<TradeEntry> Trades = new List<TradeEntry>();
		private ulong _next_trade_no = 1;

		public ulong NewTradeNo()
		{
			lock (Sync)
			{
				return _next_trade_no++;
			}
		}

		// The ItemType column of the item sheet for an item key (empty for an unknown key).
		public string ItemType(int key)
		{
			lock (Sync)
			{
				if (_item_types == null)
				{
					_item_types = new Dictionary<int, string>();
					foreach (Dictionary<string, string> row in ReadSheet(Path.Combine(FindAssets(), "Data", "Sheets", "Item.txt")))
						_item_types[int.Parse(row["Key"])] = row["ItemType"].Trim();
				}
				string type;
				return _item_types.TryGetValue(key, out type) ? type : string.Empty;
			}
		}

		private static List<Dictionary<string, string>> ReadSheet(string file)
		{
			List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
			if (!File.Exists(file))
				return rows;
			string[] lines = File.ReadAllText(file, Encoding.UTF8).Replace("\r", string.Empty).TrimStart('\ufeff').Split('\n');
			if (lines.Length < 2)
				return rows;
			string[] names = SheetPack.Cells(lines[0]);
			for (int i = 2; i < lines.Length; i++)
			{
				string[] cells = SheetPack.Cells(lines[i]);
				if (cells.Length < names.Length)
					continue;
				Dictionary<string, string> row = new Dictionary<string, string>();
				for (int c = 0; c < names.Length; c++)
					row[names[c].Trim()] = cells[c];
				rows.Add(row);
			}
			return rows;
		}

		// Pending cash orders: payload → (player, shop key), from PurchaseCashItemReq until consumed or failed.
		public readonly Dictionary<int, KeyValuePair<long, int>> CashOrders = new Dictionary<int, KeyValuePair<long, int>>();
		private int _next_payload = 1;

		public int NewPayload()
		{
			lock (Sync)
			{
				return _next_payload++;
			}
		}

		// Every row of the shop sheet (the sheet is read once).
		public List<ShopRow> ShopRows()
		{
			ShopRow(0);
			lock (Sync)
				return new List<ShopRow>(_shop_rows.Values);
		}

		private List<RandomGroupRow> _random_group_rows;

		// The rows of one group of the random group sheet.
		public List<RandomGroupRow> RandomGroup(int group)
		{
			lock (Sync)
			{
				if (_random_group_rows == null)
				{
					_random_group_rows = new List<RandomGroupRow>();
					foreach (Dictionary<string, string> cells in ReadSheet(Path.Combine(FindAssets(), "Data", "Sheets", "RandomGroup.txt")))
					{
						RandomGroupRow row = new RandomGroupRow();
						row.Group = int.Parse(cells["GroupKey"]);
						row.Rate = int.Parse(cells["Rate"]);
						row.Type = cells["RandomGroupType"].Trim();
						row.Value = int.Parse(cells["ValueKey"]);
						row.Count = int.Parse(cells["Count"]);
						_random_group_rows.Add(row);
					}
				}
				return _random_group_rows.FindAll(r => r.Group == group);
			}
		}

		private Dictionary<string, Dictionary<string, string>> _other_data_rows;

		// A number column (Int1, Float1, Float2) of the named row of the OtherDataOne sheet, as an
		// int (0 when there is none).
		public int OtherDataInt(string name, string column = "Int1")
		{
			lock (Sync)
			{
				if (_other_data_rows == null)
				{
					_other_data_rows = new Dictionary<string, Dictionary<string, string>>();
					foreach (Dictionary<string, string> cells in ReadSheet(Path.Combine(FindAssets(), "Data", "Sheets", "OtherDataOne.txt")))
						_other_data_rows[cells["Name"].Trim()] = cells;
				}
				Dictionary<string, string> row;
				float value;
				if (!_other_data_rows.TryGetValue(name, out row) || !float.TryParse(row[column], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
					return 0;
				return (int)value;
			}
		}

		public ShopRow ShopRow(int key)
		{
			lock (Sync)
			{
				if (_shop_rows == null)
					_shop_rows = ReadShopSheet(Path.Combine(FindAssets(), "Data", "Sheets", "Shop.txt"));
				ShopRow row;
				return _shop_rows.TryGetValue(key, out row) ? row : null;
			}
		}

		// The Assets folder above the running program or this source file.
		private static string FindAssets([CallerFilePath] string source = "")
		{
			foreach (string start in new[] { AppContext.BaseDirectory, Path.GetDirectoryName(source) })
				for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
				{
					string path = Path.Combine(dir.FullName, "Assets");
					if (Directory.Exists(Path.Combine(path, "Data")))
						return path;
				}
			return Path.Combine(Directory.GetCurrentDirectory(), "Assets");
		}

		private static Dictionary<int, ShopRow> ReadShopSheet(string file)
		{
			Dictionary<int, ShopRow> rows = new Dictionary<int, ShopRow>();
			if (!File.Exists(file))
				return rows;
			string[] lines = File.ReadAllText(file, Encoding.UTF8).Replace("\r", string.Empty).TrimStart('\ufeff').Split('\n');
			if (lines.Length < 2)
				return rows;
			List<string> names = new List<string>(SheetPack.Cells(lines[0]));
			for (int i = 2; i < lines.Length; i++)
			{
				string[] cells = SheetPack.Cells(lines[i]);
				if (cells.Length < names.Count)
					continue;
				ShopRow row = new ShopRow();
				row.Key = int.Parse(cells[names.IndexOf("Key")]);
				row.SellType = cells[names.IndexOf("SellType")].Trim();
				row.SellValue = int.Parse(cells[names.IndexOf("SellValue")]);
				row.BuyType = cells[names.IndexOf("BuyType")].Trim();
				row.BuyValue = int.Parse(cells[names.IndexOf("BuyValue")]);
				row.Param1 = int.Parse(cells[names.IndexOf("Param1")]);
				row.Android = cells[names.IndexOf("Android")].Trim();
				row.ShopKey = int.Parse(cells[names.IndexOf("ShopKey")]);
				row.RandomGroupKey = int.Parse(cells[names.IndexOf("RandomGroupKey")]);
				row.Time = int.Parse(cells[names.IndexOf("Time")]);
				rows[row.Key] = row;
			}
			return rows;
		}
	}
}
