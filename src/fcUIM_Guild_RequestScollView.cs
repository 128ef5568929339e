/*
 * Lists pending join requests from p_item_list, a dictionary filled by other code. CreateItem
 * rebuilds every row from it, and DeleteItem removes one player's row and entry. Once the
 * dictionary is empty, both hide p_new_guild_request and clear the player's _new_guild_request
 * flag, and both end with AfterDo.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class fcUIM_Guild_RequestScollView : fcUIScrollView
{
    Dictionary<ulong, GuildRequestsToJoin> _item_list = new Dictionary<ulong, GuildRequestsToJoin>();

    List<fcUIM_Guild_RequestList_Item> _items = new List<fcUIM_Guild_RequestList_Item>();

    public Dictionary<ulong, GuildRequestsToJoin> p_item_list
    {
        get { return _item_list; }
        set { _item_list = value; }
    }

    public void CreateItem()
    {
        DeleteItemAll();
        _items.Clear();

        // Rows follow Dictionary enumeration order, which is not a defined sort order.
        foreach (GuildRequestsToJoin data in _item_list.Values)
        {
            fcUIM_Guild_RequestList_Item temp = AddItem<fcUIM_Guild_RequestList_Item>("UIM_Guild_Request_List_Item");
            temp.SetData(data);
            _items.Add(temp);
        }
        if (_item_list.Count <= 0)
        {
            fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.p_new_guild_request.SetActive(false);
            fcSingleton<fcPlayerInfo>.Instance.p_guild_info._new_guild_request = false;
        }
        // The empty-list label shows only when no requests remain, e.g. Count 0 gives true and
        // Count 3 gives false.
        fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.p_request_list.p_request_label.gameObject.SetActive(_item_list.Count <= 0 ? true : false);
        AfterDo();
    }

    public void DeleteItem(ulong Player_no)
    {
        foreach (fcUIM_Guild_RequestList_Item item in _items)
        {
            if (item.p_item_info.player_no != Player_no)
                continue;

            Destroy(item.gameObject);
            if (_item_list.ContainsKey(item.p_item_info.player_no))
                _item_list.Remove(item.p_item_info.player_no);
            break;
        }
        // This check runs even when no row matched Player_no.
        if (_item_list.Count <= 0)
        {
            fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.p_new_guild_request.SetActive(false);
            fcSingleton<fcPlayerInfo>.Instance.p_guild_info._new_guild_request = false;
        }
        AfterDo();
    }
}
