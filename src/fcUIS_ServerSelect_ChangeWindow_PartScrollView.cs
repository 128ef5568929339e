/*
 * Builds the group tabs of the change window from the net manager's m_server_group_list. Then it
 * auto-selects the first group the server flags IsSelected through the change window's SelectPart,
 * which calls back into SelectWorld here to highlight it.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIS_ServerSelect_ChangeWindow_PartScrollView : fcUIScrollView {

	List<fcUIS_ServerSelect_ChangeWindow_PartItem> _part_list = new List<fcUIS_ServerSelect_ChangeWindow_PartItem>();

	public void CreateItem()
	{
		_part_list.Clear();

		DeleteItemAll();

		foreach( SMGetServerGroupList.GroupStatus data in fcSingleton<fcNetManager>.Instance.m_server_group_list )
		{
			fcUIS_ServerSelect_ChangeWindow_PartItem item = AddItem< fcUIS_ServerSelect_ChangeWindow_PartItem >( "UIS_ServerSelect_PartItem" );
			item.SetData( data );
			_part_list.Add(item);
		}

		// Selection runs only after every tab is added, because SelectPart calls back into
		// SelectWorld, which walks the full _part_list.
		foreach (fcUIS_ServerSelect_ChangeWindow_PartItem part in _part_list )
		{
			if( part.p_data.IsSelected == false )
				continue;

			fcSingleton<fcUIManager>.Instance.p_server_select_ui.p_change_window.SelectPart(part.p_data.WorldNo);
			break;
		}

		AfterDo( UIWidget.Pivot.Top );
	}

	public void SelectWorld( int world_no )
	{
		foreach( fcUIS_ServerSelect_ChangeWindow_PartItem item in _part_list )
		{
			// Highlights only the tabs whose WorldNo equals world_no and clears the rest.
			item.Select((item.p_data.WorldNo != world_no) ? false : true);
		}
	}
}
