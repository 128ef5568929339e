/*
 * Each frame advances Euler angles captured at Start by RotateSpeed degrees per second and
 * rebuilds the rotation from them. It can also move the object by MovePosition per second.
 */
using UnityEngine;

[ExecuteInEditMode]
public class fcSimpleRotate : MonoBehaviour
{
	
	public float RotateSpeed = 20; //旋转速度
	public bool RotateX = true; //旋转按X轴
	public bool RotateY; //旋转按Y轴
	public bool RotateZ; //旋转按Z轴
	public bool Move; //持续移动
	public Vector3 MovePosition = Vector3.zero;

	protected Vector3 OriAngle;
	
	void Start()
	{
		OriAngle = transform.eulerAngles;
	}
	
	
	void Update()
	{		
		if (RotateX)
		{
			OriAngle.x += Time.deltaTime * RotateSpeed;
		}
		if (RotateY)
		{
			OriAngle.y -= Time.deltaTime * RotateSpeed;
		}
		if (RotateZ)
		{
			OriAngle.z -= Time.deltaTime * RotateSpeed;
		}
		// Example: speed 20 over 0.5 seconds adds 10 degrees to x, while y and z decrease.
		transform.rotation = Quaternion.Euler(OriAngle.x, OriAngle.y, OriAngle.z);
		if (Move)
		{
			transform.position += MovePosition*Time.deltaTime;
		}
	}
}
