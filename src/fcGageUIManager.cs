/*
 * Pools simple gauge widgets, one per fcCharacter, on top of fcUIInstantManager. UpdateUI
 * refreshes a character's gauge or creates one when none exists. Add skips observers and world
 * bosses and never takes a second slot for the same character, and Delete returns that character's
 * slot to the pool.
 */
using UnityEngine;
public class fcGageUIManager : fcUIInstantManager {	
	public fcGageUIManager()
	{
		
	}

	public fcGageUIManager(Transform parent, int count, string prefab)
	{
		_parent = parent;
		_MaxCount = count;
		_prefab = prefab;
	}

	public void UpdateUI(fcCharacter ch)
	{
		foreach(fcUIInstant instant in _instant_list)
		{
			fcUIB_SimpleGageInfo gage_info = instant as fcUIB_SimpleGageInfo;
			// Matches by battle uid, while Add and Delete match by the object returned from
			// GetData.
			if (gage_info != null && gage_info.p_iBattleUid == ch.p_battle_uid)
			{
				instant.UpdateUI();
				return;
			}
		}
		Add(ch);
	}

	public void UpdateUIAll()
	{
		foreach(fcUIInstant instant in _instant_list)
		{
			fcUIB_SimpleGageInfo gage_info = instant as fcUIB_SimpleGageInfo;
			if (gage_info != null )
			{
				instant.UpdateUI();
			}
		}
	}

	public void Add(fcCharacter ch)
	{
		if (ch.p_is_observer || ch.p_character_type == fcE_CHARACTER_TYPE.WorldBoss)
		{
			return;
		}

        if (_enable_index.Count == 0 || _instant_list.Count == 0)
	     {
	     	Instantiate();
	     }

		// The lookup runs after any refill, so a character already shown returns here without
		// consuming a free slot.
		fcUIInstant temp = GetInstInfo(ch);
		if (temp != null)
		{
			return;
		}
		int instant_index = _enable_index[0];
		_enable_index.RemoveAt(0);		
		_instant_list[instant_index].gameObject.SetActive(true);
		_instant_list[instant_index].SetData(ch);
	}

	fcUIInstant GetInstInfo(fcCharacter ch)
	{
		return _instant_list.Find(item => item.GetData() == ch );
	}

	public void Delete(fcCharacter ch)
	{
		fcUIInstant instant = GetInstInfo(ch);
		if (instant != null)
		{
			Delete(instant.p_index);
		}
	}
}
