using System;
using System.Collections.Generic;

/// <summary>
/// One hero of the player as the hero list shows it: number, key, level, name, delete wait time,
/// equipped item keys and whether it is the hero in use.
/// </summary>
public class fcHeroSimpleInfo
{
	public ulong _no;
	public int _key;
	public int _level;
	public string _name = string.Empty;
	public ulong _remain_time;
	public bool _reader;
	public List<int> _equip_item_list = new List<int>();
}
