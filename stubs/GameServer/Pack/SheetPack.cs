// Stand-in for the data tool that builds GameData_Client: the tab-separated sheets as the binary tables fcDataLoader.LoadBinary reads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace GameServer
{
    public static class SheetPack
    {
        class Column
        {
            public string Name;
            public fcE_DATA_TYPE Type;
            public int Index;
            public readonly List<KeyValuePair<int, string>> Cells = new List<KeyValuePair<int, string>>();
        }

        // Every <SheetName>.txt of the folder: row 1 column names, row 2 types, then the records keyed by the "Key" column.
        // The first int of the result is the data version, taken from the packed tables themselves.
        public static byte[] Build(string sheetsFolder, out int version)
        {
            List<string> files = new List<string>();
            if (Directory.Exists(sheetsFolder))
                files.AddRange(Directory.GetFiles(sheetsFolder, "*.txt"));
            files.Sort(StringComparer.Ordinal);

            MemoryStream body = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(body);
            writer.Write(files.Count);
            foreach (string file in files)
                WriteSheet(writer, Path.GetFileNameWithoutExtension(file), File.ReadAllText(file, Encoding.UTF8));
            writer.Flush();

            version = CdnPack.VersionOf(body.ToArray());
            MemoryStream result = new MemoryStream();
            BinaryWriter head = new BinaryWriter(result);
            head.Write(version);
            head.Write(body.ToArray());
            head.Flush();
            return result.ToArray();
        }

        static void WriteSheet(BinaryWriter writer, string sheetName, string text)
        {
            List<string[]> rows = new List<string[]>();
            foreach (string raw in text.Replace("\r", string.Empty).TrimStart('\ufeff').Split('\n'))
            {
                if (raw.Length == 0)
                    continue;
                rows.Add(Cells(raw));
            }

            List<Column> columns = new List<Column>();
            int keyIndex = -1;
            if (rows.Count >= 2)
            {
                for (int i = 0; i < rows[0].Length && i < rows[1].Length; i++)
                {
                    fcE_DATA_TYPE type = TypeOf(rows[1][i]);
                    if (type == fcE_DATA_TYPE.NONE)
                        continue;
                    Column column = new Column { Name = rows[0][i].Trim(), Type = type, Index = i };
                    if (column.Name == "Key" && type == fcE_DATA_TYPE.INT)
                    {
                        keyIndex = i;
                        columns.Insert(0, column);
                    }
                    else
                    {
                        columns.Add(column);
                    }
                }
            }

            for (int r = 2; r < rows.Count; r++)
            {
                string[] cells = rows[r];
                int key = 0;
                if (keyIndex >= 0 && keyIndex < cells.Length && !int.TryParse(cells[keyIndex].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out key))
                    throw new InvalidDataException("Sheet " + sheetName + ", row " + (r + 1) + ": Key '" + cells[keyIndex] + "' is not int");
                foreach (Column column in columns)
                {
                    if (column.Index >= cells.Length)
                        continue;
                    string cell = cells[column.Index];
                    if (cell.Trim().Length == 0 && column.Type != fcE_DATA_TYPE.STRING && column.Type != fcE_DATA_TYPE.STRINGTRANS)
                        continue;
                    column.Cells.Add(new KeyValuePair<int, string>(key, cell));
                }
            }

            WriteString(writer, sheetName);
            writer.Write(columns.Count);
            foreach (Column column in columns)
            {
                WriteString(writer, column.Name);
                writer.Write((int)column.Type);
                writer.Write(column.Cells.Count);
                foreach (KeyValuePair<int, string> cell in column.Cells)
                {
                    writer.Write(cell.Key);
                    WriteValue(writer, column.Type, cell.Value, sheetName, column.Name);
                }
            }
        }

        // Cells split at tabs; a line in the game's own list format ("\t," between cells, as string_Expension.ReadSubStringByTab
        // reads it) is split there.
        public static string[] Cells(string line)
        {
            if (!line.Contains("\t,"))
                return line.Split('\t');
            string[] cells = line.Split("\t,");
            for (int i = 0; i < cells.Length; i++)
                cells[i] = cells[i].Replace("\t", string.Empty);
            return cells;
        }

        static void WriteValue(BinaryWriter writer, fcE_DATA_TYPE type, string cell, string sheet, string column)
        {
            string v = cell.Trim();
            try
            {
                switch (type)
                {
                    case fcE_DATA_TYPE.INT: writer.Write(int.Parse(v, CultureInfo.InvariantCulture)); break;
                    case fcE_DATA_TYPE.FLOAT: writer.Write(float.Parse(v, CultureInfo.InvariantCulture)); break;
                    case fcE_DATA_TYPE.BOOL: writer.Write(v == "1" || (v != "0" && bool.Parse(v))); break;
                    default: WriteString(writer, cell); break;
                }
            }
            catch (FormatException)
            {
                throw new InvalidDataException("Sheet " + sheet + ", column " + column + ": '" + cell + "' is not " + type);
            }
        }

        // The type names of row 2, as fcDataLoader names them (int, string, float, bool, stringTrans), in any case.
        static fcE_DATA_TYPE TypeOf(string name)
        {
            switch (name.Trim().ToLowerInvariant())
            {
                case "int": return fcE_DATA_TYPE.INT;
                case "string": return fcE_DATA_TYPE.STRING;
                case "float": return fcE_DATA_TYPE.FLOAT;
                case "bool": return fcE_DATA_TYPE.BOOL;
                case "stringtrans": return fcE_DATA_TYPE.STRINGTRANS;
            }
            return fcE_DATA_TYPE.NONE;
        }

        // As fcUtil.ReadString reads it: int32 char count, then UTF-16LE.
        static void WriteString(BinaryWriter writer, string value)
        {
            writer.Write(value.Length);
            writer.Write(Encoding.Unicode.GetBytes(value));
        }
    }
}
