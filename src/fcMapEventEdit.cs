/*
 * Component that holds one map event data object as an editable field.
 */
using UnityEngine;

public class fcMapEventEdit : MonoBehaviour
{
	public fcMapEventData _event_data = new fcMapEventData();
}
