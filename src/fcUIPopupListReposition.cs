/*
 * After a click, waits 0.1 seconds, then moves the object named Drop-down List under the same
 * parent so its x is minus its collider width and its y is -80.
 */
using System.Collections.Generic;

using UnityEngine;
public class fcUIPopupListReposition : MonoBehaviour
{
	public fcUIPopupListReposition()
	{

	}

	void OnClick()
	{
		Invoke("Reposition", 0.1f );

	}

	void Reposition()
	{
		GameObject go_drop_down = fcGameObject.FindChild(gameObject.transform.parent.gameObject,  "Drop-down List");
			
		if (go_drop_down == null)
		{
			return;
		}

		// Adding a widget collider is what supplies the BoxCollider whose size gives the list
		// width.
		NGUITools.AddWidgetCollider(go_drop_down);
		BoxCollider box = go_drop_down.GetComponent<BoxCollider>();
		go_drop_down.gameObject.transform.localPosition = new Vector3(-box.size.x, -80, 0);


	}
}
