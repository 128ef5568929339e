/*
 * Builds the chat channel list. Init clears the rows and adds a first row for the player's channel
 * name. It then adds one row per configured channel, up to _max_chat_channel_count, from the data
 * manager's name list. That list is filled on first access if empty. ResetSelect and SelectItem
 * highlight rows by converted name or by position.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class fcUIG_Channel_Scrollview : fcUIScrollView
{
    #region Interfaces
    List<string> p_channel_list {
        get
        {
            // Fills the shared name list when it is empty, so later reads see data.
            if (fcSingleton<fcDataManager>.Instance._other_data._channel_name_list.Count <= 0)
            {
                ResetUILabel();
            }
            return fcSingleton<fcDataManager>.Instance._other_data._channel_name_list;
        }
    }
    #endregion

    #region UI
    public void ResetUILabel()
    {
        fcSingleton<fcDataManager>.Instance._other_data.SetChannelNameList();
    }

	#endregion

	#region Public

	public override void Init()
	{
		DeleteItemAll();

        int i = 0;
        fcUIG_ChannelItem control = AddItem<fcUIG_ChannelItem>("ChannelListItem");

        string name = fcSingleton<fcDataManager>.Instance._other_data.ConvertChannelToName(fcSingleton<fcPlayerInfo>.Instance.p_chat_channel);
        // When the current channel's name is in the list, the first row shows the previous
        // channel's name instead.
        if (CheckName(name))
        {
            name = fcSingleton<fcDataManager>.Instance._other_data.ConvertChannelToName(fcSingleton<fcPlayerInfo>.Instance.p_chat_prev_channel);
        }
        control.SetData(name, i++);
        control.p_sv = this;
		// i runs from 1 to the maximum inclusive and reads entry i - 1. A maximum of 3 adds
		// entries 0 to 2 as rows 1 to 3, four rows in all, so the list needs at least that many
		// entries.
		for( ; i <= fcSingleton<fcDataManager>.Instance._other_data._max_chat_channel_count; i++)
		{
			fcUIG_ChannelItem ui = AddItem<fcUIG_ChannelItem>("ChannelListItem");
            ui.SetData(p_channel_list[i - 1], i);
            ui.p_sv = this;
        }

		AfterDo( UIWidget.Pivot.Top );
	}

	public void ResetSelect( string name = "" )
	{
        // 번역된 텍스트 가져오기
        name = fcSingleton<fcDataManager>.Instance._other_data.ConvertChannelToName(name);

		foreach( var t in _go_grid.transform )
		{
			fcUIG_ChannelItem comp = ((Transform)t).gameObject.GetComponent<fcUIG_ChannelItem>();
			if( comp == null )
				continue;

			if( name == comp.p_name )
				comp.Select();
			else
				comp.ResetColor();
		}
	}
	
	public void SelectItem( int index)
	{
        // Indexes past the last row are ignored.
        if (index >= GetChildCount())
            return;

		fcUIG_ChannelItem comp = GetChild<fcUIG_ChannelItem>(index);
		if( comp == null )
			return;

		comp.Select();
	}

    /// <summary>
    /// Exact, case-sensitive match against the channel name list.
    /// </summary>
    public bool CheckName(string name)
    {
        foreach (string s in p_channel_list)
        {
            if (s == name)
                return true;
        }

        return false;
    }

    #endregion
}
