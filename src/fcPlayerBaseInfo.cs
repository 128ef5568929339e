using System;

/// <summary>
/// Account and player values of one player: numbers, name, level, currencies, stamina per type.
/// </summary>
public class fcPlayerBaseInfo
{
	public long m_account_no;
	public ulong m_player_no;
	public string m_name = string.Empty;
	public string m_message = string.Empty;
	public int p_level;
	public uint m_exp;
	public int p_frame_key;

	public int m_gold;
	public int m_carat;
	public int m_reward_carat;
	public int m_purchase_carat;
	public int m_month_carat;

	// The VIP point is the count of the VIP point game-point item the player holds; the level follows from it.
	public int _vip_point { get { return fcSingleton<fcPlayerInfo>.Instance.FindItemCount(fcE_ITEM_GAMEPOINT_TYPE.VIPPoint); } }
	public int _vip { get { return fcSingleton<fcDataManager>.Instance.GetVipLevel(_vip_point); } }

	public int m_slot_count;
	public int _warehouse_slot_size;

	public ulong m_leader_hero_no;
	public int m_leader_hero_key;
	public int m_battle_record_refresh_day;

	public DateTime m_chat_block_time;
	public int m_chat_block_reason;

	public int[] _stamina = new int[(int)fcE_STAMINA_TYPE.Count];
	public int[] _next_stamina_second = new int[(int)fcE_STAMINA_TYPE.Count];
	public DateTime[] _next_stamina_datetime = new DateTime[(int)fcE_STAMINA_TYPE.Count];
	public int[] _stamina_purchase_count = new int[(int)fcE_STAMINA_TYPE.Count];

	/// <summary>
	/// Exp needed for the next level, from the player level sheet.
	/// </summary>
	public uint m_max_exp
	{
		get
		{
			if (fcSingleton<fcDataManager>.Instance.p_player_max_info_count == 0)
				return 0;
			return fcSingleton<fcDataManager>.Instance.GetPlayerMaxExp(p_level);
		}
	}

	public string m_color_name
	{
		get { return fcSingleton<fcUIManager>.Instance.GetVIPNameColor(m_name, _vip_point); }
	}

	/// <summary>
	/// Takes the gold totals the server sent; gold is their sum.
	/// </summary>
	public void AddGold(int reward_gold, int purchase_gold)
	{
		m_gold = reward_gold + purchase_gold;
	}

	/// <summary>
	/// Takes the carat totals the server sent; m_carat is their sum.
	/// </summary>
	public void AddCarat(int reward_carat, int purchase_carat)
	{
		m_reward_carat = reward_carat;
		m_purchase_carat = purchase_carat;
		m_carat = reward_carat + purchase_carat;
	}

	public void Clear()
	{
		m_account_no = 0;
		m_player_no = 0;
		m_name = string.Empty;
		m_message = string.Empty;
		p_level = 0;
		m_exp = 0;
		p_frame_key = 0;
		m_gold = 0;
		m_carat = 0;
		m_reward_carat = 0;
		m_purchase_carat = 0;
		m_month_carat = 0;
		m_slot_count = 0;
		_warehouse_slot_size = 0;
		m_leader_hero_no = 0;
		m_leader_hero_key = 0;
		m_battle_record_refresh_day = 0;
		m_chat_block_time = DateTime.MinValue;
		m_chat_block_reason = 0;
		Array.Clear(_stamina, 0, _stamina.Length);
		Array.Clear(_next_stamina_second, 0, _next_stamina_second.Length);
		Array.Clear(_next_stamina_datetime, 0, _next_stamina_datetime.Length);
		Array.Clear(_stamina_purchase_count, 0, _stamina_purchase_count.Length);
	}
}
