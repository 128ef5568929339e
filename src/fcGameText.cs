using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// The game's texts by key, plus one shared buffer (_temp_text / p_temp_text) in which SetText,
/// Replace and Append build a message. A text file holds one "key TAB text" line per text, UTF-8;
/// the two characters \n in a text stand for a line break.
/// </summary>
public class fcGameText : fcSingleton<fcGameText>
{
    public static StringBuilder _temp_text = new StringBuilder();
    public static string p_temp_text { get { return _temp_text.ToString(); } }

    Dictionary<string, string> _texts = new Dictionary<string, string>();

    static readonly DateTime _unix_epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    //------------------------------------------------------------------------------------------
    // Loading
    //------------------------------------------------------------------------------------------

    /// <summary>
    /// Adds the texts needed before login from the TextAsset StartText_LANG in Resources/StartScene
    /// (collected by fcResourceManager.Init). file_name gets the name that was read.
    /// </summary>
    public bool LoadStartText(ref string file_name)
    {
        file_name = "StartText_" + minoNiaerviceType.LANGUAGE_TYPE.ToString() + ".txt";

        TextAsset asset = fcSingleton<fcResourceManager>.Instance.Load(file_name) as TextAsset;
        if (asset == null)
            return false;

        return _AddTexts(asset.text);
    }

    /// <summary>
    /// Replaces all texts with the downloaded GameText file of the current language, which
    /// fcResourceManager.LoadText hands over decompressed. file_name gets the name that was read.
    /// </summary>
    public bool ReloadText(out string file_name)
    {
        file_name = fcDataName.SERVICE_GAMETEXT;

        string text = fcSingleton<fcResourceManager>.Instance.LoadText(file_name);
        if (text.Length == 0)
            return false;

        _texts.Clear();
        return _AddTexts(text);
    }

    /// <summary>
    /// The same reload for callers that pass a ref; the params array only keeps its signature apart
    /// from the out form.
    /// </summary>
    public bool ReloadText(ref string file_name, params object[] none)
    {
        return ReloadText(out file_name);
    }

