/*
 * Sorts guild members by accumulated guild points, highest first, with equal totals comparing as 0
 * so neither is moved ahead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

internal class GuildMemberPoint : IComparer<GuildMemberInfo>
{
    public int Compare(GuildMemberInfo x, GuildMemberInfo y)
    {
        if (x.guild_point_accumulate > y.guild_point_accumulate)
        {
            return -1;
        }
        if (x.guild_point_accumulate < y.guild_point_accumulate)
        {
            return 1;
        }
		
        return 0;
    }
}
