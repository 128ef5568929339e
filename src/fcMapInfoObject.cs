using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A placed object; it does not derive from fcMapInfoBase and is loaded from Object nodes.
/// </summary>
public class fcMapInfoObject
{
	/// <summary>
	/// 文件名
	/// </summary>
	[fcXmlMapData("Name", false)]
	public string   _name = string.Empty;
	/// <summary>
	/// 位置
	/// </summary>
	[fcXmlMapData("Position", false)]
	public Vector3 _position = Vector3.zero;
	/// <summary>
	/// 尺寸
	/// </summary>
	[fcXmlMapData("Scale", false)]
	public Vector3 _scale = Vector3.one;
	/// <summary>
	/// 旋转
	/// </summary>
	[fcXmlMapData("Rotation", false)]
	public Vector3 _rotation = Vector3.zero;
	/// <summary>
	/// 光照图序号
	/// </summary>
	[fcXmlMapData("LightMapIndex", false)]
	public List<int> _lightmap_indexs = new List<int>();
	/// <summary>
	/// 光照图偏移
	/// </summary>
	[fcXmlMapData("LightMapOffset", false)]
	public List<Vector4>	_lightmap_offsets  = new List<Vector4>();
}
