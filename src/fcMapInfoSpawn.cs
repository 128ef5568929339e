using System;
using UnityEngine;

/// <summary>
/// 出生点数据（main role）
/// </summary>
public class fcMapInfoSpawn : fcMapInfoBase
{
    //积点
    [fcXmlMapData("Index", false)]
    public int _index = 0;
    //位置
    [fcXmlMapData("Position", true)]
    public Vector3 _position = Vector3.zero;
}
