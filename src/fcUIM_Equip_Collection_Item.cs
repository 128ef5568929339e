/*
 * Represents one row of up to six equipment slots in the collection list. SetData fills slots from
 * a list of items according to the tab type. Clicking a filled slot sends its item to the
 * collection window through the UI manager and moves this row's marker onto that slot.
 */
using System.Collections.Generic;
using UnityEngine;


public class fcUIM_Equip_Collection_Item : MonoBehaviour
{

    private GameObject _go_Mark;

    private List<fcDataInfoItem> _equip_list = new List<fcDataInfoItem>();
    private fcDataInfoItem[] List = new fcDataInfoItem[6];
    private GameObject[] _go_slots = new GameObject[6];

    private void Awake()
    {
        // Registers clicks on children Slot0 to Slot5 and keeps those objects for positioning the
        // marker; the marker starts hidden.
        for (int i = 0; i < List.Length; i++)
        {
            _Init(i);
        }
        _go_Mark = fcGameObject.FindChild(this.gameObject, "Marker");
        _go_Mark.SetActive(false);
    }

    private void _Init(int slot)
    {
        List[slot] = null;
        _go_slots[slot] = fcUIEventButton.EventClick(this.gameObject, "Slot" + slot, fcE_SOUND_TYPE.Button);
    }

    /// <summary>
    /// 슬롯에 장비 정보를 설정한다.
    /// </summary>
    public void SetData(List<fcDataInfoItem> datas, string type)
    {
        _equip_list = datas;

        // The tab string decides which equipment type goes into which slot: four slots for attack,
        // six for HP. A slot whose type has no item in the list gets no data and no slot widget.
        if (type == "Tab_Attack")
        {
            _SetItemInfo(0, fcE_ITEM_EQUIP_TYPE.Weapon);
            _SetItemInfo(1, fcE_ITEM_EQUIP_TYPE.SubWeapon);
            _SetItemInfo(2, fcE_ITEM_EQUIP_TYPE.Boots);
            _SetItemInfo(3, fcE_ITEM_EQUIP_TYPE.Gloves);
        }
        else if (type == "Tab_HP")
        {
            _SetItemInfo(0, fcE_ITEM_EQUIP_TYPE.Helmet);
            _SetItemInfo(1, fcE_ITEM_EQUIP_TYPE.Shoulder);
            _SetItemInfo(2, fcE_ITEM_EQUIP_TYPE.Chest);
            _SetItemInfo(3, fcE_ITEM_EQUIP_TYPE.Necklace);
            _SetItemInfo(4, fcE_ITEM_EQUIP_TYPE.Bracelet);
            _SetItemInfo(5, fcE_ITEM_EQUIP_TYPE.Ring);
        }
    }

    private void _SelectItem(fcDataInfoItem data)
    {
        if (data == null)
            return;

        fcSingleton<fcUIManager>.Instance.p_s_equip_ui.p_equip_collection.SetItemData(data);
        ActiveMark(true);

        for (int i = 0; i < List.Length; i++)
        {
            // The marker moves to the first slot holding an item with the same key; if none
            // matches it stays where it was but is still shown.
            if (List[i] != null && data._key == List[i]._key)
            {
                _go_Mark.transform.localPosition = _go_slots[i].transform.localPosition;
                break;
            }
        }


    }
    public void ActiveMark(bool active)
    {
        _go_Mark.SetActive(active);
    }

    public void SetFristItem()
    {
        _SelectItem(List[0]);
    }
    private void _SetItemInfo(int slot, fcE_ITEM_EQUIP_TYPE type)
    {
        fcDataInfoItem data = _GetItemData(type);

        if (data == null)
            return;

        List[slot] = data;
        fcItemInfo item = new fcItemInfo(data._key);


        fcUIM_ItemSlot item_slot = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_ItemSlot>(_go_slots[slot].transform, "UIM_ItemSlot");
        item_slot.SetItem(item);

        item_slot._on_click_callback = (fcUIM_ItemSlot value) =>
        {
            _SelectItem(value.p_item_info.p_data);
        };


    }

    /// <summary>
    /// Returns the first item in list order with the given equipment type, or null.
    /// </summary>
    private fcDataInfoItem _GetItemData(fcE_ITEM_EQUIP_TYPE type)
    {
        foreach (fcDataInfoItem data in _equip_list)
        {
            if (data.p_item_equip_type != type)
                continue;

            return data;
        }

        return null;
    }
}
