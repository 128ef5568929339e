/*
 * Fills one row of six grade slots in a collection scroll view. Awake creates an item slot under
 * each child named after a grade. SetData fills the slots from an fcArtifact_Collection_Item and
 * wires up their click callbacks. Both SetSelect overloads clear the markers through the
 * collection window, mark one slot green, show its details and record this row as the scroll
 * view's current item.
 */
using UnityEngine;
using System.Collections.Generic;


public class fcUIM_Artifact_Collection_Item : MonoBehaviour
{	//==========================================================//
	// Class Member - MonoBehaviour
	//==========================================================//
	#region Member - MonoBehaviour
	fcUIM_Artifact_Collection_ScrollView	scroll_view;
	/// <summary>
	/// The row data from SetData. SetSelect(grade) reads items from it by grade.
	/// </summary>
	fcArtifact_Collection_Item				artifact_list;
	List<fcUIM_ItemSlot>					_item_slot_list			= new List<fcUIM_ItemSlot>();
	#endregion


	//==========================================================//
	// MonoBehaviour Function
	//==========================================================//
	#region MonoBehaviour Function
	void	Awake()
	{
		// The children must be named after grades 0 to 5. The slot at index i is for grade i, and
		// SetSelect(grade) depends on that.
		for (int i = 0; i < 6; i++)
		{
			GameObject obj = gameObject.FindChild("" + ((fcE_ITEM_GRADE)i).ToString());
			_item_slot_list.Add( fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_ItemSlot>(obj.transform, "UIM_ItemSlot", true) );
		}
	}
	#endregion


	//==========================================================//
	// Class Function
	//==========================================================//
	#region Function
	public void SetData(fcArtifact_Collection_Item list, fcUIM_Artifact_Collection_ScrollView sv)
	{
		artifact_list	= list;
		scroll_view		= sv;

		for (int i = 0; i < 6; i++)
		{
			if (list.GetInfoItem((fcE_ITEM_GRADE)i) != null)
			{
				// Clicking a filled slot selects it by its item data, which leads to the
				// fcDataInfoItem overload.
				_item_slot_list[i].SetItem(new fcItemInfo(list.GetInfoItem((fcE_ITEM_GRADE)i)._key));

				// 클릭 했을 때
				_item_slot_list[i]._on_click_callback	=
					delegate(fcUIM_ItemSlot slot){ SetSelect(slot.p_item_info.p_data); };
			}
			else
			{
				// An empty grade gets a null item, and a UIWidget is added to the slot's object.
				_item_slot_list[i].SetItem(null);
				_item_slot_list[i].gameObject.AddComponent<UIWidget>();
			}
		}
	}


	/// <summary>
	/// Returns false without changing anything when this row has no item at the grade. Show relies
	/// on this to find the first filled grade.
	/// </summary>
	public	bool	SetSelect( fcE_ITEM_GRADE grade )
	{
		fcDataInfoItem	info	= artifact_list.GetInfoItem(grade);

		if (info == null)
			return false;

		fcSingleton<fcUIManager>.Instance.p_artifact_ui.p_collection.SelectItemAllDisable();

		_item_slot_list[(int)grade].SetMarker(true, Color.green);

		fcSingleton<fcUIManager>.Instance.p_artifact_ui.p_collection.SelectItem(info);
		scroll_view.p_cur_item	= this;

		return true;
	}

	public bool SetSelect(fcDataInfoItem info_item)
	{
		if (info_item == null)
			return false;

		fcSingleton<fcUIManager>.Instance.p_artifact_ui.p_collection.SelectItemAllDisable();

		for (int i = 0; i < _item_slot_list.Count; i++ )
		{
			// Only the first slot whose key matches is marked. If no slot matches, the details are
			// still shown.
			if (_item_slot_list[i].p_item_info != null && _item_slot_list[i].p_item_info.p_key == info_item._key)
			{
				_item_slot_list[i].SetMarker(true, Color.green);
				break;
			}
		}

		fcSingleton<fcUIManager>.Instance.p_artifact_ui.p_collection.SelectItem(info_item);
		scroll_view.p_cur_item	= this;

		return true;
	}

	//선택한 셀 서명필드 제거
	//해당 셀에 포함된 슬롯 서명필드 하얀색 변경
	public	void	SetSelectALL( bool is_select )
	{
		// Passing false turns every marker off, with white as the color.
		foreach (fcUIM_ItemSlot slot in _item_slot_list)
		{
			slot.SetMarker(is_select, Color.white);
		}
	}
	#endregion
}
