/*
 * Each frame turns this object's forward toward the main camera. A lock flag copies the camera's x
 * or y into the aim origin, which removes that axis from the facing direction.
 */
using UnityEngine;

[ExecuteInEditMode]
public class fcLookAtCamera : MonoBehaviour {
	
	Transform camera_transform;
	Transform cached_transform;

	public bool lock_axis_x;
	public bool lock_axis_y;
	
	void Start () 
	{
		camera_transform = Camera.main.transform;
		cached_transform = transform;
	}

	void Update () 
	{		
		Vector3 pos = cached_transform.position;
		
		pos.x = (lock_axis_x == true)?camera_transform.position.x:cached_transform.position.x;
		pos.y = (lock_axis_y == true)?camera_transform.position.y:cached_transform.position.y;
		cached_transform.forward = camera_transform.position - pos;
	}
}
