/*
 * Rebuilds the buff list: it clears every row, then adds one row per entry in
 * p_guildmatch_buff_info, in the order stored.
 */
using UnityEngine;

public class fcUIM_GuildMatch_BuffList_Scrollview : fcUIScrollView
{
	public void Create()
	{
		DeleteItemAll();

		foreach(fcOtherData.fcGuildMatchBuff info in fcSingleton<fcDataManager>.Instance._other_data.p_guildmatch_buff_info)
		{
			fcUIM_GuildMatch_BuffList_Item item = AddItem<fcUIM_GuildMatch_BuffList_Item>("UIM_GuildMatch_Buff_Item");
			item.SetData(info);
		}

		AfterDo();
	}
}
