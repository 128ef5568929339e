/*
 * One corner point; fcMapInfo.GizmoRender boxes the first two such points.
 */
using UnityEngine;

/// <summary>
/// 摄像机框
/// </summary>
public class fcMapInfoCameraBound : fcMapInfoBase
{
	[fcXmlMapData("Position", false, MapEvent_Bind_Type.none)]
	public Vector3 _position = Vector3.zero;
}
