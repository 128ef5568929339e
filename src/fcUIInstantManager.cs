/*
 * Keeps a growing pool of UI items built from one prefab under one parent. _instant_list holds
 * every item and _enable_index holds the free slots. Add takes the first free slot, activates it
 * and hands it data; Delete clears and hides a slot and appends it to the free list; Clear
 * destroys everything.
 */
using UnityEngine;
using System.Collections.Generic;
public class fcUIInstantManager {
	protected int			_MaxCount = 0;
	protected Transform 	_parent = null;
	protected string		_prefab = string.Empty;
	public List<fcUIInstant>	_instant_list = new List<fcUIInstant>();
	protected List<int>		_enable_index = new List<int>();

	public fcUIInstantManager()
	{
		
	}
	
	public fcUIInstantManager(Transform parent, int count, string prefab)
	{
		_parent = parent;
		_MaxCount = count;
		_prefab = prefab;
	}

	/// <summary>
	/// Adds a batch of _MaxCount inactive items numbered from the current list length, so with
	/// _MaxCount 3 the second batch gets slots 3 to 5.
	/// </summary>
	public void	Instantiate()
	{
		for (int i = 0; i < _MaxCount; ++i)
		{
			fcUIInstant inst = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIInstant >(_parent, _prefab, true);
            inst.gameObject.SetActive(false);
            inst.p_index = _instant_list.Count;
            _enable_index.Add(inst.p_index);
			_instant_list.Add(inst);								
		}
	}
	
	public void	Add(object data)
	{
		// Grows by a full batch only when no slot is free; with _MaxCount 0 nothing is created and
		// reading _enable_index[0] throws ArgumentOutOfRangeException.
		if (_enable_index.Count == 0 || _instant_list.Count == 0)
		{
			Instantiate();
		}
		int instant_index = _enable_index[0];
		_enable_index.RemoveAt(0);		
		_instant_list[instant_index].gameObject.SetActive(true);
		_instant_list[instant_index].SetData(data);
	}

	public void Delete(int iIndex)
	{
		// Out-of-range indices are ignored, and deleting the same valid index twice lists it twice
		// as free.
		if (iIndex < 0 || iIndex >= _instant_list.Count)
		{
			return;
		}
		_enable_index.Add(iIndex);
		_instant_list[iIndex].Clear();
		_instant_list[iIndex].gameObject.SetActive(false);
	}

	public void Clear()
	{
		foreach(fcUIInstant instant in _instant_list)
		{
			instant.gameObject.SetActive(false);
			GameObject.Destroy(instant.gameObject);
		}
		// Items are hidden and destroyed, and the list is emptied, so the next Add builds a
		// new batch.
		_instant_list.Clear();
		_enable_index.Clear();
	}

	/// <summary>
	/// Refreshes every item, hidden ones included.
	/// </summary>
	public virtual void Update()
	{
		foreach(fcUIInstant instant in _instant_list)
		{
			instant.UpdateUI();
		}
	}
}
