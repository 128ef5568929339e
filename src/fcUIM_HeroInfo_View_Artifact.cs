/*
 * Shows a hero's equipped artifacts in five slots, with a rendered preview, the hero's battle
 * point and a summary of the Ancient artifact bonus. Awake creates an item slot under each
 * Slot_<type> sprite and sends slot clicks through OnClickCallback to the handler stored by
 * SetClickCallback. It also registers the render-slot buttons, and Event_Click turns their clicks
 * into a render-view index. SetHeroCharacter calls UpdateItemSlots when the hero changes; that
 * method refills the slots from the equip manager, updates the labels and deck buttons, and then
 * fires the update callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_HeroInfo_View_Artifact : MonoBehaviour
{
    public delegate void UpdateCallback();

    fcCharacter        _hero_character;
    int                _player_level;
    // Render View
    fcUIR_RenderView_Artifact _render_view;
    // Hero atifact point
    UILabel _labal_hero_artifact_point = null;
    // Ancient Effect desc
    UILabel _label_ancient_value_desc = null;

    // On Update callback
    UpdateCallback                  _on_update = null;

    // 아이템 덱
    fcUIM_HeroInfo_View_Item_Deck _deck_buttons = null;
    // 장착 슬롯
    [SerializeField] fcUIM_ItemSlot[] _equip_slots = new fcUIM_ItemSlot[5];
    /// <summary>
    /// The slots hold OnClickCallback rather than this handler, so SetClickCallback can replace the
    /// handler after Awake without touching the slots.
    /// </summary>
    fcUIM_ItemSlot.OnClickCallback _callback_slot = null;
    [SerializeField] UISprite[] _base_slots = new UISprite[5];

    /// <summary>
    /// A button's index in this array plus one is the index sent to the render view, so Slot_3
    /// gives 3.
    /// </summary>
    [SerializeField]
    private string[] _str_render_slot = new string[4] { "Slot_1", "Slot_2", "Slot_3", "Slot_4" };

    /// <summary>
    /// Artifact type values start at 1 for the first slot, so type 1 maps to index 0; a type
    /// outside 1..5 throws IndexOutOfRangeException.
    /// </summary>
    public fcUIM_ItemSlot GetEquipItemSlot(fcE_ITEM_ARTIFACT_TYPE type)
    {
        return _equip_slots[(int)type - 1];
    }

    void Awake()
    {
        for (int i = 0; i < _equip_slots.Length; ++i)
        {
            // Slot i is bound to the sprite for artifact type i + 1 and is given position i + 1,
            // which keeps it in line with GetEquipItemSlot and with the lookup in UpdateItemSlots.
            fcGameObject.FindComponent(this.gameObject, "Slot_" + ((fcE_ITEM_ARTIFACT_TYPE)(i + 1)).ToString(), ref _base_slots[i]);
            _equip_slots[i] = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_ItemSlot>(fcGameObject.FindChild(_base_slots[i].gameObject, "Slot").transform, "UIM_ItemSlot");
            _equip_slots[i]._on_click_callback = this.OnClickCallback;
            _equip_slots[i].SetPosition((byte)(i + 1));
        }

        // 렌더뷰 Object
        _render_view = GetComponentInChildren< fcUIR_RenderView_Artifact >();

        // UI Label
        fcGameObject.FindComponent< UILabel >(gameObject, "HeroArtifactScoreLabel",ref _labal_hero_artifact_point);
        fcGameObject.FindComponent< UILabel >(gameObject, "AncientValueDesc",ref _label_ancient_value_desc);

        // Event button 
        for(int i = 0; i < _str_render_slot.Length; ++i)
        {
            fcUIEventButton.EventClick(gameObject, _str_render_slot[i], fcE_SOUND_TYPE.Button);
        }

        // 덱 선택
        fcGameObject.FindComponent< fcUIM_HeroInfo_View_Item_Deck >(gameObject,"DeckSelect",ref _deck_buttons);
    }

    /// <summary>
    /// Forwards a slot click to the stored handler and does nothing until SetClickCallback has set
    /// one.
    /// </summary>
    private void OnClickCallback(fcUIM_ItemSlot slot)
    {
        if (_callback_slot != null)
            _callback_slot(slot);
    }

    void Event_Click(string event_name)
    {
        if (_render_view == null)
            return;

        for (int i = 0; i < _str_render_slot.Length; ++i)
        {
            if (event_name == _str_render_slot[i])
            {
                _render_view.SetSwitchCenterPos_Index(i + 1);
                break;
            }
        }
    }

    public void SetClickCallback(UpdateCallback callback_update, fcUIM_ItemSlot.OnClickCallback callback_slot)
    {
        _on_update = callback_update;
        _callback_slot = callback_slot;
    }

    /// <summary>
    /// Walks the slots in order and remembers the last one that holds an item. When it reaches the
    /// slot holding item, it returns the remembered slot, which is null if item came first; it also
    /// returns null if item is not found. With items in slots 1, 3 and 4 and item in slot 3, the
    /// result is slot 1.
    /// </summary>
    public fcUIM_ItemSlot GetPrevItemSlot(fcItemInfo item)
    {
        fcUIM_ItemSlot slot = null;
        foreach (var x in _equip_slots)
        {
            if (x == null)
                continue;
            if (x.p_item_info == item)
                return slot;
            if (x.p_item_info != null)
                slot = x;
        }
        return null;
    }
    /// <summary>
    /// Once the slot holding item is seen, returns the next slot that holds any item and skips
    /// empty ones. It returns null if item is last or missing. With items in slots 1, 3 and 4 and
    /// item in slot 1, the result is slot 3.
    /// </summary>
    public fcUIM_ItemSlot GetNextItemSlot(fcItemInfo item)
    {
        fcUIM_ItemSlot slot = null;
        foreach (var x in _equip_slots)
        {
            if (x == null)
                continue;

            if (slot != null && x.p_item_info != null)
                return x;
            if (x.p_item_info == item)
                slot = x;
        }
        return null;
    }

    /// <summary>
    /// Nothing happens when the same hero is passed again, so a new player_level alone is not
    /// stored and nothing is redrawn.
    /// </summary>
    public void SetHeroCharacter(fcCharacter hero, int player_level)
    {
        if (_hero_character != hero)
        {
            _hero_character = hero;
            _player_level = player_level;

            if (_hero_character != null)
                UpdateItemSlots();
        }
    }

    //! 슬롯 아이템 갱신
    public void UpdateItemSlots()
    {
        // Nothing is redrawn while the view is inactive.
        if (_hero_character == null || !gameObject.activeSelf)
            return;

        int ancient_count = 0;
        List<fcItemInfo> list_artifact = new List<fcItemInfo>();
        for (int i = 0; i < _equip_slots.Length; ++i)
        {
            if (_equip_slots[i] == null)
                continue;

            // The slot's own position is the equip position used for the lookup, and a null result
            // is passed to SetItem unchanged.
            fcItemInfo item = _hero_character.p_equip_manager.FindItem(_equip_slots[i].p_position, fcE_ITEM_TYPE.Artifact);
            _equip_slots[i].SetItem(item);
            _equip_slots[i].ShowActiveEffect();
            if (item != null)
            {
                list_artifact.Add(item);
                if (item.p_data._special_item_type == fcE_SPECIAL_ITEM_TYPE.Ancient)
                    ++ancient_count;
            }
        }

        _render_view.SetRenderObject(list_artifact);

        // artifact 전투력 표시
        _labal_hero_artifact_point.text = _hero_character.GetBattlePoint(_player_level).ToString();

        // {Level} becomes the Ancient count, and {Value} becomes that count times the configured
        // percent, with one decimal: 2 Ancient artifacts at 2.5 give 5.0.
        if (ancient_count > 0)
        {
            _label_ancient_value_desc.text = "[ed841a]" + fcSingleton<fcGameText>.Instance.GetText("GT_Ancient_Artifact_Add_Value_Total");
            _label_ancient_value_desc.text = _label_ancient_value_desc.text.Replace("{Level}", ancient_count.ToString());
            _label_ancient_value_desc.text = _label_ancient_value_desc.text.Replace("{Value}", (ancient_count * fcSingleton<fcDataManager>.Instance._other_data._ancient_artifact_add_value_percent).ToString("F1"));
        }
        else
            _label_ancient_value_desc.text = string.Empty;

        _deck_buttons.UpdataInfo();

        // The callback fires last, after the slots, labels and deck buttons are up to date.
        if (_on_update != null)
            _on_update();
    }

    public void ClearItemMaker()
    {
        foreach (var x in _equip_slots)
        {
            if (x == null)
                continue;
            x.SetDisable(false);
            x.SetMarker(false, Color.white);
        }
    }
    public void DisableMaker()
    {
        foreach (var x in _equip_slots)
            x.SetDisable(true);
    }
    public void SetItemMaker(fcItemInfo maker_item, Color color)
    {
        if (maker_item == null)
            return;
        foreach (var x in _equip_slots)
        {
            if (x == null)
                continue;
            if (x.p_item_info == maker_item)
            {
                x.SetDisable(false);
                x.SetMarker(true, color);
                break;
            }
        }
    }
}
