/*
 * A spawn area: index, range, area name and position, set from the same-named XML attributes when
 * a Node's Type names this class.
 */
using UnityEngine;

public class fcMapInfoAreaSpawn : fcMapInfoBase
{
	//积点
	[fcXmlMapData("Index", false, MapEvent_Bind_Type.none)]
	public int _index = 0;
	//范围
	[fcXmlMapData("Range", true, MapEvent_Bind_Type.none)]
	public float _range = 0;
	//区域名称
	[fcXmlMapData("AreaName", true, MapEvent_Bind_Type.none)]
	public string	_area_name = string.Empty;
	//位置
	[fcXmlMapData("Position", true, MapEvent_Bind_Type.none)]
	public Vector3 _position = Vector3.zero;
}
