/*
 * String helpers for parsing sheet and command text: picking space-separated fields, splitting
 * comma lists, splitting tab-comma-joined lists, a 32-bit hash, and wrappers that forward
 * enum-name strings to fcDataType parsers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;

public static class string_Expension
{
    #region Extension Functions

    /// <param name="strOrg">원본 문자열.</param>
    /// <param name="iIndex">반환 받을 항목 (콤마 별 인덱스 넘버.)</param>
    public static string GetStrParam(this string strOrg, int iIndex)
    {
        // Each space or tab outside double quotes ends a field. Quotes toggle quoting and are
        // dropped, and consecutive separators each count, so empty fields occur. For example, 'a
        // "b c" d' with index 1 gives 'b c', and an index past the end gives an empty string.
        int param_count = 0;

        bool bIgnoreSplit = false;

        int idx = 0;
        string strBuf = string.Empty;
        for (; idx < strOrg.Length && param_count <= iIndex; idx++)
        {
            if (strOrg[idx] == '\"')
            {
                bIgnoreSplit = bIgnoreSplit == false ? true : false;
            }
            else if (bIgnoreSplit == false && (strOrg[idx] == ' ' || strOrg[idx] == '\t'))
            {
                ++param_count;
                continue;
            }
            else if (param_count == iIndex)
            {
                strBuf += strOrg[idx];
            }
        }

        return strBuf;
    }

    public static string ConvertString(this string strString, char[] strParam)
    {
        // The string itself is ignored: the text is built from the char array up to the first NUL.
        // When there is no NUL, IndexOf returns -1 and Substring throws.
        string strParamString = new string(strParam);
        return strParamString.Substring(0, strParamString.IndexOf('\0'));
    }

    public static List<int> GetSplitIntList(this string strString)
    {
        List<int> list_int = new List<int>();
        string[] astrSplit = strString.Split(',');
        if (astrSplit.Length > 0)
        {
            foreach (string str in astrSplit)
            {
                // Convert.ToInt32 throws on a non-numeric or empty field. Zero and negative values
                // are dropped, so '3,0,-2,5' gives [3,5].
                int iValue = Convert.ToInt32(str);
                if (iValue > 0)
                {
                    list_int.Add(iValue);
                }
            }
        }

        return list_int;
    }

    /// <summary>
    /// Compares every pair of items, so the cost grows with the square of the count. An empty or
    /// single-item list gives false.
    /// </summary>
    public static bool IsDuplicateValue(this List<int> list_value)
    {
        for (int idx_self = 0; idx_self < list_value.Count; idx_self++)
        {
            for (int idx_target = idx_self + 1; idx_target < list_value.Count; idx_target++)
            {
                if (list_value[idx_self] == list_value[idx_target])
                {
                    return true;
                }
            }
        }

        return false;
    }

    public static List<string> GetSplitStringList(this string strString)
    {
        List<string> list_string = new List<string>();
        // Split always yields at least one element, so an empty string gives a list with one empty
        // entry. Items are not trimmed.
        string[] astrSplit = strString.Split(',');
        if (astrSplit.Length > 0)
        {
            foreach (string str in astrSplit)
            {
                list_string.Add(str);
            }
        }

        return list_string;
    }

    /// 탭단위로 묶인 스트링을 다시 리스트로 추출
    public static void ReadSubStringByTab(this string strString, ref List<string> strList)
    {
        System.Text.StringBuilder strResult = new System.Text.StringBuilder();
        int splitIdx = 0;
        while (true)
        {
            // Items are separated by the two-character marker tab-comma. Every remaining tab is
            // removed from each item, and results are appended to strList without clearing it. For
            // example, 'a\t,b\t' adds 'a' and then 'b'.
            splitIdx = strString.IndexOf("\t,");
            strResult.Remove(0, strResult.Length);
            if (splitIdx == -1)
            {
                strResult.Append(strString);
            }
            else
            {
                strResult.Append(strString.Substring(0, splitIdx));
            }
            strResult.Replace("\t", string.Empty);
            strList.Add(strResult.ToString());
            if (splitIdx == -1)
            {
                break;
            }
            strString = strString.Substring(splitIdx + 2);
        }
    }

    public static void Reset(this StringBuilder strString)
    {
        strString.Remove(0, strString.Length);
    }

    public static uint Hash(this string this_string)
    {
        // For each character, the UTF-16 code is added and the bits are mixed with shift-add and
        // xor steps. A final three-step mix spreads the bits. Arithmetic wraps modulo 2^32 in the
        // default unchecked context, and an empty string hashes to 0.
        uint hash = 0;

        for (int i = 0; i < this_string.Length; i++)
        {
            hash += (char)this_string[i];
            hash += (hash << 10);
            hash ^= (hash >> 6);
        }

        hash += (hash << 3);
        hash ^= (hash >> 11);
        hash += (hash << 15);

        return hash;
    }

    // Sheet strings to their enum, through the matching fcDataType parser.
    public static fcE_ATTENDANCE_STATE_TYPE GetAttendanceType(this string strType)
    {
        return fcDataType.GetAttendanceType(strType);
    }

    public static fcE_UNIT_SIZE_TYPE GetUnitSizeType(this string strType)
    {
        return fcDataType.GetUnitSizeType(strType);
    }

    public static fcE_CHARACTER_TYPE GetCharacterType(this string strType)
    {
        return fcDataType.GetCharacterType(strType);
    }

    public static fcE_MANA_PLUS_TYPE GetManaPlusType(this string strType)
    {
        return fcDataType.GetManaPlusType(strType);
    }

    public static fcE_GUILD_ICON_TYPE GetGuildIconType(this string strType)
    {
        return fcDataType.GetGuildIconType(strType);
    }

    public static fcE_GUILD_SKILL GetGuildSkillType(this string strType)
    {
        return fcDataType.GetGuildSkillType(strType);
    }
    #endregion
}
