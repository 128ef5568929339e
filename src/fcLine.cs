/*
 * Stretches this object into a line between two transforms: Start caches the transform and
 * original scale, and each Update, when both points are set, centres it between them, scales local
 * z by their distance and aims it from A to B.
 */
using UnityEngine;

public class fcLine : MonoBehaviour 
{
	public Transform _point_a = null;
	public Transform _point_b = null;

	protected Transform _transform = null;
	protected Vector3	_local_scale;
	protected float		_distance = 0;

	/// <summary>
	/// 设定两个点,光线将连接此两点
	/// </summary>
	/// <param name="point_a">A点.</param>
	/// <param name="point_b">B点.</param>
	/// 
	public void		ActivePointAB(Transform point_a, Transform point_b)
	{
		_point_a		= point_a;
		_point_b		= point_b;
	}

	// Use this for initialization 
	void Start () 
	{
		Init();
	}
	
	// Update is called once per frame
	void Update () 
	{
		UpdatePoint();
	}

	// 初始化
	protected void Init()
	{
		_transform 		= transform;
		_local_scale	= _transform.localScale;
	}

	// 设置位置
	protected void UpdatePoint()
	{
		if (_point_a != null && _point_b != null)
		{
			_distance 				= Vector3.Distance(_point_a.position, _point_b.position);
			_transform.position		= (_point_a.position+_point_b.position)*0.5f;
			_transform.localScale	= new Vector3(_local_scale.x, _local_scale.y, _local_scale.z*_distance);
	        // Aiming at A plus the unit direction gives the A-to-B heading, while the up hint
	        // points toward the main camera so the line faces the viewer.
	        _transform.LookAt(_point_a.position + (_point_b.position - _point_a.position).normalized, (Camera.main.transform.position - _transform.position).normalized);
		}
	}
}
