/*
 * Builds the list of player rows from the player info and gives each row a reference back to this
 * view, so a row can clear the highlights across the whole list. SelectItem picks a row by index.
 */
using UnityEngine;

public class fcUIG_PlayerSelect_ScrollView : fcUIScrollView
{
    public override void Init()
    {
        // Existing rows are removed first so that calling Init again does not duplicate rows.
        DeleteItemAll();

        foreach (fcPlayerBaseInfo info in fcPlayerInfo.Instance.p_base_info_list)
        {
            AddPlayerSelectItem(info);
        }

        AfterDo(UIWidget.Pivot.Top);
    }

    private void AddPlayerSelectItem(fcPlayerBaseInfo info)
    {
        fcUIG_PlayerSelect_Item item = AddItem<fcUIG_PlayerSelect_Item>("PlayerSelectItem");
        item.p_sv = this;
        item.SetData(info);
    }

    public void ResetColor()
    {
        // Children without the row component are skipped.
        foreach (Transform item_go in _go_grid.transform)
        {
            fcUIG_PlayerSelect_Item item = item_go.gameObject.GetComponent<fcUIG_PlayerSelect_Item>();

            if (item == null)
                continue;

            item.ResetColor();
        }
    }

    public void SelectItem(int index)
    {
        // Indexes at or beyond the child count are ignored; negative indexes are not checked here.
        if (index >= GetChildCount())
            return;

        fcUIG_PlayerSelect_Item item = GetChild<fcUIG_PlayerSelect_Item>(index);
        if (item == null)
        {
            return;
        }

        item.Select();
    }
}
