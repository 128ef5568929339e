/*
 * Caches two guild lists, the general list and search results, fills them from server
 * acknowledgements that can arrive in several packets, and builds list rows from them.
 * CreateGuildList requests a fresh list when more than 30 seconds have passed or the player's
 * guild info is null; otherwise it redraws from the cache.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class fcUIM_Guild_GuildList_ScrollView : fcUIScrollView
{
	DateTime _check_time;
	
	List<GuildPublicInfo> _item_list = new List<GuildPublicInfo>();
	
	List<GuildPublicInfo> _search_item_list = new List<GuildPublicInfo>();
	
	public void AddItemList(fcPacket_GetGuildListAck ack)
	{
		_AddInfo(ack.start,ack.end,ack.guild_count,ack.guild_public_infos);
	}
	
	public void AddSearchItemList(fcPacket_SearchGuildAck ack)
	{
		_AddInfo(ack.start,ack.end,ack.guild_count,ack.guild_public_infos,true);
	}
	
	public void AddSearchItemList(fcPacket_SearchGuildAdvancedAck ack)
	{
		_AddInfo(ack.start,ack.end,ack.guild_count,ack.guild_public_infos,true);
	}
	
	/// <summary>
	/// A packet flagged start clears the target list, every packet appends its first guild_count
	/// entries, and a packet flagged end draws the list. General lists clear existing rows first,
	/// while search results are drawn without deleting rows.
	/// </summary>
	void _AddInfo(bool start,bool end,int guild_count,GuildPublicInfo[] guild_public_infos,bool is_search = false)
	{
		if(start)
		{
			if(is_search)
			{
				_search_item_list.Clear();
			}
			else
			{
				_item_list.Clear();
			}
		}
		
		for(int i = 0;i < guild_count;i++)
		{
			if(is_search)
			{
				_search_item_list.Add(guild_public_infos[i]);
			}
			else
			{
				_item_list.Add(guild_public_infos[i]);	
			}
		}
		
		if(end)
		{
			CreateItem(is_search,is_search == false ? true : false);		
		}
	}
	
	public void CreateGuildList()
	{
		// _check_time starts at DateTime's default minimum, so the first call always sends a
		// request.
		if(DateTime.Now.Subtract(_check_time).TotalSeconds > 30 || fcSingleton<fcPlayerInfo>.Instance.p_guild_info == null)
		{
			_check_time = DateTime.Now;
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.Packet_GetGuildListReq();
		}
		else
		{
			CreateItem();
		}
	}
	
	public void CreateItem(bool is_search = false,bool is_delete_item = true)
	{
		if(is_delete_item)
		{
			DeleteItemAll();
		}
		
		List<GuildPublicInfo> Data = new List<GuildPublicInfo>();
		
		if(is_search)
		{
			Data = _search_item_list;
		}
		else
		{
			Data = _item_list;
		}
		
		int Count = 0;
		
		GuildPublicInfo info = null;
		
		// Drawn rows stop at 10. When an eleventh guild exists, its number is stored and a More
		// item replaces it. For example, 25 cached guilds draw rows 1 to 10, store guild 11's
		// number and add a More item. With 10 or fewer, the stored number stays 0 and no More item
		// appears.
		fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_last_guild_no = 0;
		
		for(int i = 0;i < Data.Count;i++)
		{
			info = Data[i];
			Count++;
			if(Count > 10)
			{
				fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_last_guild_no = (ulong)info.no;
				AddItem<fcUIM_Guild_GuildList_MoreItem>("UIM_Guild_List_More_Item");
				break;
			}
			
			fcUIM_Guild_GuildList_Item item = AddItem<fcUIM_Guild_GuildList_Item>("UIM_Guild_List_Item");
			item.SetData(info);
		}
		
		AfterDo();
	}
}
