/*
 * Holds one row of the block list, with a blocked name and an unblock button.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Friend_Block_Item : MonoBehaviour
{
	private const string _btn_unblock = "Btn_Unblock";
	private string _name = string.Empty;

	void Awake()
	{
		fcUIEventButton.EventClick(this.gameObject, _btn_unblock, fcE_SOUND_TYPE.Button);
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_unblock, "GT_User_Unblock", true);
	}

	private void Event_Click(string strName)
	{
		if (strName == _btn_unblock)
		{
			// Unblocking removes the name, saves the list under the player's save key, then
			// rebuilds every row and the count; a name already gone does nothing.
			if(fcSingleton<fcUserConfig>.Instance.p_block_name_list.Contains(_name))
			{
				fcSingleton<fcUserConfig>.Instance.p_block_name_list.Remove(_name);
				fcSingleton<fcUserConfig>.Instance.SaveBlockName(fcSingleton<fcPlayerInfo>.Instance.p_save_option_key);
				fcSingleton<fcUIManager>.Instance.p_friend_ui.p_part_block.p_block_scrollview.AddItemList();
				// 현재 인원수 표시 업데이트
				fcSingleton<fcUIManager>.Instance.p_friend_ui.p_part_block.UpdateUILabel();
			}
		}
	}

	public void SetData(string name)
	{
		// The name is kept for the unblock lookup, which matches by string.
		_name = name;
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Contents_Label", name, false);
	}
}
