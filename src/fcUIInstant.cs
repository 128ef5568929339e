/*
 * Base for items pooled by fcUIInstantManager: p_index is the item's slot in the manager's list,
 * and the virtual hooks do nothing until overridden.
 */
using UnityEngine;

public class fcUIInstant : MonoBehaviour {
	int _index = 0;
	public int p_index
	{	get{ return _index;	} set{_index = value;}}        

    public virtual  void	UpdateUI() {
	}

    public virtual void SetData(object data) {
	}
	
	public virtual object GetData()
	{
		return null;
	}
	
	public virtual void Clear()
	{		
	}
}
