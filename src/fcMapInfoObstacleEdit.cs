/*
 * Shows an obstacle box in the scene and copies it to and from a record. The gizmo draws the
 * transformed unit cube as twelve red edges. The record keeps position, scale, yaw only and two
 * sector gate values.
 */
using System;
using UnityEngine;

public class fcMapInfoObstacleEdit : MonoBehaviour
{
	/// <summary>
	/// Corners of a unit cube centred on the origin: the first four form the top face at y = +0.5
	/// and the last four the bottom face, each in the same winding order.
	/// </summary>
	private Vector3[] _verts = new Vector3[]
	{
		new Vector3(0.5f, 0.5f, 0.5f),
		new Vector3(0.5f, 0.5f,-0.5f),
		new Vector3(-0.5f, 0.5f,-0.5f),
		new Vector3(-0.5f, 0.5f, 0.5f),
		new Vector3(0.5f,-0.5f, 0.5f),
		new Vector3(0.5f,-0.5f,-0.5f),
		new Vector3(-0.5f,-0.5f,-0.5f),
		new Vector3(-0.5f,-0.5f, 0.5f),
	};

	/// <summary>
	/// Two gate values, copied element by element to and from the record.
	/// </summary>
	public int[] _sector_gate = new int[2];
	
	void OnDrawGizmos()
	{
		Color saveColor = Gizmos.color;
		Gizmos.color = Color.red;
		
		Vector3[] verts = new Vector3[8];
		
		// Each corner is scaled, then rotated, then moved, which matches how the transform places
		// a unit cube.
		for (int i = 0; i < _verts.Length; ++i) {
			verts[i] = Vector3.Scale(_verts[i], transform.localScale);
			verts[i] = transform.rotation*verts[i];
			verts[i] = verts[i]+transform.position;
		}
		
		// j wraps from 4 to 0 and from 8 to 4, so corner 3 joins corner 0 and corner 7 joins
		// corner 4, closing the top and bottom rings.
		for (int i = 0; i < 8; ++i) {
			int j = i + 1;
			if (j == 4) j = 0;
			if (j == 8) j = 4;
			
			Gizmos.DrawLine(verts[i],verts[j]);
		}
		
		// Joins each top corner to the bottom corner under it, giving the four vertical edges.
		for (int i = 0; i < 4; ++i)
			Gizmos.DrawLine(verts[i],verts[i + 4]);
		
		Gizmos.color = saveColor;
	}
	
	public fcMapInfoBase GetMapInfoData()
	{		
		fcMapInfoObstacle info_data = new fcMapInfoObstacle();
		info_data._name = this.gameObject.name;
		info_data._position = this.gameObject.transform.position;
		info_data._scale = this.gameObject.transform.localScale;
		// Only the y angle is kept, and SetMapInfoData rebuilds the rotation with x and z at zero,
		// so any tilt is lost when saved and loaded.
		info_data._rotation = this.gameObject.transform.rotation.eulerAngles.y;
		// Copies as many values as this array holds, so the record's array must be at least that
		// long.
		System.Array.Copy(_sector_gate, info_data._sector_gate, _sector_gate.Length);
		return info_data;
	}
	
	public void SetMapInfoData(fcMapInfoBase info_data, fcFilePath file_path)
	{	
		fcMapInfoObstacle obstacle_info = info_data as fcMapInfoObstacle;
		this.gameObject.name = obstacle_info._name;
		this.gameObject.transform.position = obstacle_info._position;
		this.gameObject.transform.localScale = obstacle_info._scale;
		this.gameObject.transform.rotation = Quaternion.Euler (new Vector3 (0f, obstacle_info._rotation, 0f));

		System.Array.Copy (obstacle_info._sector_gate, _sector_gate, obstacle_info._sector_gate.Length);
	}
}
