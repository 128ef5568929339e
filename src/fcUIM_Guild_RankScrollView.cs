/*
 * Rebuilds the guild ranking list from the member list, sorted by GuildMemberPoint. The player's
 * own entry goes to the rank screen's MyInfo instead of becoming a row.
 */
using System.Collections.Generic;
using UnityEngine;

    public class fcUIM_Guild_RankScrollView : fcUIScrollView
    {
        List<fcUIM_Guild_RankItem> _items = new List<fcUIM_Guild_RankItem>();

        public fcUIM_Guild_RankScrollView() : base()
        {
        }

        public void CreateRankItem()
        {
            // Removes the old rows so that repeated calls do not stack them.
            DeleteItemAll();
            _items.Clear();

            List<GuildMemberInfo> temp_list = fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_member_list;
            // temp_list is the same List object held by the guild info, so this sort reorders the
            // shared member list in place.
            temp_list.Sort(new GuildMemberPoint());
            for (int i = 0; i < temp_list.Count; ++i)
            {
                GuildMemberInfo data = temp_list[i];

                if (data.player_no == fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no)
                {
                    // Ranks come from the sorted position including the player's own entry, so the
                    // rows skip the player's rank number.
                    fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_rank.MyInfo(data, i + 1);
                    continue;
                }

                fcUIM_Guild_RankItem item = AddItem<fcUIM_Guild_RankItem>("UIM_Guild_RankItem");
                item.SetData(data, i + 1);

                if (!_items.Contains(item))
                    _items.Add(item);
            }

            this.SetPivot(UIWidget.Pivot.Top);
        }
    }
