/*
 * Builds the select box's reward list. Init replaces all slots with one per reward, routes each
 * slot's click to the global select box and selects the first reward. ClearItemMaker hides every
 * slot's marker so that a new one can be highlighted.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcUIG_SelectBox_ScrollView : fcUIScrollView
{
	private List<fcUIG_ItemRewardSlot> _reward_list = new List<fcUIG_ItemRewardSlot>();
	//----------------------------------------------------------------------------------------------------
	/// <summary>
	/// 초기화
	/// </summary>
	/// <param name="reward_data"></param>
	public void Init(List<fcRewardData> reward_data)
	{
		DeleteItemAll();

		// 새로 갱신
		for (int i = 0; i < reward_data.Count; ++i)
		{
			fcUIG_ItemRewardSlot slot = AddItem<fcUIG_ItemRewardSlot>( "ItemRewardSlot" );
			if( slot != null )
			{
				slot.SetItem(reward_data[i]);
				slot._on_click_callback = fcSingleton<fcUIManager>.Instance.p_select_box.OnSlotClick;
			}

			if( i == 0 )
			{
				// Selecting the first reward during Init fills the description and gives Get a
				// selection right away.
				fcSingleton<fcUIManager>.Instance.p_select_box.OnSlotClick(slot);
			}

			_reward_list.Add(slot);
		}

		Reposition();
	}
	//----------------------------------------------------------------------------------------------------
	public void ClearItemMaker()
	{
		foreach(var slot in _reward_list)
		{
			if (slot == null) continue;
			slot.SetMarker(false, Color.white);
		}
	}	
}
