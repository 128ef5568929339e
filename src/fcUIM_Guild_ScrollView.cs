/*
 * Shows guild members as a sortable list. AddGuildMemberList splits the player's guild member list
 * into online entries (logout_time_seconds of 0 or less) and offline ones, then forces a Normal
 * build. CreateShortItem sorts for the chosen type, flips that type's direction flag and arrow,
 * recreates every row, and writes the row count into the guild's member_count before refreshing
 * the guild info UI. AddMember, QuitMember and the grade methods change single rows through _items
 * without a full rebuild, and all three lists hold the same GuildMemberInfo objects.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class fcUIM_Guild_ScrollView : fcUIScrollView
{
    /// <summary>
    /// Direction flags for the Level and LoginTime sorts; each flips after its sort, so repeated
    /// clicks on one header alternate between orders.
    /// </summary>
    bool _down_level = false;
    bool _down_online = false;

    GameObject _go_level_arrow = null;
    GameObject _go_login_arrow = null;

    fcE_SORT_TYPE _now_type;
    /// <summary>
    /// Rows are built from _item_list in order; the Level sort arranges it directly, while the
    /// other types rebuild it as online entries followed by offline ones.
    /// </summary>
    List<GuildMemberInfo> _item_list = new List<GuildMemberInfo>();
    List<GuildMemberInfo> _online_list = new List<GuildMemberInfo>();
    List<GuildMemberInfo> _offline_list = new List<GuildMemberInfo>();

    /// <summary>
    /// Row components keyed by player_no, used by QuitMember and the grade changes to find a row
    /// without scanning.
    /// </summary>
    Dictionary<ulong, fcUIM_Guild_MemberList_Item> _items = new Dictionary<ulong, fcUIM_Guild_MemberList_Item>();

    public void AddGuildMemberList()
    {
        _online_list.Clear();
        _offline_list.Clear();
        _item_list.Clear();

        foreach (GuildMemberInfo Data in fcSingleton<fcPlayerInfo>.Instance.p_guild_info._other_guild_member_list)
        {
            if(Data.logout_time_seconds <= 0)
                _online_list.Add(Data);
            else
                _offline_list.Add(Data);
        }
        CreateShortItem(fcE_SORT_TYPE.Normal, true);
    }

    public void CreateShortItem(fcE_SORT_TYPE type, bool is_clear = false)
    {
        // Only a repeated Normal request without is_clear is skipped; Level and LoginTime always
        // re-sort, so calling Level twice shows ascending then descending.
        if (_now_type == fcE_SORT_TYPE.Normal && type == fcE_SORT_TYPE.Normal && is_clear == false)
            return;
        else
            _now_type = type;
        

        if (_go_level_arrow == null)
        {
            _go_level_arrow = fcGameObject.FindChild(fcSingleton<fcUIManager>.Instance.p_guild_ui.gameObject, "Level_Arrow");
            _go_login_arrow = fcGameObject.FindChild(fcSingleton<fcUIManager>.Instance.p_guild_ui.gameObject, "Login_Arrow");
        }

        DeleteItemAll();
        // is_online is set only by the Level case; when true, _item_list keeps its own order
        // instead of being rebuilt from the online and offline lists.
        bool is_online = false;

        switch (type)
        {
            case fcE_SORT_TYPE.Level:
                is_online = true;
                if (_item_list.Count > 1)
                {
                    if (_down_level)
                    {
                        // Orders by leader_hero_level first, then player_level, highest first.
                        // List.Sort is not stable, so the order among equal members is not fixed.
                        _item_list.Sort(delegate(GuildMemberInfo x, GuildMemberInfo y)
                        {
                            if (x.leader_hero_level == y.leader_hero_level)
                                return y.player_level.CompareTo(x.player_level);
                            return y.leader_hero_level.CompareTo(x.leader_hero_level);
                        });
                    }
                    else
                    {
                        // Ascending version of the same two-key order: (hero 10, player 5), (10,
                        // 3) and (8, 9) become (8, 9), (10, 3), (10, 5).
                        _item_list.Sort(delegate(GuildMemberInfo x, GuildMemberInfo y)
                        {
                            if (x.leader_hero_level == y.leader_hero_level)
                                return x.player_level.CompareTo(y.player_level);
                            return x.leader_hero_level.CompareTo(y.leader_hero_level);
                        });
                    }
                }
                // The arrow is turned 180 degrees after an ascending sort and reset after a
                // descending one; the first Level click sorts ascending because _down_level starts
                // false.
                _go_level_arrow.transform.localRotation = Quaternion.Euler(_down_level == false ? new Vector3(0, 0, 180) : Vector3.zero);
                _down_level = _down_level == false ? true : false;
                break;

            case fcE_SORT_TYPE.LoginTime:
                // LoginTime orders online members by hero level and player level, not by time;
                // only the offline list is ordered by logout_time_seconds, always in the opposite
                // direction to the online list.
                if (_online_list.Count > 1)
                {
                    if (_down_online)
                    {
                        _online_list.Sort(delegate(GuildMemberInfo x, GuildMemberInfo y)
                        {
                            if (x.leader_hero_level == y.leader_hero_level)
                                return y.player_level.CompareTo(x.player_level);
                            return y.leader_hero_level.CompareTo(x.leader_hero_level);
                        });
                    }
                    else
                    {
                        _online_list.Sort(delegate(GuildMemberInfo x, GuildMemberInfo y)
                        {
                            if (x.leader_hero_level == y.leader_hero_level)
                                return x.player_level.CompareTo(y.player_level);
                            return x.leader_hero_level.CompareTo(y.leader_hero_level);
                        });
                    }
                }

                if (_offline_list.Count > 1)
                {
                    if (_down_online)
                    {
                        _offline_list.Sort(delegate(GuildMemberInfo x, GuildMemberInfo y)
                        {
                            // Ascending by logout_time_seconds: values 30, 5 and 120 become 5, 30,
                            // 120.
                            return x.logout_time_seconds.CompareTo(y.logout_time_seconds);
                        });
                    }
                    else
                    {
                        _offline_list.Sort(delegate(GuildMemberInfo x, GuildMemberInfo y)
                        {
                            return y.logout_time_seconds.CompareTo(x.logout_time_seconds);
                        });
                    }
                }

                _go_login_arrow.transform.localRotation = Quaternion.Euler(_down_online == false ? new Vector3(0, 0, 180) : Vector3.zero);
                _down_online = _down_online == false ? true : false;
                break;
            // Normal and any other type sort both lists by leader_hero_level, highest first, and
            // leave both direction flags untouched.
            default:
                if (_online_list.Count > 1)
                {
                    _online_list.Sort(delegate(GuildMemberInfo x, GuildMemberInfo y)
                        {
                            return y.leader_hero_level.CompareTo(x.leader_hero_level);
                        });
                }

                if (_offline_list.Count > 1)
                {
                    _offline_list.Sort(delegate(GuildMemberInfo x, GuildMemberInfo y)
                        {
                            return y.leader_hero_level.CompareTo(x.leader_hero_level);
                        });
                }
                break;
        }

        if (is_online == false)//이벤트에서 정렬이 되지 않는 목록만 기본정렬이 된다.
        {
            _item_list.Clear();
            for (int i = 0; i < _online_list.Count; ++i)
                _item_list.Add(_online_list[i]);
            for (int i = 0; i < _offline_list.Count; ++i)
                _item_list.Add(_offline_list[i]);
        }
        
        foreach (GuildMemberInfo Data in _item_list)
        {
            fcUIM_Guild_MemberList_Item temp = AddItem<fcUIM_Guild_MemberList_Item>("UIM_Guild_PlayerList_Item");
            temp.SetData(Data);
            // Add throws on a duplicate key, so an earlier entry for the same player_no is dropped
            // first; the dictionary is not cleared at the start of a build.
            if (_items.ContainsKey(Data.player_no))
                _items.Remove(Data.player_no);//이미 목록에 추가되어 있을 경우 새로 추가한다.
            _items.Add(temp.p_item_info.player_no, temp);
        }
        AfterDo();

        // The count is cast to byte, so a list of 256 entries would be stored as 0.
        fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.p_guild_info.public_info.member_count = (byte)_item_list.Count;
        fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.UpdateUI();
    }

    public void QuitMember(ulong Player_no)
    {
        fcUIM_Guild_MemberList_Item item = null;
        // An unknown player_no leaves everything unchanged, including member_count.
        if (!_items.TryGetValue(Player_no, out item))
            return;

        Destroy(item.gameObject);
        _items.Remove(Player_no);
        _item_list.RemoveAll(m => m.player_no == Player_no);
        _online_list.RemoveAll(m => m.player_no == Player_no);
        _offline_list.RemoveAll(m => m.player_no == Player_no);
        AfterDo();

        fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.p_guild_info.public_info.member_count--;
        fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.UpdateUI();
    }

    public void ChangeGrade(fcPacket_SetGuildMemberGradeAck Data)
    {
        _ChangeGrade(Data.grade_player_no, Data.grade);
    }

    /// <summary>
    /// Takes the first row found with the MASTER grade, gives player_no grade 2, then gives that
    /// previous master grade 1; if player_no already is that master it ends with grade 1, since the
    /// second call overwrites the first.
    /// </summary>
    public void ChangeMaster(ulong player_no)
    {
        ulong private_player_no = 0;
        foreach (fcUIM_Guild_MemberList_Item item in _items.Values)
        {
            fcE_GUILD_MEMBER_GRADE grade = (fcE_GUILD_MEMBER_GRADE)item.p_item_info.grade;
            if (grade != fcE_GUILD_MEMBER_GRADE.MASTER)
                continue;
            private_player_no = item.p_item_info.player_no;
            break;
        }
        _ChangeGrade(player_no, 2);
        // Zero means no row had the MASTER grade.
        if (private_player_no != 0)
        {
            _ChangeGrade(private_player_no, 1);
        }
    }

    void _ChangeGrade(ulong player_no, byte change_grade)
    {
        fcUIM_Guild_MemberList_Item item = null;
        if (!_items.TryGetValue(player_no, out item))
            return;

        item.ChangeGrade(change_grade);
    }

    /// <summary>
    /// The new member is appended without re-sorting and is filed as online or offline by the same
    /// logout_time_seconds rule as AddGuildMemberList.
    /// </summary>
    public void AddMember(GuildMemberInfo Data)
    {
        fcUIM_Guild_MemberList_Item temp = AddItem<fcUIM_Guild_MemberList_Item>("UIM_Guild_PlayerList_Item");
        temp.SetData(Data);
        if (_items.ContainsKey(Data.player_no))
            _items.Remove(Data.player_no);//이미 목록에 추가되어 있을 경우 새로 추가한다.
        _items.Add(Data.player_no, temp);
        _item_list.Add(Data);
        if (Data.logout_time_seconds <= 0)
            _online_list.Add(Data);
        else
            _offline_list.Add(Data);

        fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.p_guild_info.public_info.member_count++;
        fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.UpdateUI();

        AfterDo();
    }
}