    bool _AddTexts(string text)
    {
        int count = 0;
        string[] lines = text.TrimStart('\uFEFF').Split('\n');
        foreach (string raw in lines)
        {
            string line = raw.TrimEnd('\r');
            int tab = line.IndexOf('\t');
            if (tab <= 0)
                continue;

            _texts[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
            ++count;
        }

        return count > 0;
    }

    //------------------------------------------------------------------------------------------
    // Lookup
    //------------------------------------------------------------------------------------------

    /// <summary>
    /// The text of key. A key there is no text for is, with check_key, taken as the text itself
    /// (callers pass built texts through SetUILabel's default get_gameText); without it, empty.
    /// </summary>
    public string GetText(string key, bool check_key = true)
    {
        string text;
        if (_texts.TryGetValue(key, out text))
            return text;

        return check_key ? key : string.Empty;
    }

    public bool IsHasText(string key)
    {
        return _texts.ContainsKey(key);
    }

    //------------------------------------------------------------------------------------------
    // Shared buffer
    //------------------------------------------------------------------------------------------

    public static void Reset()
    {
        _temp_text.Length = 0;
    }

    /// <summary>
    /// Starts the buffer over with the text of key.
    /// </summary>
    public static void SetText(string key)
    {
        Reset();
        _temp_text.Append(fcSingleton<fcGameText>.Instance.GetText(key));
    }

    public static void Append(string text)
    {
        _temp_text.Append(text);
    }

    /// <summary>
    /// Replaces every placeholder (e.g. "{Value}") in the buffer.
    /// </summary>
    public static void Replace(string placeholder, string value)
    {
        _temp_text.Replace(placeholder, value);
    }

    /// <summary>
    /// SetText(key), then Replace(placeholder, value); returns the buffer.
    /// </summary>
    public static string Replace(string key, string placeholder, string value)
    {
        SetText(key);
        Replace(placeholder, value);
        return p_temp_text;
    }

    //------------------------------------------------------------------------------------------
    // Numbers, sizes and times
    //------------------------------------------------------------------------------------------

    /// <summary>
    /// 12000 gives "12,000".
    /// </summary>
    public string GetNumberComma(long value)
    {
        return value.ToString("#,0", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A byte count as B, KB, MB or GB with two decimals, e.g. 1572864 gives "1.50 MB".
    /// </summary>
    public string GetTransFileSize(long size)
    {
        const double kb = 1024.0;
        if (size >= kb * kb * kb)
            return (size / (kb * kb * kb)).ToString("0.00", CultureInfo.InvariantCulture) + " GB";
        if (size >= kb * kb)
            return (size / (kb * kb)).ToString("0.00", CultureInfo.InvariantCulture) + " MB";
        if (size >= kb)
            return (size / kb).ToString("0.00", CultureInfo.InvariantCulture) + " KB";
        return size.ToString(CultureInfo.InvariantCulture) + " B";
    }

    /// <summary>
    /// Every non-zero part of the time, largest first, from the texts GT_Days, GT_Hours, GT_Minutes
    /// and GT_Seconds ({Value}); 0 seconds when all are zero.
    /// </summary>
    public string GetTimeString(double seconds)
    {
        List<string> parts = _GetTimeParts(seconds);
        return string.Join(" ", parts.ToArray());
    }

    /// <summary>
    /// The largest non-zero part only, e.g. 3 hours for 3 h 20 min.
    /// </summary>
    public string GetOnePartTimeString(double seconds)
    {
        return _GetTimeParts(seconds)[0];
    }

    /// <summary>
    /// The two largest non-zero parts, e.g. 3 hours 20 minutes for 3 h 20 min 5 s.
    /// </summary>
    public string GetTwoPartTimeString(double seconds)
    {
        List<string> parts = _GetTimeParts(seconds);
        if (parts.Count > 2)
            parts.RemoveRange(2, parts.Count - 2);
        return string.Join(" ", parts.ToArray());
    }

    /// <summary>
    /// Hours, minutes and seconds as a clock, e.g. 3725 gives "01:02:05".
    /// </summary>
    public string GetTimeShortString(double seconds)
    {
        long total = (long)Math.Max(0.0, seconds);
        return string.Format("{0:00}:{1:00}:{2:00}", total / 3600, (total / 60) % 60, total % 60);
    }

    List<string> _GetTimeParts(double seconds)
    {
        long total = (long)Math.Max(0.0, seconds);
        long days = total / 86400;
        long hours = (total / 3600) % 24;
        long minutes = (total / 60) % 60;
        long secs = total % 60;

        List<string> parts = new List<string>();
        if (days > 0)
            parts.Add(_GetTimePart("GT_Days", days));
        if (hours > 0)
            parts.Add(_GetTimePart("GT_Hours", hours));
        if (minutes > 0)
            parts.Add(_GetTimePart("GT_Minutes", minutes));
        if (secs > 0 || parts.Count == 0)
            parts.Add(_GetTimePart("GT_Seconds", secs));
        return parts;
    }

    string _GetTimePart(string key, long value)
    {
        return GetText(key).Replace("{Value}", value.ToString());
    }

    /// <summary>
    /// The text GT_Init_Time with {Time} set to the reset time of day (time seconds after server
    /// midnight) on this device's clock as "HH : mm"; empty when there is no reset.
    /// </summary>
    public string GetResetTime(fcE_TIME_TYPE time_type, int time)
    {
        if (time_type == fcE_TIME_TYPE.None || time_type == fcE_TIME_TYPE.Count)
            return string.Empty;

        DateTime reset = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(time);
        DateTime local = fcSingleton<fcPlayerInfo>.Instance.GetTransLocalTime(reset);
        return GetText("GT_Init_Time").Replace("{Time}", local.ToString("HH : mm"));
    }

    /// <summary>
    /// The date as "yyyy.MM.dd (Mon)"; is_short leaves out the year and with_time adds " HH : mm".
    /// </summary>
    public string GetDateYMDW(DateTime date, bool is_short, bool with_time = false)
    {
        string text = date.ToString(is_short ? "MM.dd" : "yyyy.MM.dd", CultureInfo.InvariantCulture);
        text += " (" + date.ToString("ddd", CultureInfo.InvariantCulture) + ")";
        if (with_time)
            text += " " + date.ToString("HH : mm", CultureInfo.InvariantCulture);
        return text;
    }

    /// <summary>
    /// A Unix time in seconds as a UTC date.
    /// </summary>
    public DateTime FromTimestamp(int timestamp)
    {
        return _unix_epoch.AddSeconds(timestamp);
    }

    /// <summary>
    /// The moment that lies the given number of seconds from now.
    /// </summary>
    public DateTime ConvertRemainTime(double seconds)
    {
        return DateTime.Now.AddSeconds(seconds);
    }

    /// <summary>
    /// The block reason text GT_Block_Reason_n and, on a new line, GT_Remain_Time with {Time} set to
    /// the remaining block time. is_chat is taken as the callers pass it.
    /// </summary>
    public string GetBlockReason(float remain_seconds, int reason, bool is_chat = true)
    {
        string text = GetText("GT_Block_Reason_" + reason.ToString());
        string remain = GetText("GT_Remain_Time").Replace("{Time}", GetTimeString(remain_seconds));
        if (text.Length == 0)
            return remain;
        return text + "\n" + remain;
    }

    //------------------------------------------------------------------------------------------
    // Names
    //------------------------------------------------------------------------------------------

    /// <summary>
    /// The equip slot's name, GT_ITEM_EQUIP_TYPE_slot.
    /// </summary>
    public string GetEquipItemString(byte equip_type)
    {
        return GetText("GT_ITEM_EQUIP_TYPE_" + ((fcE_ITEM_EQUIP_TYPE)equip_type).ToString());
    }

    /// <summary>
    /// The angel stone's name, with its attribute emoticons when use_emoticon is set, followed by
    /// " +n" when skill is given and reinforced n times. other_skill is taken as the callers pass it.
    /// </summary>
    public string GetAngelStoneNameCount(fcDataInfoSkill data, bool use_emoticon = false, fcSkill skill = null, fcSkill other_skill = null)
    {
        string name = use_emoticon ? data.GetEmoticonName() : data.p_name;
        if (skill != null && skill.p_reinforce_level > 0)
            name += " +" + skill.p_reinforce_level.ToString();
        return name;
    }

    /// <summary>
    /// True when the name holds anything but letters and digits.
    /// </summary>
    public bool IsFilterName(string name)
    {
        foreach (char c in name)
        {
            if (char.IsLetterOrDigit(c) == false)
                return true;
        }
        return false;
    }
}
