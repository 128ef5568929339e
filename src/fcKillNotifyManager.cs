using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Kills between the player heroes of a PvP battle: each hero added keeps a count of its kills in
/// a row; a kill adds one to the killer, ends the victim's row and is announced in the battle's
/// event message with the text GT_Kill_Notify ({Killer}, {Target}, {Count}). All kills of the
/// battle are counted too, for the result screen.
/// </summary>
public class fcKillNotifyManager : fcSingleton<fcKillNotifyManager>
{
	const string _text_kill = "GT_Kill_Notify";

	/// <summary>
	/// Kills in a row by battle uid.
	/// </summary>
	Dictionary<int, int> _kill_count = new Dictionary<int, int>();
	/// <summary>
	/// All kills of the battle by battle uid.
	/// </summary>
	Dictionary<int, int> _total_kill_count = new Dictionary<int, int>();

	public void AddCharacter(fcCharacter hero)
	{
		if (hero == null || _kill_count.ContainsKey(hero.p_battle_uid))
			return;
		_kill_count.Add(hero.p_battle_uid, 0);
		_total_kill_count[hero.p_battle_uid] = 0;
	}

	/// <summary>
	/// All kills of the hero in this battle.
	/// </summary>
	public int GetTotalKillCount(int battle_uid)
	{
		int count = 0;
		_total_kill_count.TryGetValue(battle_uid, out count);
		return count;
	}

	public void SetKill(fcCharacter killer, fcCharacter target)
	{
		if (target == null || _kill_count.ContainsKey(target.p_battle_uid) == false)
			return;

		_kill_count[target.p_battle_uid] = 0;

		if (killer == null || _kill_count.ContainsKey(killer.p_battle_uid) == false)
			return;

		int count = ++_kill_count[killer.p_battle_uid];
		_total_kill_count[killer.p_battle_uid] = _total_kill_count[killer.p_battle_uid] + 1;

		if (fcSingleton<fcUIManager>.Instance.p_battle_ui == null)
			return;

		fcGameText.SetText(_text_kill);
		fcGameText.Replace("{Killer}", killer.p_color_name);
		fcGameText.Replace("{Target}", target.p_color_name);
		fcGameText.Replace("{Count}", count.ToString());
		fcSingleton<fcUIManager>.Instance.p_battle_ui.SetEventMessage(fcGameText.p_temp_text);
	}

	public void ResetKillCount()
	{
		List<int> keys = new List<int>(_kill_count.Keys);
		foreach (int key in keys)
			_kill_count[key] = 0;
	}

	public void Clear()
	{
		_kill_count.Clear();
		_total_kill_count.Clear();
	}
}
