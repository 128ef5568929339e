/*
 * Builds and manages the rows of the equipment collection list for one tab. CreateItem creates
 * rows only while the list is empty: one row per group of legend items for the player hero's
 * character type. Each later call only resets the pivot.
 */
using System.Collections.Generic;
using UnityEngine;

internal class fcEquipCollectionSortInfo
{
    public int							sort;
	public List<fcDataInfoItem>			list = new List<fcDataInfoItem>();
}

public class fcUIM_Equip_Collecttion_ScrollView : fcUIScrollView
{
    private List<fcUIM_Equip_Collection_Item> items = new List<fcUIM_Equip_Collection_Item>();

    public void CreateItem(string type)
    {
        if (items.Count <= 0)
        {
            DeleteItemAll();

            Dictionary<int, List<fcDataInfoItem>> data = new Dictionary<int, List<fcDataInfoItem>>();
            List<fcEquipCollectionSortInfo> info_list = new List<fcEquipCollectionSortInfo>();

            // If the hero's character type has no entry, no rows are made and SetFristItem later
            // does nothing.
            if (fcSingleton<fcDataManager>.Instance._other_data.p_legend_item_list.TryGetValue(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_character_type, out data))
            {
                // 현재 직업별 전설장비 리스트, sort : 직업별 전설장비 리스트 순서(1-방어구,2-세트1stage,3-세트2stage,4-세트3stage)
                foreach (int sort in data.Keys)
                {
                    fcEquipCollectionSortInfo info = new fcEquipCollectionSortInfo();
                    info.sort = sort;
                    info.list = data[sort];

                    if(!info_list.Contains(info))
                        info_list.Add(info);
                }

                // The comparer returns -1 when x has the smaller sort value and 0 otherwise; rows
                // are added in the order the list holds after this call.
                info_list.Sort((fcEquipCollectionSortInfo x, fcEquipCollectionSortInfo y) =>
                {
                    if (x.sort < y.sort)
                        return -1;
                    else return 0;
                });

                foreach (fcEquipCollectionSortInfo info in info_list)
                {
                    fcUIM_Equip_Collection_Item item = this.AddItem<fcUIM_Equip_Collection_Item>("UIM_Equip_Collection_Item");
                    item.SetData(info.list, type);

                    if (!items.Contains(item))
                        items.Add(item);
                }

            }
        }

        SetPivot(UIWidget.Pivot.Top, -1);

    }


    /// <summary>
    /// Hides the marker in every row; the collection window calls this before a row shows its own
    /// marker.
    /// </summary>
    public void SetMark()
    {
        foreach (fcUIM_Equip_Collection_Item item in items)
        {
            item.ActiveMark(false);
        }
    }

    public void SetFristItem()
    {
        if (items.Count <= 0)
            return;

        items[0].SetFristItem();
    }
}
