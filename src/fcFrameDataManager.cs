/*
 * A process-wide cache of parsed frame characters keyed by object name, filled by
 * fcFrameData.Awake. The first registration for a name wins, and later ones are ignored. Lookups
 * return null for unknown names. Clear empties the cache, so the next Awake parses its XML again.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcFrameDataManager : fcSingleton<fcFrameDataManager>
{
    private Dictionary<string, fcFrameCharacter> _frame_data_list = new Dictionary<string, fcFrameCharacter>();


    public void AddFrameCharacter(string name, fcFrameCharacter frame_char)
    {
        if (_frame_data_list.ContainsKey(name) == true)
        {
            return;
        }

        _frame_data_list.Add(name, frame_char);
    }


    public fcFrameCharacter GetFrameCharacter(string name)
    {
        fcFrameCharacter frame_char = null;

        _frame_data_list.TryGetValue(name, out frame_char);

        return frame_char;
    }


    public void Clear()
    {
        _frame_data_list.Clear();
    }
}
