using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One list of the friend request part: recommended players (or search results), received
/// friend requests, or requests this player sent. Request rows are friend rows; DeleteItem drops
/// a row and its entry in the player's list once the server has answered.
/// </summary>
public class fcUIM_Friend_NotifyScrollView : fcUIScrollView
{
    const string _item_prefab = "UIM_Friend_Player_Item";

    fcE_Friend_SubPart _list_type = fcE_Friend_SubPart.Tab_RecommendFriend;
    List<fcUIM_Friend_Item> _rows = new List<fcUIM_Friend_Item>();

    public fcE_Friend_SubPart p_list_type { get { return _list_type; } set { _list_type = value; } }

    /// <summary>
    /// Rebuilds the rows from the player's list of this kind.
    /// </summary>
    public void AddItemList()
    {
        _Clear();

        if (_list_type == fcE_Friend_SubPart.Tab_RecommendFriend)
        {
            foreach (RecommendBuddyInfo info in fcSingleton<fcPlayerInfo>.Instance.p_recommend_friend_list.Values)
            {
                fcUIM_Friend_Item item = AddItem<fcUIM_Friend_Item>(_item_prefab);
                item.SetData(info);
                _rows.Add(item);
            }
        }
        else
        {
            Dictionary<string, BuddyInfo> list = _list_type == fcE_Friend_SubPart.Tab_ReceiveList
                ? fcSingleton<fcPlayerInfo>.Instance.p_friend_info._receive_friend_list
                : fcSingleton<fcPlayerInfo>.Instance.p_request_friend_list;
            _AddBuddies(list.Values);
        }

        AfterDo(UIWidget.Pivot.Top);
    }

    /// <summary>
    /// Shows the players a name search found, in the recommended players' rows: each row offers
    /// the friend request (a friend's row would offer help points).
    /// </summary>
    public void AddSearchItem(List<BuddyInfo> list)
    {
        _Clear();
        foreach (BuddyInfo info in list)
        {
            fcUIM_Friend_Item item = AddItem<fcUIM_Friend_Item>(_item_prefab);
            item.SetData(new RecommendBuddyInfo { buddy_player_no = info.player_no, hero_no = info.hero_no, name = info.name, player_level = info.player_level,
                leader_key = info.image, level = info.level, guild_name = info.guild_name, symbol = info.symbol, guild_no = info.guild_no,
                nation_code = info.nation_code, vip_point = info.vip_point, frame_no = info.frame_no });
            _rows.Add(item);
        }
        AfterDo(UIWidget.Pivot.Top);
    }

    /// <summary>
    /// A friend request to this recommended player went out: it leaves the recommend list.
    /// </summary>
    public void RequestFriend(string name)
    {
        fcSingleton<fcPlayerInfo>.Instance.p_recommend_friend_list.Remove(name);

        fcUIM_Friend_Item row = _rows.Find(item => item.p_recommend_friend_name == name);
        _RemoveRow(row);
    }

    /// <summary>
    /// The request of this player was answered (accepted, refused or cancelled).
    /// </summary>
    public void DeleteItem(ulong player_no)
    {
        fcUIM_Friend_Item row = _rows.Find(item => item.p_item_data != null && item.p_item_data.player_no == player_no);
        if (row == null)
            return;

        string name = fcNetManager.ConvertString(row.p_item_data.name);
        if (_list_type == fcE_Friend_SubPart.Tab_ReceiveList)
            fcSingleton<fcPlayerInfo>.Instance.p_friend_info._receive_friend_list.Remove(name);
        else if (_list_type == fcE_Friend_SubPart.Tab_RequestList)
            fcSingleton<fcPlayerInfo>.Instance.p_request_friend_list.Remove(name);

        _RemoveRow(row);
    }

    void _AddBuddies(IEnumerable<BuddyInfo> list)
    {
        foreach (BuddyInfo info in list)
        {
            fcUIM_Friend_Item item = AddItem<fcUIM_Friend_Item>(_item_prefab);
            item.SetData(info);
            // A request is no friend yet: its row has no help points to send or receive.
            fcGameObject.FindChild(item.gameObject, "FriendList").SetActive(false);
            _rows.Add(item);
        }
    }

    void _RemoveRow(fcUIM_Friend_Item row)
    {
        if (row == null)
            return;

        _rows.Remove(row);
        Destroy(row.gameObject);
        AfterDo(UIWidget.Pivot.Top);
    }

    void _Clear()
    {
        DeleteItemAll();
        _rows.Clear();
    }
}
