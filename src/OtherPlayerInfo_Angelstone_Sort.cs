/*
 * Orders SkillInfo entries from highest to lowest by level, then grade, then reinforce_level, then
 * point, where each later key only breaks ties in the earlier ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
using System.Xml.Serialization;

class OtherPlayerInfo_Angelstone_Sort : IComparer<SkillInfo>
{
    public int Compare(SkillInfo x, SkillInfo y)
    {
        // Comparing y against x rather than x against y puts higher values first, so level 5 sorts
        // before level 3.
        int retValue = y.level.CompareTo(x.level);
        if (retValue != 0)
            return retValue;

        retValue = y.grade.CompareTo(x.grade);
        if (retValue != 0)
            return retValue;

        retValue = y.reinforce_level.CompareTo(x.reinforce_level);
        if (retValue != 0)
            return retValue;

        return y.point.CompareTo(x.point);
    }
}
