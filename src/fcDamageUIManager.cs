/*
 * Pools damage UI elements, reporting whether a character already has one and pushing earlier ones
 * for the same character upward when a new one appears.
 */
using UnityEngine;
public class fcDamageUIManager : fcUIInstantManager {
	public fcDamageUIManager()
	{
		
	}
	
	public fcDamageUIManager(Transform parent, int count, string prefab)
	{
		_parent = parent;
		_MaxCount = count;
		_prefab = prefab;
	}

	public bool IsOverayUI(fcCharacter target)
	{
		foreach(fcUIB_DamageUI ui in _instant_list)
		{
			if (ui._target == target)
			{
				return true;
			}
		}
		return false;
	}
	
	public void PositionUp(fcUIB_DamageUI damage_ui)
	{
		foreach(fcUIB_DamageUI ui in _instant_list)
		{
			if (ui != damage_ui)
			{
				if (ui._target == damage_ui._target)
				{
					// Every other entry for the same target rises by 40, so after entries A, B and
					// C arrive, A sits 80 above C and B sits 40 above it.
					ui._add_pos.y += 40.0f;
				}				
			}
		}
	}
}
