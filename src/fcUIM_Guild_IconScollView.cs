/*
 * Builds the guild icon picker once, grouping icon data by icon type in type order, and places the
 * icons on a grid. Each click comes back to SelectItem, which toggles one highlighted icon and
 * tells the guild icon panel two levels up which icon changed and whether it is now selected.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Guild_IconScollView : MonoBehaviour
{
    /// <summary>
    /// Key of the highlighted icon, 0 when none is highlighted.
    /// </summary>
    int _selet_key = 0;

    Dictionary<int, fcUIM_Guild_Icon_Item> _item = new Dictionary<int, fcUIM_Guild_Icon_Item>(); 

    public void Init()
    {
        if (_item.Count > 0)
            return;

        List<fcDataInfoGuildIcon> list = new List<fcDataInfoGuildIcon>();

        for (int i = 0; i < (int)fcE_GUILD_ICON_TYPE.MAX; i++)
        {
            foreach (fcDataInfoBase data in fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.GuildIcon].Values)
            {
                fcDataInfoGuildIcon icon_data = (fcDataInfoGuildIcon)data;
                if((int)icon_data._icon_type == i)
                    list.Add(icon_data);
            }
        }

        GameObject goItem = fcGameObject.FindChild(gameObject, "Items");

        for (int i = 0; i < list.Count; i++)
        {
            fcUIM_Guild_Icon_Item item = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_Guild_Icon_Item>(goItem.transform, "UIM_Guild_Icon_Item");
            item.SetData(list[i]);

            _item.Add(list[i]._key, item);
        }

        _SortItem();
    }

    private void _SortItem()
    {
        float x = 0.0f;
        float y = 0.0f;

        foreach (fcUIM_Guild_Icon_Item obj in _item.Values)
        {
            // Steps of 170 fit five icons per row (x 0 to 680) before x reaches 700; the next row
            // starts 150 lower.
            if (x >= 700.0f)
            {
                x = 0;
                y -= 150.0f;
            }

            obj.gameObject.transform.localPosition = new Vector3(x, y, 0.0f);
            x += 170.0f;
        }
    }

    public void SelectItem(fcDataInfoGuildIcon data)
    {
        int key = data._key;

        if (!_item.ContainsKey(key))
            return;

        // Clicking the highlighted icon again clears it and passes false; a new icon is
        // highlighted, the old one cleared, and true is passed.
        bool link = _selet_key == key ? false : true;

        if (link)
        {
            _item[key].SetBlindOnOff(true);
        }

        if (_selet_key != 0)
        {
            _item[_selet_key].SetBlindOnOff(false);
        }

        _selet_key = _selet_key == key ? 0 : key;

        gameObject.transform.parent.transform.parent.GetComponent<fcUIM_Guild_GuildIcon>().ChangeIcon(data, link);
    }

    public void InitItem()
    {
        if (!_item.ContainsKey(_selet_key))
            return;

        _item[_selet_key].SetBlindOnOff(false);
    }
}
