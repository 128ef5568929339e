/*
 * Builds the quest list for one quest type and keeps the rows it created. CreateItem clears
 * everything, sorts the type's quests into reward, running, complete and restricted lists, then
 * adds rows from those lists in a fixed order. On the Daily tab it also adds the daily stamina
 * row. Rows made from the complete list are not kept in items, so SetComplete, SetSelect and
 * RefleshInfo only reach the other rows.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;

public class fcUIM_Quest_ScrollView : fcUIScrollView
{
    //------------------------------------------
    private List<fcUIM_Quest_ItemBase> items = new List<fcUIM_Quest_ItemBase>();
    private fcUIM_Quest_Item _daily_stamina = null;
    public fcUIM_Quest_Item p_daily_stamina
    {
        get { return _daily_stamina; }
        set { _daily_stamina = value; }
    }

    private fcE_SUB_QUEST_TYPE _type;
    private List<fcDataInfoQuest> _item_list = new List<fcDataInfoQuest>();
    private List<fcDataInfoQuest> _reward_item_list = new List<fcDataInfoQuest>();
    private List<fcDataInfoQuest> _complete_item_list = new List<fcDataInfoQuest>();

    /// <summary>
    /// Quests whose restriction level is above the hero's level.
    /// </summary>
    private List<fcDataInfoQuest> _restriction_item_list = new List<fcDataInfoQuest>();

    private fcUIScrollViewMove _scm;
    //------------------------------------------
    private void _Init()
    {
        DeleteItemAll();
        items.Clear();
        _item_list.Clear();
        _reward_item_list.Clear();
        _complete_item_list.Clear();
        _restriction_item_list.Clear();
        _type = fcE_SUB_QUEST_TYPE.None;
    }

    //------------------------------------------
    public void CreateItem(fcE_SUB_QUEST_TYPE type, bool sort = true, UIWidget.Pivot pivot = UIWidget.Pivot.Top)
    {
        // ì¸ì ê°ë°ì´í°ê° ìì¼ë©´ ê·¸ ì´ì ê°ì±íë¤.
        if (fcSingleton<fcDataManager>.Instance._other_data.p_quests.ContainsKey(type) == false)
        {
            // With no quest data for the type, the call returns before _Init, so the rows already
            // shown stay in place.
            return;
        }

        _Init();

        _type = type;

        if (_type == fcE_SUB_QUEST_TYPE.Tutorial)
        {
            // Tutorial lists come ready from the quest manager as complete and remaining quests,
            // and they skip the filtering below.
            fcSingleton<fcQuestManager>.Instance.GetContinuityQuest(ref _complete_item_list, ref _item_list);
        }
        else
        {
            // ì¸ì ê° ë°ì´í°ë¥¼ ì¤ê³¡ë¬¸ì ëëë¤.
            foreach (fcDataInfoQuest data in fcSingleton<fcDataManager>.Instance._other_data.p_quests[type].Values)
            {
                // ì»¨íì¸  ì¤íì¤ ê²ì¬
                bool is_on_off = fcSingleton<fcQuestManager>.Instance.GetContentsOnOff(data.type);
                // Quests switched off through GetContentsOnOff, or marked inactive, are left out.
                if (is_on_off == true)
                {
                    continue;
                }

                if (data.active == false)
                {
                    continue;
                }

                int restriction_level = fcSingleton<fcQuestManager>.Instance.GetRestrictionLevel(data.type);
                if (restriction_level > 0)
                {
                    // A restriction level from the quest manager is written onto the shared data
                    // object itself.
                    data.restriction_level = restriction_level;
                }

                if (data.split == true)
                {
                    for(int i=0; i<data.groupkey_list.Count; i++)
                    {
                        // A split quest becomes one cloned row per group key, with set_step
                        // running from 1 to the count. Example: 3 keys give rows for steps 1, 2
                        // and 3.
                        fcDataInfoQuest split_data = data.Clone();
                        split_data.set_step = i+1;
                        _SplitInfo(split_data, i+1);
                    }
                }
                else
                {
                    _SplitInfo(data);
                }
            }
        }

        // íì¬ ê°ì¸ì ì¸ì ê° ê²½ì° ì­ì í ì¬ì¬ì©íì¬ ìë´
        if (sort)
        {
            // Sorted order: claimable rewards, the daily stamina row, running, restricted, then
            // completed. Unsorted order: completed first, then running, reward and restricted
            // merged into one list.
            _CreateItem(_reward_item_list, false, false);

            if (type == fcE_SUB_QUEST_TYPE.Daily)
            {
                if (fcSingleton<fcPlayerInfo>.Instance.p_daily_stamina_data != null)
                {
                    fcUIM_Quest_Item item = AddItem<fcUIM_Quest_Item>("Quest_Item");
                    item.SetData(fcSingleton<fcPlayerInfo>.Instance.p_daily_stamina_data);
                    _daily_stamina = item;
                }
            }

            _CreateItem(_item_list, false, false);
            _CreateItem(_restriction_item_list, false, true);
            _CreateItem(_complete_item_list, true);
        }
        else
        {
            _CreateItem(_complete_item_list, true);
            _item_list.AddRange(_reward_item_list);
            _item_list.AddRange(_restriction_item_list);
            _CreateItem(_item_list, false);
        }
        
        SetPivot(pivot);
    }

    private void _SplitInfo(fcDataInfoQuest data, int index = 0)
    {
        // lvë¿ì° ì²´í¬
        if (data.restriction_level > fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level)
        {
            // Restricted quests are set aside before their status is asked for.
            _restriction_item_list.Add(data);
            return;
        }

        fcE_QUEST_STAT stat = fcSingleton<fcQuestManager>.Instance.GetQuestStat(data, index);

        // Any status other than Run, Complete or Reward leaves the quest out of every list.
        switch (stat)
        {
            case fcE_QUEST_STAT.Run:
                _item_list.Add(data);
                break;
            case fcE_QUEST_STAT.Complete:
                _complete_item_list.Add(data);
                break;
            case fcE_QUEST_STAT.Reward:
                _reward_item_list.Add(data);
                break;
        }
    }

    private void _CreateItem(List<fcDataInfoQuest> list, bool is_complete = false, bool is_restriction = false)
    {
        if (list.Count <= 0)
        {
            return;
        }

        // ì¤ë¦ì°¨ìì ì ë ¬ì ìíí¨
        if (is_restriction == false)
        {
            // Normal lists sort by the sort field, ascending, except Tutorial lists, which keep
            // their order; restricted lists sort by level, ascending.
            if (_type != fcE_SUB_QUEST_TYPE.Tutorial)
            {
                list.Sort(delegate(fcDataInfoQuest x, fcDataInfoQuest y)
                {
                    if (x.sort < y.sort) return -1;
                    if (x.sort > y.sort) return 1;
                    return 0;
                });
            }
        }
        else
        {
            list.Sort(delegate(fcDataInfoQuest x, fcDataInfoQuest y)
            {
                if (x.restriction_level < y.restriction_level) return -1;
                if (x.restriction_level > y.restriction_level) return 1;
                return 0;
            });
        }

        // If the first entry is split, the whole list is sorted again by set_step. List.Sort is
        // not stable, so the earlier order among equal set_step values is not kept.
        if (list[0].split)
        {
            list.Sort(delegate(fcDataInfoQuest x, fcDataInfoQuest y)
            {
                if (x.set_step < y.set_step) return -1;
                if (x.set_step > y.set_step) return 1;
                return 0;
            });
        }

        for (int n = 0; n < list.Count; n++)
        {
            fcUIM_Quest_ItemBase item = null;
            bool ui_disble = false;

            // Level-up types use a separate row prefab with its UI parts disabled, Tutorial uses
            // the continuity quest row, and every other type uses the standard quest row.
            if (_type == fcE_SUB_QUEST_TYPE.LevelUpPackage || _type == fcE_SUB_QUEST_TYPE.LevelUpReward)
            {
                ui_disble = true;
                item = AddItem<fcUIM_Quest_Item>(@"UIM_LevelUpQuest_Item");
            }
            else if (_type == fcE_SUB_QUEST_TYPE.Tutorial)
            {
                item = AddItem<fcUIG_Quest_ContinuityQuest_Item>(@"UIG_ContinuityQuest_Item");
            }
            else
            {
                item = AddItem<fcUIM_Quest_Item>("Quest_Item");
            }

            if (is_complete == false)
            {
                items.Add(item);
            }

            item.SetData(list[n], ui_disble);
        }
    }

    public void SetComplete(int key)
    {
        // Every tracked row with that key is refreshed, so more than one row may be refreshed.
        foreach (fcUIM_Quest_ItemBase item in items)
        {
            if (item.p_data._key != key)
            {
                continue;
            }

            item.Reflesh();
        }
    }
    
    public void SetSelect(int key)
    {
        foreach (fcUIM_Quest_ItemBase item in items)
        {
            item.Select(item.p_data._key == key ? true : false);
        }
    }
    
    public void RefleshInfo()
    {
        foreach (fcUIM_Quest_ItemBase item in items)
        {
            item.Reflesh();
        }
    }
}
