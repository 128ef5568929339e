/*
 * Component that holds one event group data object; its gizmo method draws nothing.
 */
using UnityEngine;

public class fcMapEventGroupEdit : MonoBehaviour
{
	public fcMapEventGroupData _event_group_data = new fcMapEventGroupData();

	void OnDrawGizmos ()
	{
	}
}
