/*
 * Pairs an entry in a doubly linked chain with a GameObject. Changing the entry's index also
 * points that object's UIListItem component back at the entry.
 */
using UnityEngine;

/// <summary>
/// List 다루기.
/// 
/// UIListItem은 List의 각 항목과 GameObject를 연결함.
/// </summary>

public class ListItemBase
{
	public ListItemBase Prev = null;
	public ListItemBase Next = null;
}

public class ListItem : ListItemBase
{
	public int Index = -1;
	public GameObject Target = null;
	
	/// <summary>
	/// Setting the index it already has does nothing, so the component is only re-pointed when the
	/// position actually changes.
	/// </summary>
	public void SetIndex (int index)
	{
		if (Index == index)
		{
			return;
		}
		
		Index = index;
		
		if(Target != null)
		{
			UIListItem comp = Target.GetComponent<UIListItem>();
			comp.list_item = this;
		}
	}
}

public class UIListItem : MonoBehaviour
{
	public ListItem list_item;
}
