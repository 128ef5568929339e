/*
 * A map sector: a box with an index, background-music names and child spawns, enemies and enemy
 * groups. OnDrawGizmos draws the box, a numbered icon and spawn icons. GetMonsterList turns the
 * child enemies into a list of data keys. Each key appears once per _create_count, and when
 * apply_rate is true chance rules decide which enemies are included.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 扇区信息
/// </summary>
public class fcMapInfoSector : fcMapInfoBase
{
	//索引
	[fcXmlMapData("Index", true)]
	public int _index = -1;
	//位置
	[fcXmlMapData("Position", true)]
	public Vector3 _position = Vector3.zero;
	//大小
	[fcXmlMapData("Size", true)]
	public Vector3 _size = Vector3.one;
	//背景音乐
	[fcXmlMapData("BGM", false)]
	public string _BGM = string.Empty;
	[fcXmlMapData("BGM2", false)]
	public string _BGM2 = string.Empty;
	//显示size
	[fcXmlMapData("ShowSize", false)]
	public bool _show_size = true;
	
	/// <summary>
	/// 绘制编辑器辅助信息
	/// </summary>
	public void OnDrawGizmos()
	{
		Gizmos.DrawWireCube(_position,_size);
		
		// Only indices 1 to 15 get an icon, named from the index, such as "3.png".
		if (_index > 0 && _index <= 15)
		{
			Gizmos.DrawIcon(_position, _index + ".png", false);
		}
		
		//出生点
		fcMapInfoSpawn[] spawns = this.GetChilds<fcMapInfoSpawn>();

        foreach (fcMapInfoSpawn temp in spawns)
        {
            Gizmos.DrawIcon(temp._position, "spawn.png", false);
        }
	}

    /// <summary>
    /// 获得扇区内的怪物数据列表
    /// </summary>
    /// <param name="apply_rate"></param>
    /// <returns></returns>
    public List<int> GetMonsterList(bool apply_rate = false)
    {
        List<int> monster_key_list = new List<int>();

        fcMapInfoEnemy[] enemys = this.GetChilds<fcMapInfoEnemy>();

        if (null != enemys)
        {
            foreach (fcMapInfoEnemy temp in enemys)
            {
                if (apply_rate)
                {
                    // An enemy with rate below 100 is kept when the draw from 0–99 is below its
                    // rate. For example, rate 30 is kept with a 30% chance. Rates of 100 or more
                    // are always kept.
                    if (temp._create_rate < 100 && temp._create_rate <= UnityEngine.Random.Range(0, 100))
                    {
                        continue;
                    }
                }

                // A _create_count of zero or less adds no key.
                for(int i=0; i< temp._create_count; ++i)
                    monster_key_list.Add(temp._data_key);
            }
        }

        fcMapInfoEnemyGroup[] enemy_groups = this.GetChilds<fcMapInfoEnemyGroup>();

        if (null != enemy_groups)
        {
            foreach (fcMapInfoEnemyGroup temp in enemy_groups)
            {
                // Without apply_rate, every enemy in the group counts, whatever the group's create
                // type.
                if (!apply_rate)
                {
                    enemys = temp.GetChilds<fcMapInfoEnemy>();
                    foreach (fcMapInfoEnemy enemy in enemys)
                    {
                        for (int i = 0; i < enemy._create_count; ++i)
                            monster_key_list.Add(enemy._data_key);
                    }
                }
                else
                {
                    List<fcMapInfoEnemy> out_list = temp.GetEnemyList();
                    if (out_list.Count == 0)
                    {
                        continue;
                    }

                    foreach (fcMapInfoEnemy enemy in out_list)
                    {
                        // All-type groups roll each enemy's own rate here. Random-type picks are
                        // added without a second roll, since the rate already weighted the pick.
                        if (temp._create_type == fcE_EnemyGroupCreateType.All)
                        {
                            if (enemy._create_rate < 100 && enemy._create_rate <= UnityEngine.Random.Range(0, 100))
                            {
                                continue;
                            }

                            for (int i = 0; i < enemy._create_count; ++i)
                                monster_key_list.Add(enemy._data_key);
                        }
                        else
                        {
                            for (int i = 0; i < enemy._create_count; ++i)
                                monster_key_list.Add(enemy._data_key);
                        }
                    }
                }
            }
        }

        return monster_key_list;
    }
}
