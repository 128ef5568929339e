/*
 * Drives the equipment collection window. Two tabs each switch on their own scroll view of
 * equipment rows, and picking an item fills the detail panel with its name, grade, stats and
 * option text. Awake caches the child widgets by name, and the later methods use those cached
 * references. Show opens the window and, while nothing is selected, picks the attack tab and its
 * first item. Rows then call SetItemData through the UI manager, and SetItemData clears the
 * markers in both lists so the calling row can show its own marker afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class fcUIM_Equip_Collection : MonoBehaviour
{
    /// <summary>
    /// These tab names are also passed as the type string to the row items, which compare them
    /// against the same literal text, so renaming one means changing both.
    /// </summary>
    private const string _btn_attack = "Tab_Attack";
    private const string _btn_hp = "Tab_HP";
    protected fcUITween _ts;

    private fcDataInfoItem _select_item;
    private UILabel _label_name;
    private UILabel _label_type;
    private UILabel _label_value_type;
    private UILabel _label_value;
    private UILabel _label_reinforce_value;
    private UILabel _label_equip_value;
    private UILabel _labal_info;
    private UILabel _label_level;

    private UISprite _sprite_ability_type;

    private UITable _table_equip_value;
    private UIScrollView _scroll_detailinfo;
    private BoxCollider _label_box_col;

    private fcUIM_ItemSlot _item_slot;
    private List<GameObject> _select = new List<GameObject>();

    private fcUIM_Equip_Collecttion_ScrollView _attack_scr;
    private fcUIM_Equip_Collecttion_ScrollView _hp_scr;

    public fcDataInfoItem p_select_item
    {
        get { return _select_item; }
        set { _select_item = value; }
    }

    private void Awake()
    {
        fcUIEventButton.EventClick(this.gameObject, _btn_attack, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_hp, fcE_SOUND_TYPE.Button);

        fcGameObject.FindChilds(this.gameObject, "Select", ref _select);

        fcGameObject.FindComponent<UILabel>(this.gameObject, "Label_Name", ref _label_name);
        fcGameObject.FindComponent<UILabel>(this.gameObject, "Label_Type", ref _label_type);
        fcGameObject.FindComponent<UILabel>(this.gameObject, "Label_ValueType", ref _label_value_type);
        fcGameObject.FindComponent<UISprite>(this.gameObject, "Sprite_AbilityType", ref _sprite_ability_type);
        fcGameObject.FindComponent<UILabel>(this.gameObject, "Label_Value", ref _label_value);
        fcGameObject.FindComponent<UILabel>(this.gameObject, "Label_ReinfoceValue", ref _label_reinforce_value);

        fcGameObject.FindComponent<UITable>(this.gameObject, "Table_EquipValue", ref _table_equip_value);
        fcGameObject.FindComponent<UILabel>(this.gameObject, "Label_EquipValue", ref _label_equip_value);

        fcGameObject.FindComponent<UILabel>(this.gameObject, "Label_DetailInfo", ref _labal_info);

        fcGameObject.FindComponent<UIScrollView>(this.gameObject, "ScrollView_DetailInfo", ref _scroll_detailinfo);
        // The same Label_DetailInfo child supplies both the text label and the collider that
        // SetItemData resizes to fit the text.
        fcGameObject.FindComponent<BoxCollider>(this.gameObject, "Label_DetailInfo", ref _label_box_col);

        fcGameObject.FindComponent<UILabel>(this.gameObject, "Level", ref _label_level);

        fcGameObject.FindComponent<fcUIM_Equip_Collecttion_ScrollView>(this.gameObject, "ScrollView_Attack", ref _attack_scr);
        fcGameObject.FindComponent<fcUIM_Equip_Collecttion_ScrollView>(this.gameObject, "ScrollView_HP", ref _hp_scr);


        _ts = fcGameObject.FindComponent<fcUITween>(this.gameObject, "Window", ref _ts, true);

    }

    public void ResetUILabel()
    {
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Title", "GT_Equip_Book");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_attack, "GT_Equip_Book_Attack_Tab");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_hp, "GT_Equip_Book_Hp_Tab");
    }

    /// <summary>
    /// Handles clicks on the two tab buttons registered in Awake; any other name is ignored.
    /// </summary>
    private void Event_Click(String strName)
    {
        if (strName == _btn_attack)
        {
            _SetButton(_btn_attack);
        }
        else if (strName == _btn_hp)
        {
            _SetButton(_btn_hp);
        }

    }

    private void _SetButton(String TabName)
    {
        // Select markers whose parent tab is inactive are left as they are; for active tabs the
        // marker is turned on only under the tab whose name matches.
        foreach (GameObject item in _select)
        {
            GameObject parent = item.transform.parent.gameObject;
            if (!parent.activeSelf)
                continue;

            item.SetActive(parent.name == TabName ? true : false);
        }

        // Both lists are hidden first so only the chosen one ends up visible; CreateItem builds
        // rows only on its first call, so switching back reuses them.
        _attack_scr.gameObject.SetActive(false);
        _hp_scr.gameObject.SetActive(false);

        if (TabName == _btn_attack)
        {
            _attack_scr.gameObject.SetActive(true);
            _attack_scr.CreateItem(TabName);
        }
        else if (TabName == _btn_hp)
        {
            _hp_scr.gameObject.SetActive(true);
            _hp_scr.CreateItem(TabName);
        }

    }

    /// <summary>
    /// 선택된 장비 정보를 보여준다.
    /// </summary>
    public void SetItemData(fcDataInfoItem data)
    {
        _select_item = data;

        _SetMarkIcon();

        // The detail view is built from a fresh item info for the same key with reinforce fixed at
        // 10, so the shown value and reinforce bonus are those of that level.
        fcItemInfo item_info = new fcItemInfo(new ItemProperty() { key = data._key, reinforce = 10 });
        _label_name.text = item_info.p_item_name;

        // The slot widget is created once under the Icon child and reused for every later
        // selection.
        if(_item_slot == null)
        {
            GameObject icon = fcGameObject.FindChild(this.gameObject, "Icon");
            _item_slot = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_ItemSlot>(icon.transform, "UIM_ItemSlot");
        }
        _item_slot.SetItem(item_info);

        _label_type.text = string.Format("{0}{1} {2}"
            , fcItemManager.GetItemGradeColorString(item_info.p_data.p_item_grade, false)
            , item_info.p_data.GetString_GradeType()
            , item_info.p_data.GetString_EquipType());

        _label_value_type.text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_HERO_STATUS_" + item_info.p_data._ability_type.ToString());
        _sprite_ability_type.spriteName = item_info.p_data._ability_type.ToString();
        _label_value.text = item_info.p_ability_reinforce.ToString();

        // Only written when the item has a reinforce level above 0; at level 0 this label is not
        // touched here.
        if (item_info.p_reinforce_level > 0)
        {
            _label_reinforce_value.text = string.Format("({0}+{1})", item_info.p_ability_value, item_info.p_reinforce_value);
        }

        _table_equip_value.gameObject.SetActive(true);      //추가 옵션 값.
        _table_equip_value.repositionNow = true;            //정렬

        _label_equip_value.text = item_info.GetEquipPoint().ToString();

        _label_level.gameObject.SetActive(false);


        //랜덤옵션
        fcGameText.Reset();

        List<fcDataInfoItemOption> random_option_list = new List<fcDataInfoItemOption>();
        if (item_info.p_data._option_group != null)
        {
            item_info.p_data._option_group.GetItemOptionList(ref random_option_list);
        }

        // The battle point note is added only for grade R or higher with at least one random
        // option; its {Point} token takes the shared rate value, so a rate of 50 puts 50 into the
        // text.
        if ((int)item_info.p_data.p_item_grade >= (int)fcE_ITEM_GRADE.Grade_R && random_option_list.Count > 0)
        {
            int point = fcSingleton<fcDataManager>.Instance._other_data._equip_option_rate_battle_point;
            _label_equip_value.text += fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_Option_Rate_BattlePoint");
            _label_equip_value.text = _label_equip_value.text.Replace("{Point}", point.ToString());
        }

        //고유옵션
        if (data._item_option_data != null)
        {
            // The detail text is built by Append calls on fcGameText after the Reset above and is
            // read back from p_temp_text at the end; unique options come first, in orange.
            fcGameText.Append("[FFFFFF]" + fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_Option_Unique") + "\n");
            fcGameText.Append("[ed841a]" + data._item_option_data.ToGameText_Option(true) + "\n\n");
        }

        //랜덤옵션
        fcGameText.Append("[ffffff]" + fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_Option_Random") + "\n");
        // When the list holds more options than GetOptionCount, a line with that count is added;
        // Replace runs on the whole buffer, so with 6 listed options and a count of 3 the {Value}
        // token becomes 3.
        if (random_option_list.Count > data.GetOptionCount())
        {
            fcGameText.Append("[FFFFFF]" + fcSingleton<fcGameText>.Instance.GetText("GT_Shop_Optioin_Label") + "\n");
            fcGameText.Replace("{Value}", data.GetOptionCount().ToString());
        }

        fcGameText.Append("[7d7aff]");
        foreach (fcDataInfoItemOption option in random_option_list)
        {
            fcGameText.Append(option.ToGameText_Option(true) + "\n");
        }

        if (data._special_item_type == fcE_SPECIAL_ITEM_TYPE.Ancient)
        {
            fcGameText.Append("\n");
            fcGameText.Append("[FFFF00]" + fcSingleton<fcGameText>.Instance.GetText("GT_PVP_Equip_Desc"));
        }

        _labal_info.text = fcGameText.p_temp_text;
        // The collider is sized to the text and centred half a width right and half a height down
        // from its origin, so it covers the label as the text grows; the scroll view is then reset
        // for the new content.
        _label_box_col.size = new Vector3(_labal_info.width, _labal_info.height, 0);
        _label_box_col.center = new Vector3(_labal_info.width / 2, -(_labal_info.height / 2), 0);
        _scroll_detailinfo.ResetPosition();
        _scroll_detailinfo.UpdatePosition();

    }

    /// <summary>
    /// Clears the marker in every row of both lists; the row that triggered the selection turns its
    /// marker back on after SetItemData returns.
    /// </summary>
    private void _SetMarkIcon()
    {
        _attack_scr.SetMark();
        _hp_scr.SetMark();
    }


    public void Show()
    {
        this.gameObject.SetActive(true);
        ResetUILabel();

        if (_ts != null)
        {
            _ts.Forward();
        }

        // The attack tab and the first row's first slot are chosen only while nothing is selected;
        // later openings keep the last selection.
        if (_select_item == null)
        {
            _SetButton(_btn_attack);
            _attack_scr.SetFristItem();
        }
    }

    public void Close()
    {
        // The window is deactivated only in the tween's completion callback; unlike Show, this
        // relies on _ts having been found in Awake.
        _ts.Reverse(() =>
        {
            this.gameObject.SetActive(false);
        });
    }

}
