/*
 * Builds and keeps the rows of the game-friend list from the player's buddy data, in Normal, Level
 * or LoginTime order. Each rebuild deletes every row and refills _friend_list, which maps
 * player_no to the row object. The per-friend calls (DeleteItem, SendStamina, ReceivePoint) use
 * that map to find rows to change, and CheckReceive and CheckSend scan it. After building rows or
 * changing row state, the class calls back into the game-friend part so its labels and all-point
 * button match the rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcUIM_Friend_GameFriendScrollView : fcUIScrollView
{
    /// <summary>
    /// The sort last applied. AddItemList reads it to skip rebuilding when Normal is requested
    /// twice in a row.
    /// </summary>
    fcE_SORT_TYPE _now_type;

    GameObject _go_level_arrow;
    GameObject _go_login_arrow;

    /// <summary>
    /// Direction toggles for the Level and LoginTime sorts. Each flips after being used, so
    /// consecutive taps alternate the order.
    /// </summary>
    bool _down_level;
    bool _down_online;

    /// <summary>
    /// Keyed by player_no. It is rebuilt on every AddItemList, so it always matches the rows
    /// currently shown.
    /// </summary>
    Dictionary<ulong, fcUIM_Friend_Item> _friend_list = new Dictionary<ulong, fcUIM_Friend_Item>();

    public void AddItemList(fcE_SORT_TYPE type, bool refresh = false)
    {
        // Passing refresh true forces a rebuild even when the list is already in Normal order.
        if (_now_type == fcE_SORT_TYPE.Normal && type == fcE_SORT_TYPE.Normal && refresh == false)
            return;

        _now_type = type;

        // The arrows are looked up once through the friend UI and then cached. Only the level
        // arrow is checked for null, so both are assumed to be found together.
        if (_go_level_arrow == null)
        {
            _go_level_arrow = fcGameObject.FindChild(fcSingleton<fcUIManager>.Instance.p_friend_ui.p_part_gamefriend.gameObject, "Level_Arrow");
            _go_login_arrow = fcGameObject.FindChild(fcSingleton<fcUIManager>.Instance.p_friend_ui.p_part_gamefriend.gameObject, "Login_Arrow");
        }

        // Rows and map are cleared together, so no map entry points to a destroyed row.
        DeleteItemAll();
        _friend_list.Clear();

        List<BuddyInfo> list_login_normal = new List<BuddyInfo>();
        List<BuddyInfo> list_login_send = new List<BuddyInfo>();
        List<BuddyInfo> list_login_receive = new List<BuddyInfo>();
        List<BuddyInfo> list_logout = new List<BuddyInfo>();
        List<BuddyInfo> list_logouting = new List<BuddyInfo>();
        List<BuddyInfo> list_logouted_on = new List<BuddyInfo>();
        List<BuddyInfo> list_logouted_off = new List<BuddyInfo>();

        // Sorts each friend into a bucket. Friends whose help timer is done (help_remain_sec <= 0)
        // are split by whether stamina is waiting. The rest go, in order of precedence, to "points
        // waiting", "logged in" or "logged out". list_logouting gets every friend and is the only
        // list used by the Level and LoginTime sorts.
        foreach (var item in fcSingleton<fcPlayerInfo>.Instance.p_game_friend_list.Values)
        {
            if (item.help_remain_sec <= 0)
            {
                if (item.can_get_stamina != 0)
                    list_login_send.Add(item);
                else
                    list_login_normal.Add(item);
            }
            else
            {
                if (item.can_get_stamina != 0)
                    list_login_receive.Add(item);
                else if (item.is_login > 0)
                {
                    // Clears the logout time on the shared BuddyInfo for logged-in friends. The
                    // LoginTime sort then treats them as 0, and the row's _SetLabel writes no
                    // logout text for them.
                    item.last_logout_time = 0;
                    list_logouted_on.Add(item);
                    list_logout.Add(item);
                }
                else
                {
                    list_logouted_off.Add(item);
                    list_logout.Add(item);
                }
            }

            list_logouting.Add(item);
        }


        // On the first tap _down_level is false, so the first sort is ascending with the arrow
        // turned 180 degrees. The flag then flips, so the next tap sorts descending with the arrow
        // at zero rotation.
        if (type == fcE_SORT_TYPE.Level)
        {
            // Descending by level, then player_level; rows equal in both keep whatever order
            // List.Sort gives them.
            if (_down_level)
                list_logouting.Sort((x, y) =>
                {
                    if (x.level != y.level)
                        return y.level.CompareTo(x.level);
                    else
                        return y.player_level.CompareTo(x.player_level);
                });
            else
                list_logouting.Sort((x, y) =>
                {
                    if (x.level != y.level)
                        return x.level.CompareTo(y.level);
                    else
                        return x.player_level.CompareTo(y.player_level);
                });

            _CreateItem(list_logouting);

            _go_level_arrow.transform.localRotation = Quaternion.Euler(_down_level == true ? Vector3.zero : new Vector3(0, 0, 180));
            _down_level = _down_level == true ? false : true;
        }
        else if (type == fcE_SORT_TYPE.LoginTime)
        {
            // When _down_online is set, smaller last_logout_time values are placed first;
            // otherwise larger values are placed first. Like the level sort, the direction
            // alternates with each tap.
            if (_down_online)
                list_logouting.Sort((x, y) =>
                {
                    if (x.last_logout_time < y.last_logout_time)
                        return (-1);
                    else
                        return (0);
                });
            else
                list_logouting.Sort((x, y) =>
                {
                    if (x.last_logout_time > y.last_logout_time)
                        return (-1);
                    else
                        return (0);
                });

            _CreateItem(list_logouting);

            _go_login_arrow.transform.localRotation = Quaternion.Euler(_down_online == true ? Vector3.zero : new Vector3(0, 0, 180));
            _down_online = _down_online == true ? false : true;
        }
        else
        {
            // In Normal order, rows appear as: can send, idle, points waiting, then logged in and
            // logged out, with the last two groups each sorted by level descending. The first
            // three groups keep the enumeration order of the friend dictionary.
            _CreateItem(list_login_send);
            _CreateItem(list_login_normal);
            _CreateItem(list_login_receive);

            list_logouted_on.Sort((x, y) =>
            {
                if (x.level != y.level)
                    return y.level.CompareTo(x.level);
                else
                    return y.player_level.CompareTo(x.player_level);
            });

            _CreateItem(list_logouted_on);

            list_logouted_off.Sort((x, y) =>
            {
                if (x.level != y.level)
                    return y.level.CompareTo(x.level);
                else
                    return y.player_level.CompareTo(x.player_level);
            });

            _CreateItem(list_logouted_off);
        }

        // These callbacks run after every row is created, because SetAllPointBtn scans
        // _friend_list through CheckReceive and CheckSend.
        fcSingleton<fcUIManager>.Instance.p_friend_ui.p_part_gamefriend.UpdateUILabel();
        fcSingleton<fcUIManager>.Instance.p_friend_ui.p_part_gamefriend.SetAllPointBtn();
        AfterDo();

        // Hides the loading indicator only if one exists and is currently showing.
        if (fcSingleton<fcUIManager>.Instance.p_loading != null &&
            fcSingleton<fcUIManager>.Instance.p_loading.p_is_loading == true)
            fcSingleton<fcUIManager>.Instance.p_loading.Show(false);
    }

    /// <summary>
    /// If the same player_no occurs twice, the map keeps the later row. The earlier row stays on
    /// screen without a map entry.
    /// </summary>
    void _CreateItem(List<BuddyInfo> list)
    {
        if (list.Count <= 0)
            return;

        foreach (var item in list)
        {
            var friend = AddItem<fcUIM_Friend_Item>("UIM_Friend_Player_Item");
            friend.SetData(item);

            if (_friend_list.ContainsKey(item.player_no) == true)
                _friend_list.Remove(item.player_no);

            _friend_list.Add(item.player_no, friend);
        }
    }

    public void DeleteItem(ulong friend_player_no)
    {
        fcUIM_Friend_Item list = null;

        if (_friend_list.TryGetValue(friend_player_no, out list) == false)
            return;

        // The player's friend collection is keyed by the converted name string, not by player_no,
        // so the name is taken from the row before the row is destroyed.
        var name = fcNetManager.ConvertString(list.p_friend_name);
        fcSingleton<fcPlayerInfo>.Instance.p_game_friend_list.Remove(name);

        // Runs after the friend collection entry is removed, so the count label already shows one
        // friend fewer.
        fcSingleton<fcUIManager>.Instance.p_friend_ui.p_part_gamefriend.UpdateUILabel();
        _friend_list.Remove(friend_player_no);
        Destroy(list.gameObject);
        AfterDo();
    }

    public void SendStamina(ulong friend_player_no)
    {
        fcUIM_Friend_Item list = null;

        if (_friend_list.TryGetValue(friend_player_no, out list) == false)
            return;

        // Starts the cooldown in seconds from a setting in hours. For example, 24 hours gives
        // 86400. The row's SendStamina then sees a nonzero timer and hides its Send button.
        list.p_item_data.help_remain_sec = fcSingleton<fcDataManager>.Instance._other_data._friend_help_remain_time * 60 * 60;
        list.SendStamina();
        fcSingleton<fcUIManager>.Instance.p_friend_ui.FriendSendPoint();

        fcSingleton<fcUIManager>.Instance.p_friend_ui.p_part_gamefriend.SetAllPointBtn();
    }

    public void ReceivePoint(ulong friend_player_no)
    {
        fcUIM_Friend_Item list = null;

        if (_friend_list.TryGetValue(friend_player_no, out list) == false)
            return;

        list.GetPoint();
        // Cleared after the animation starts so that CheckSend no longer counts this row when
        // SetAllPointBtn runs next.
        list.p_item_data.can_get_stamina = 0;

        fcSingleton<fcUIManager>.Instance.p_friend_ui.p_part_gamefriend.SetAllPointBtn();
    }

    /// <summary>
    /// True if any row's help timer is at or below zero, which are the rows where a send is
    /// possible. An empty list gives false.
    /// </summary>
    public bool CheckReceive()
    {
        foreach (var item in _friend_list.Values)
        {
            if (item.p_item_data.help_remain_sec > 0)
                continue;

            return true;
        }

        return false;
    }

    /// <summary>
    /// True if any row has stamina waiting to be collected. An empty list gives false.
    /// </summary>
    public bool CheckSend()
    {
        foreach (var item in _friend_list.Values)
        {
            if (item.p_item_data.can_get_stamina <= 0)
                continue;

            return true;
        }

        return false;
    }
}
