using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 地图信息基类
/// </summary>
public class fcMapInfoBase
{
	//名
	[fcXmlMapData("Name", false, MapEvent_Bind_Type.none)]
	public string _name = string.Empty;
    //孩子们的数据
    private List<fcMapInfoBase> _list_child = new List<fcMapInfoBase>();

    /// <summary>
    /// 孩子们
    /// </summary>
    public List<fcMapInfoBase> p_list_child
    {
        get
        {
            // The live list is returned, not a copy, so callers can change the children directly.
            return _list_child;
        }
    }

    /// <summary>
    /// 添加孩子
    /// </summary>
    /// <param name="child_info"></param>
    public void AddChild(fcMapInfoBase child_info)
    {
        _list_child.Add(child_info);
    }

    /// <summary>
    /// 获得孩子
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public T[] GetChilds<T>()
    {
        // Filters children by runtime type and keeps insertion order; with no matches it returns
        // an empty array, never null.
        List<T> list = new List<T>();

        for(int i=0; i<_list_child.Count; ++i)
        {
            if (_list_child[i] is T)
            {
                // The is-check has already passed, so the conversion here acts only as a
                // cast.
                list.Add((T)(object)_list_child[i]);
            }   
        }
        return list.ToArray();
    }
}
