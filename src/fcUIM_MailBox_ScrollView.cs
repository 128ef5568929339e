/*
 * Builds the mailbox rows from the mailbox's present list and keeps a map from present number to
 * row, so single rows can be removed later.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class fcUIM_MailBox_ScrollView : fcUIScrollView {

	Dictionary<ulong, GameObject> _items	=	new Dictionary<ulong, GameObject>();
	
	public override void Init()
	{
		// Rebuilds from scratch each time: the map and all existing rows are cleared before new
		// rows are added.
		_items.Clear();
		DeleteItemAll();
		
		List<PresentInfo> lis = new List<PresentInfo>();
		
		foreach (PresentInfo data in fcSingleton<fcUIManager>.Instance.p_mailbax_ui.p_present_list.Values)
		{
			if (lis.Contains(data))
				lis.Remove(data);
			
			lis.Add(data);
		}
		
		// Sorts by present number, highest first: numbers 5, 9, 7 become 9, 7, 5.
		lis.Sort(delegate(PresentInfo x, PresentInfo y)
		{
		   if (x.no > y.no)
		   		return -1;
		   if (x.no < y.no)
		   		return 1;
		   
		   return 0;
		});
		
		foreach (PresentInfo data in lis)
		{
			fcUIM_MailBox_Item item = this.AddItem<fcUIM_MailBox_Item>("MailBox_Item");
			item.SetData(data);
			
			if (_items.ContainsKey(data.no))
				_items.Remove(data.no);
			
			_items.Add(data.no, item.gameObject);
		}
		
		// The "more" row is added after all present rows, so it sits at the end.
		if(fcSingleton<fcUIManager>.Instance.p_mailbax_ui.p_more_maile)
		{
			this.AddItem<fcUIM_MailBox_More_Item>("Btn_Read_More_Item");
		}
		
		this.AfterDo(UIWidget.Pivot.Top);
	}
	
	/// <summary>
	/// Removes one row after its present was opened: it shows the reward popup for attachments,
	/// destroys the row and drops the entry from both this map and the mailbox list.
	/// </summary>
	public void	ItemDeleteRePosition(ulong present_no)
	{
		GameObject _item = null;
		
		if ( _items.TryGetValue(present_no, out _item))
		{
			fcUIM_MailBox_Item item_script = _item.GetComponent<fcUIM_MailBox_Item>();
			
			if ( item_script.p_parent_data.attach_count > 0 )
			{
				fcRewardData reward_data = new fcRewardData((fcE_REWARD_TYPE)item_script.p_parent_data.attach_type, item_script.p_parent_data.attach_value, item_script.p_parent_data.attach_count);
				//	팝업 출력
				fcSingleton<fcUIManager>.Instance.p_reward_popup.Show(reward_data, null, string.Empty, null);
			}
			
			GameObject.Destroy(_item);
			
			fcSingleton<fcUIManager>.Instance.p_mailbax_ui.p_present_list.Remove(item_script.p_parent_data.no);
			_items.Remove(present_no);
		}
		
		// Runs even when the number was not found, so the empty label and layout are always
		// refreshed.
		fcSingleton<fcUIManager>.Instance.p_mailbax_ui.UpdateLabel();
		
		this.AfterDo(UIWidget.Pivot.Top);
	}
}
