/*
 * Reads a map description from XML into this object and draws editor gizmos from it. Load reads
 * the "MapInfo" root child and fills this object's tagged fields through _LoadType. Each "Object"
 * child becomes an fcMapInfoObject in _objects. Each "Node" child becomes an instance of the class
 * named by its Type attribute and is appended to _element_list. GizmoRender and callers then read
 * typed subsets of that flat list through GetElementList. Load appends and never clears, so a
 * second Load on the same instance adds to the lists from the first.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using UnityEngine;

/// <summary>
/// 地图配置数据
/// </summary>
public class fcMapInfo
{
    /// <summary>
    /// fog数据
    /// </summary>
    [fcXmlMapData("UseFog")]
    public bool _use_fog = false;
    [fcXmlMapData("FogLinearStart")]
    public float _fog_linear_start = 0;

	
    /// <summary>
    /// Holds every "Node" element in file order, whatever its concrete type; GetElementList filters
    /// it by type.
    /// </summary>
    public List<fcMapInfoBase> _element_list = new List<fcMapInfoBase>();
    /// <summary>
    /// Holds "Object" children in file order.
    /// </summary>
    public List<fcMapInfoObject> _objects = new List<fcMapInfoObject>();
	/// <summary>
	/// 光照图文件名
	/// </summary>
    [fcXmlMapData("LightMap")]
    public List<string> _light_map_names = new List<string>();
	/// <summary>
	/// 摄像机名
	/// </summary>
	[fcXmlMapData("Camera")]
    public string	_camera_name = string.Empty;
	/// <summary>
	/// IBL文件名
	/// </summary>
    [fcXmlMapData("IBL")]
    public string _ibl_name = string.Empty;
	/// <summary>
	/// 光照探针文件名
	/// </summary>
    [fcXmlMapData("LightProbes")]
    public string _light_probes_name = string.Empty;
	/// <summary>
	/// 导航图文件名
	/// </summary>
    [fcXmlMapData("Navi", true)]
    public string _navi_name = string.Empty;
	/// <summary>
	/// 障碍物特效文件名
	/// </summary>
    [fcXmlMapData("ObstacleEffect")]
    public string _obstacle_effect_name = string.Empty;
	/// <summary>
	/// 环境光颜色
	/// </summary>
    [fcXmlMapData("AmbientColor")]
    public Color _ambient_color = Color.white;
	/// <summary>
	/// fog颜色
	/// </summary>
    [fcXmlMapData("FogColor")]
    public Color _fog_color = Color.gray;
    [fcXmlMapData("FogMode")]
    public FogMode _fog_mode = FogMode.Linear;
    [fcXmlMapData("FogDensity")]
    public float _fog_density = 0.01f;
    [fcXmlMapData("FogLinearEnd")]
    public float _fog_linear_end = 300;

	/// <summary>
	/// 加载地图数据
	/// </summary>
    public bool Load(string file_name, bool is_res_mgr = false)
    {
        fcXml xml_obj = new fcXml();
        xml_obj.Load(file_name, is_res_mgr);

        //地图信息
        fcXmlNode node = xml_obj.GetRootChild("MapInfo");

        // Runs before the child lists are read, so tagged list fields such as _light_map_names are
        // set first.
        _LoadType(this, node);

        //objects信息
        List<fcXmlNode> object_node_list = node.GetChilds("Object");

		// A null child list means the map has no "Object" children and the step is skipped.
		if (null != object_node_list)
		{
	        foreach (fcXmlNode temp in object_node_list)
	        {
	            fcMapInfoObject pObject = new fcMapInfoObject();

	            _LoadType(pObject, temp);

	            _objects.Add(pObject);
	        }
		}

        //元素节点信息
        List<fcXmlNode> node_list = node.GetChilds("Node");
        if (null != node_list)
        {
            foreach (fcXmlNode temp in node_list)
            {
                string type_name = string.Empty;
                temp.GetAttr("Type", ref type_name);

                // A node is dropped, not an error, when its Type cannot be resolved or the class
                // does not derive from fcMapInfoBase.
                Type elementType = Types.GetType(type_name, "Assembly-CSharp");
                if (null == elementType)
                {
                    continue;
                }

                fcMapInfoBase element = Activator.CreateInstance(elementType) as fcMapInfoBase;
                if (null == element)
                {
                    continue;
                }

                _LoadType(element, temp);

                // Elements are only added to the flat list here; AddChild is not called, so no
                // parent–child links are built by this method.
                _element_list.Add(element);
            }
        }

        // Returns true on every path that reaches this line.
        return true;
    }


    /// <summary>
    /// Looks at every public field of the object's runtime type. A field with an
    /// fcXmlMapDataAttribute is set from the XML attribute or child nodes of that name. A null
    /// result means "not present", and the field keeps its initializer value.
    /// </summary>
    void _LoadType(object obj_data, fcXmlNode node)
    {
        Type obj_type = obj_data.GetType();

        //查找value类型field
        FieldInfo[] pFieldInfo = obj_type.GetFields();

        foreach(FieldInfo temp in pFieldInfo)
        {
            object[] obj_score = temp.GetCustomAttributes(true);

            foreach(object kTemp in obj_score)
            {
                fcXmlMapDataAttribute attr = kTemp as fcXmlMapDataAttribute;

                if (null == attr)
                {
                    continue;
                }

                object obj_val = fcMapInfoUtil.LoadValueField(temp.FieldType, attr.p_attr_name, node);

                if (null == obj_val)
                {
                    continue;
                }

                // List fields always get a non-null value, even an empty one, so their initializer
                // lists are replaced. Array fields with no matching children return null and keep
                // their defaults.
                temp.SetValue(obj_data, obj_val);
            }
        }
    }

    /// <summary>
    /// 绘制编辑器辅助信息
    /// </summary>
    public void GizmoRender()
    {
        //处理obstacle的辅助显示
        List<fcMapInfoObstacle> obstacle_list = this.GetElementList<fcMapInfoObstacle>();

        for (int i = 0; i < obstacle_list.Count; ++i)
        {
            fcMapInfoObstacle obj = obstacle_list[i];

            bool deactive = false;

            // The label reads _sector_gate[0] and [1], so each obstacle needs a gate array of at
            // least two entries.
            _RenderObstacle(obj._position, obj._scale, obj._rotation, obj._name + "(" + obj._sector_gate[0].ToString() + "," + obj._sector_gate[1].ToString() + ")", deactive);
        }

        List<fcMapInfoMiniMapSize> minimap_size_list = this.GetElementList<fcMapInfoMiniMapSize>();

        // Only the first two elements are used, as opposite corners. For example, (0,0,0) and
        // (100,10,50) give size (100,10,50) and centre (50,5,25). Further entries are ignored.
        if (minimap_size_list.Count > 1)
        {
            Vector3 size = minimap_size_list[1]._position - minimap_size_list[0]._position;
            Vector3 center = minimap_size_list[0]._position + size * 0.5f;
            Color orig = Gizmos.color;
            Gizmos.color = Color.magenta;
            Gizmos.DrawWireCube(center, size);
            Gizmos.color = orig;
        }

        List<fcMapInfoCameraBound> pCameraBoundList = this.GetElementList<fcMapInfoCameraBound>();

        if (pCameraBoundList.Count > 1)
        {
            Vector3 size = pCameraBoundList[1]._position - pCameraBoundList[0]._position;
            Vector3 center = pCameraBoundList[0]._position + size * 0.5f;
            Color PREV_COLOR = Gizmos.color;
            // Mixes magenta and red equally so this box is told apart from the minimap box; the
            // previous gizmo colour is restored afterwards.
            Gizmos.color = Color.Lerp(Color.magenta, Color.red, 0.5f);
            Gizmos.DrawWireCube(center, size);
            Gizmos.color = PREV_COLOR;
        }
    }

    //渲染障碍
    void _RenderObstacle(Vector3 position, Vector3 scale, float rotation, string name, bool disable)
    {
        Color prev_clr = Gizmos.color;
        Gizmos.color = Color.red;

        if (disable)
        {
            Gizmos.color = Color.gray;
        }

        // Compute box corners
		Vector3[] points = new Vector3[] 
		{
			new Vector3(0.5f, 0.5f, 0.5f),
			new Vector3(0.5f, 0.5f, -0.5f),
			new Vector3(-0.5f, 0.5f, -0.5f),
			new Vector3(-0.5f, 0.5f, 0.5f),
			
			new Vector3(0.5f, -0.5f, 0.5f),
			new Vector3(0.5f, -0.5f, -0.5f),
			new Vector3(-0.5f, -0.5f, -0.5f),
			new Vector3(-0.5f, -0.5f, 0.5f)			
		};

        // Each unit-cube corner is scaled, then turned about Y by the rotation in degrees, then
        // moved to position. For example, scale (2,1,4) with rotation 90 takes corner
        // (0.5,0.5,0.5) to (1,0.5,2) and then to (2,0.5,-1).
        Quaternion quat = Quaternion.Euler(new Vector3(0, rotation, 0));

        Vector3[] cens_points = new Vector3[8];

        for(int i=0; i<points.Length; ++i)
        {
            cens_points[i] = Vector3.Scale(points[i], scale);
            cens_points[i] = quat * cens_points[i];
            cens_points[i] += position;
        }

        // Indices 0–3 are the top face and 4–7 the bottom face. The wrap 3→0 and 7→4 closes each
        // ring of four edges.
        for (int i = 0; i < 8; ++i)
        {
            int next_i = i + 1;
            if (next_i == 4)
            {
                next_i = 0;
            }
            if (next_i == 8)
            {
                next_i = 4;
            }
            Gizmos.DrawLine(cens_points[i], cens_points[next_i]);   
        }

        // Joins each top corner to the bottom corner with the same x and z, giving the four
        // vertical edges.
        for (int i = 0; i < 4; ++i)
        {
            Gizmos.DrawLine(cens_points[i], cens_points[i + 4]);
        }
        
        Gizmos.color = prev_clr;
    }

    /// <summary>
    /// Returns a new list of the elements that are T or derive from T, in file order. It is empty,
    /// not null, when none match.
    /// </summary>
    public List<T> GetElementList<T>() where T : fcMapInfoBase
    {
        List<T> element_list = new List<T>();

        for (int i = 0; i < _element_list.Count; ++i)
        {
            if (_element_list[i] is T)
            {
                element_list.Add(_element_list[i] as T);
            }
        }

        return element_list;
    }
}
