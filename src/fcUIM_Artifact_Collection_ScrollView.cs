/*
 * Holds the rows for one collection tab, builds them once and tracks the row that currently has
 * the selection.
 */
using UnityEngine;
using System.Collections.Generic;


public class fcUIM_Artifact_Collection_ScrollView : fcUIScrollView
{	//==========================================================//
	// Class Member - MonoBehaviour
	//==========================================================//
	#region Member - MonoBehaviour
	fcUIM_Artifact_Collection_Item	_cur_item;
	#endregion


	//==========================================================//
	// MonoBehaviour Function
	//==========================================================//
	#region MonoBehaviour Function
	public fcUIM_Artifact_Collection_Item p_cur_item
	{
		get
		{
			return _cur_item;
		}

		set
		{
			_cur_item	= value;
		}
	}

	public void Init(List<fcArtifact_Collection_Item> item_data_list)
	{
		// Rows are built only when the view has no children yet. Later calls ignore the list and
		// just move back to the top pivot.
		if (GetChildCount() == 0)
		{
			for (int i = 0; i < item_data_list.Count; i++ )
			{
				fcUIM_Artifact_Collection_Item artifact_item =
					AddItem<fcUIM_Artifact_Collection_Item>("Artifact_Collection_Item");

				artifact_item.SetData(item_data_list[i], this);

				// The first row becomes current so that Show can select a grade in it before any
				// click.
				if (i == 0) _cur_item = artifact_item;
			}
		}

		SetPivot( UIWidget.Pivot.Top );
	}
	#endregion
}
