/*
 * Replaces all rows with one per character entry, then lets AfterDo settle the view with a top
 * pivot.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIS_ServerSelect_SearchWindow_ScrollView : fcUIScrollView {

	public void CreateItem( List<SMGetPlayerWorldList.PlayerWorldStatus> list )
	{
		DeleteItemAll();

		foreach( SMGetPlayerWorldList.PlayerWorldStatus data in list )
		{
			fcUIS_ServerSelect_SearchWindow_Item item = AddItem< fcUIS_ServerSelect_SearchWindow_Item >( "UIS_SearchServerItem" );
			item.SetData( data );
		}

		AfterDo( UIWidget.Pivot.Top );
	}

}
