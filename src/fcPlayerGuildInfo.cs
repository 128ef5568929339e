using System;
using System.Collections.Generic;

/// <summary>
/// The player's guild: number, name, the server's guild info, own grade, members and skills, and
/// the state of the current guild match (continent, opponent, times, buffs, battle info, towers).
/// </summary>
public class fcPlayerGuildInfo
{
	public long _guild_no;
	public string _guild_name = string.Empty;
	public GuildInfo _guild_info;
	public fcE_GUILD_MEMBER_GRADE _grade = fcE_GUILD_MEMBER_GRADE.MEMBER;
	public bool _new_guild_request;
	public bool _get_log;

	public List<GuildMemberInfo> _guild_member_list = new List<GuildMemberInfo>();
	public List<GuildMemberInfo> _other_guild_member_list = new List<GuildMemberInfo>();
	public Dictionary<fcE_GUILD_SKILL, fcPlayerGuildSkillInfo> _guild_skill_list = new Dictionary<fcE_GUILD_SKILL, fcPlayerGuildSkillInfo>();
	public Dictionary<fcE_GUILD_SKILL, fcPlayerGuildSkillInfo> _other_guild_skill_list = new Dictionary<fcE_GUILD_SKILL, fcPlayerGuildSkillInfo>();

	// guild match
	public int _continent_key;
	public int _time_no;
	public bool _is_guildmatch_start;
	public bool _is_guildmatch_battlezone;
	public GuildWarOpponent _enemy_guild_info;
	public DateTime _guildmatch_wait_time;
	public DateTime _guildmatch_matching_time;
	public DateTime _guildmatch_battlezone_end_time;
	public int _guildmatch_win;
	public int _guildmatch_lose;
	public Dictionary<long, GuildWarBuffInfo> _guildmatch_buff_info = new Dictionary<long, GuildWarBuffInfo>();
	public Dictionary<long, GuildWarBattleInfo> _guildmatch_battle_info = new Dictionary<long, GuildWarBattleInfo>();
	/// <summary>
	/// Tower number to the tower's battle uid.
	/// </summary>
	public Dictionary<int, int> _tower_info = new Dictionary<int, int>();

	/// <summary>
	/// Keeps the server's info of the own guild and takes number and name from it.
	/// </summary>
	public void SetData(GuildInfo info)
	{
		_guild_info = info;
		_guild_no = info.public_info.no;
		_guild_name = fcNetManager.ConvertString(info.public_info.name);
	}

	public void Clear()
	{
		_guild_no = 0;
		_guild_name = string.Empty;
		_guild_info = null;
		_grade = fcE_GUILD_MEMBER_GRADE.MEMBER;
		_new_guild_request = false;
		_guild_member_list.Clear();
		_other_guild_member_list.Clear();
		_guild_skill_list.Clear();
		_other_guild_skill_list.Clear();
	}

	public void GuildMatchClear()
	{
		_continent_key = 0;
		_time_no = 0;
		_is_guildmatch_start = false;
		_is_guildmatch_battlezone = false;
		_enemy_guild_info = null;
		_guildmatch_wait_time = DateTime.MinValue;
		_guildmatch_matching_time = DateTime.MinValue;
		_guildmatch_battlezone_end_time = DateTime.MinValue;
		_guildmatch_win = 0;
		_guildmatch_lose = 0;
		_guildmatch_buff_info.Clear();
		_guildmatch_battle_info.Clear();
		_tower_info.Clear();
	}
}
