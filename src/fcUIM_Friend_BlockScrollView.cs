/*
 * Rebuilds the block-list rows from the saved blocked names, one item per name, and shows the
 * empty notice on the block part only when no names are saved.
 */
using System;
using UnityEngine;

public class fcUIM_Friend_BlockScrollView : fcUIScrollView
{
    public void AddItemList()
    {
        DeleteItemAll();

		foreach (string name in fcSingleton<fcUserConfig>.Instance.p_block_name_list)
		{				
			fcUIM_Friend_Block_Item item = AddItem<fcUIM_Friend_Block_Item>( "UIM_Friend_Block_Item" );
			item.SetData(name);
		}

        // Reaches the notice through the UI manager's friend screen.
        if( fcSingleton<fcUserConfig>.Instance.p_block_name_list.Count <= 0 ) fcSingleton< fcUIManager >.Instance.p_friend_ui.p_part_block.p_go_desc_label.SetActive( true );
        else                                                                  fcSingleton< fcUIManager >.Instance.p_friend_ui.p_part_block.p_go_desc_label.SetActive( false );
        AfterDo(UIWidget.Pivot.Top);
    }

}
