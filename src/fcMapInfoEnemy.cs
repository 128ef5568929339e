using UnityEngine;

/// <summary>
/// 敌人group和区域内enemy的数据
/// </summary>
public class fcMapInfoEnemy : fcMapInfoBase
{
    //数据key
    [fcXmlMapData("Key", true, MapEvent_Bind_Type.none)]
    public int _data_key = 0;
    //重生时间
    [fcXmlMapData("RespawnTime", true, MapEvent_Bind_Type.none)]
    public float _respawn_time = 0;
    //创建攻击范围
    [fcXmlMapData("CreateRange", true, MapEvent_Bind_Type.none)]
    public float _create_range = 0;
    //没有设置smoothpath
    [fcXmlMapData("NoAgent", false, MapEvent_Bind_Type.none)]
    public bool _no_agent = false;
    //名字
    [fcXmlMapData("EnemyName", true, MapEvent_Bind_Type.none)]
    public string _enemy_name = string.Empty;
    //位置
    [fcXmlMapData("Position", true, MapEvent_Bind_Type.none)]
    public Vector3 _position = Vector3.zero;
    //朝向
    [fcXmlMapData("Forward", true, MapEvent_Bind_Type.none)]
    public Vector3 _forward = Vector3.forward;
    //生成比率
    [fcXmlMapData("CreateRate", true, MapEvent_Bind_Type.none)]
    public int _create_rate = 100;
    //建立数量
    [fcXmlMapData("CreateCount", true, MapEvent_Bind_Type.none)]
    public int _create_count = 1;
}
