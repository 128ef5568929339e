/*
 * Rebuilds the buff icon grid from the player's buff list. Old item objects are destroyed, one
 * item is created per buff under the Items child, and the items are laid out in rows before the
 * scroll view is reset.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcUIM_Buff_List : MonoBehaviour
{
    private UIScrollView _scr;
    private GameObject _go_itmes;
    private List<fcUIM_Buff_List_Item> _items = new List<fcUIM_Buff_List_Item>();

    private void Awake()
    {
        fcGameObject.FindComponent<UIScrollView>(this.gameObject, "BuffScrollView", ref _scr);
        _go_itmes = fcGameObject.FindChild(this.gameObject, "Items");
    }

    public void UpdateBuff()
    {
        foreach (fcUIM_Buff_List_Item item in _items)
        {
            Destroy(item.gameObject);
        }

        _items.Clear();

        // With no buffs the old items are still cleared, but the scroll view is not reset.
        if (fcSingleton<fcPlayerInfo>.Instance.p_buff_list.Count <= 0)
            return;

        foreach (BuffInfo info in fcSingleton<fcPlayerInfo>.Instance.p_buff_list.Values)
        {
            fcUIM_Buff_List_Item ui = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_Buff_List_Item>(_go_itmes.transform, "UIM_Buff_Item");
            ui.SetData(info);
            if (_items.Contains(ui))
                continue;
            _items.Add(ui);
        }

        int cur_line = 0;
        float cur_x = 0;
        float cur_y = 0;

        foreach (fcUIM_Buff_List_Item ui in _items)
        {
            // Nine icons per row, 72 units apart; the tenth icon (cur_line reaching 9) goes to (0,
            // -72).
            if (cur_line > 8)
            {
                cur_x = 00;
                cur_line = 0;
                cur_y -= 72;
            }

            ui.transform.localPosition = new Vector3(cur_x, cur_y, 0);

            cur_x += 72;
            cur_line++;
        }

        _scr.contentPivot = UIWidget.Pivot.Left;
        _scr.ResetPosition();

    }

    

}
