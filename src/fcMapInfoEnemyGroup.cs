/*
 * An enemy group whose enemies are held as fcMapInfoBase children. GetEnemyList chooses which of
 * them to spawn by _create_type. All takes every child enemy. Random takes up to _create_value
 * distinct enemies, weighted by _create_rate.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 敌人k组数据
/// </summary>
public class fcMapInfoEnemyGroup : fcMapInfoBase
{
    //创建类型
    [fcXmlMapData("CreateType", true, MapEvent_Bind_Type.none)]
    public fcE_EnemyGroupCreateType _create_type = fcE_EnemyGroupCreateType.All;
    //创建值
    [fcXmlMapData("CreateValue", true, MapEvent_Bind_Type.none)]
    public int _create_value = 0;
    //名字
    [fcXmlMapData("GroupName", true, MapEvent_Bind_Type.none)]
    public string _group_name = string.Empty;
    //激活
    [fcXmlMapData("Active", true, MapEvent_Bind_Type.none)]
    public bool _active = true;
    //创建点
    [fcXmlMapData("Position", false, MapEvent_Bind_Type.none)]
    public Vector3 _position = Vector3.zero;

    /// <summary>
    /// 获得敌人列表
    /// </summary>
    /// <returns></returns>
    public List<fcMapInfoEnemy> GetEnemyList()
    {
        fcMapInfoEnemy[] enemy_list = this.GetChilds<fcMapInfoEnemy>();
        List<fcMapInfoEnemy> out_list = new List<fcMapInfoEnemy>();

        // Any other create type, or Random with _create_value of zero or less, returns an empty
        // list.
        if (_create_type == fcE_EnemyGroupCreateType.All)
        {
            out_list.AddRange(enemy_list);
        }
        else if (_create_type == fcE_EnemyGroupCreateType.Random && _create_value > 0)
        {
            int count = Mathf.Min(enemy_list.Length, _create_value);

            for (int i = 0; i < count; ++i)
            {
                int random_index = _FindRandomEnemyIndex(enemy_list);

                if (-1 != random_index)
                {
                    out_list.Add(enemy_list[random_index]);

                    // GetChilds returned a new array, so nulling a slot here removes that enemy
                    // from later draws without touching the child list.
                    enemy_list[random_index] = null;
                }
            }
        }

        return out_list;
    }

    /// <summary>
    /// Picks an index with probability proportional to _create_rate among non-null entries. For
    /// example, rates 100 and 50 give a total of 150; a draw of 0–99 picks index 0 and 100–149
    /// picks index 1. A zero-rate entry is never picked. Returns -1 when the rates total zero.
    /// </summary>
    int _FindRandomEnemyIndex(fcMapInfoEnemy[] enemys)
    {
        int rate = 0;

        for (int i = 0; i < enemys.Length; ++i)
        {
            if (null == enemys[i])
            {
                continue;
            }

            rate += enemys[i]._create_rate;
        }

        int rand = UnityEngine.Random.Range(0, rate);

        int rate_check = 0;

        for (int i = 0; i < enemys.Length; ++i)
        {
            if (null == enemys[i])
            {
                continue;
            }

            rate_check += enemys[i]._create_rate;

            if (rand < rate_check)
            {
                return i;
            }
        }

        return -1;
    }
}
