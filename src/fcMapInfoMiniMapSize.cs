/*
 * One corner point; fcMapInfo.GizmoRender boxes the first two such points.
 */
using UnityEngine;

public class fcMapInfoMiniMapSize : fcMapInfoBase
{
	//位置
	[fcXmlMapData("Position", false, MapEvent_Bind_Type.none)]
	public Vector3 _position = Vector3.zero;
}
