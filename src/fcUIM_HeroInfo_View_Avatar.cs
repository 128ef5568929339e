/*
 * Shows a hero's equipped avatar items in one slot per avatar type, together with the hero's
 * battle point and a toggle that hides the helmet on the displayed hero. Awake builds one slot for
 * each type except None and Count, keyed by type, and hooks up the toggle; SetClickCallback copies
 * the click handler into every slot. SetHeroCharacter sets the weapon base sprites for the hero's
 * character type and then calls UpdateItemSlots. That method refills the slots, fires the update
 * callback and syncs the toggle with the stored hide setting. Dragging the view rotates the hero
 * model.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_HeroInfo_View_Avatar : MonoBehaviour 
{
    public delegate void UpdateCallback();

    fcCharacter        _hero_character = null;
    int                 _player_level = 0;
    // 헬멧 표시 토글
    UIToggle            _toggle_helmet = null;
    // On Update callback
    UpdateCallback  _on_update = null;

    // Hero Avatar point
    UILabel _labal_hero_avatar_point;

    // 아이템 덱
    fcUIM_HeroInfo_View_Item_Deck _deck_buttons = null;
    // 장착 슬롯
    Dictionary<fcE_ITEM_AVATAR_TYPE, fcUIM_ItemSlot> _equip_slots = new Dictionary<fcE_ITEM_AVATAR_TYPE, fcUIM_ItemSlot>();
    /// <summary>
    /// Kept so that SetEquipItemType can change the weapon backgrounds.
    /// </summary>
    Dictionary<fcE_ITEM_AVATAR_TYPE, UISprite> _base_slots = new Dictionary<fcE_ITEM_AVATAR_TYPE, UISprite>();

    /// <summary>
    /// Returns null for a type that has no slot, such as None or Count.
    /// </summary>
    public fcUIM_ItemSlot GetEquipItemSlot(fcE_ITEM_AVATAR_TYPE type)
    {
        return _equip_slots.ContainsKey(type) ? _equip_slots[type] : null;
    }

    void Awake()
    {
        // UI Label
        fcGameObject.FindComponent< UILabel >(gameObject, "HeroCostumeLabel",ref _labal_hero_avatar_point);

        // 슬롯 구성
        foreach (fcE_ITEM_AVATAR_TYPE type in System.Enum.GetValues(typeof(fcE_ITEM_AVATAR_TYPE)))
        {
            if (type == fcE_ITEM_AVATAR_TYPE.None || type == fcE_ITEM_AVATAR_TYPE.Count)
                continue;
            UISprite base_slot = null;
            fcGameObject.FindComponent(gameObject, "Slot_" + type.ToString(), ref base_slot);

            _base_slots.Add(type, base_slot);
            fcUIM_ItemSlot slot = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_ItemSlot>(fcGameObject.FindChild(base_slot.gameObject, "Slot").transform, "UIM_ItemSlot");
            slot._on_click_callback = null;
            // The position is the enum value itself, which UpdateItemSlots passes to the equip
            // manager.
            slot.SetPosition((byte)type);
            _equip_slots.Add(type, slot);
        }

        fcGameObject.FindComponent< UIToggle >(gameObject, "Toggle_Helmet",ref _toggle_helmet);
        // The toggle is on when the helmet shows, so the stored hide flag is its inverse. When the
        // title bar has another window active, only that window's flag changes. Otherwise the user
        // option is changed, written to game config under HideHelmet and saved. In both cases the
        // hero view then applies the value.
        _toggle_helmet.onChange.Add(new EventDelegate(() =>
        {
            if (_hero_character != null)
            {
                bool value = false;
                if (fcSingleton<fcUIManager>.Instance.p_titlebar.p_active_other_window)
                {
                    fcSingleton<fcUIManager>.Instance.p_titlebar.p_other_window.p_back_hide_helmet = !_toggle_helmet.value;
                    value = fcSingleton<fcUIManager>.Instance.p_titlebar.p_other_window.p_back_hide_helmet;
                }
                else
                {
                    // 로컬 세팅 변경
                    fcSingleton<fcUserConfig>.Instance._option_info._hide_helmet = !_toggle_helmet.value;
                    value = fcSingleton<fcUserConfig>.Instance._option_info._hide_helmet;
                    // 시스템에도 설정
                    fcGameConfig.Set("HideHelmet", fcSingleton<fcUserConfig>.Instance._option_info._hide_helmet);
                    fcGameConfig.Save();
                }
                fcSingleton<fcUIManager>.Instance.p_main_scene_object.p_hero_view.HideHelmat(value);
            }
        }));

        // 덱 선택
        fcGameObject.FindComponent<fcUIM_HeroInfo_View_Item_Deck>(gameObject, "DeckSelect",ref _deck_buttons);
    }

    /// <summary>
    /// The handler is written into each existing slot right away, so this must be called after
    /// Awake has built the slots.
    /// </summary>
    public void SetClickCallback(UpdateCallback callback_update, fcUIM_ItemSlot.OnClickCallback callback_slot)
    {
        _on_update = callback_update;

        foreach (var slot in _equip_slots.Values)
        {
            if (slot != null)
                slot._on_click_callback = callback_slot;
        }
    }

    private void SetEquipItemType()
    {
        if (_hero_character == null)
            return;
        // Only the Weapon and SubWeapon backgrounds depend on the hero; character type X gives
        // ItemBase_Weapon_X and ItemBase_SubWeapon_X.
        _base_slots[fcE_ITEM_AVATAR_TYPE.Weapon].spriteName = "ItemBase_Weapon_" + _hero_character.p_data_character._character_type.ToString();
        _base_slots[fcE_ITEM_AVATAR_TYPE.SubWeapon].spriteName = "ItemBase_SubWeapon_" + _hero_character.p_data_character._character_type.ToString();

        UpdateItemSlots();
    }

    /// <summary>
    /// Every call refreshes, even for the same hero, while a null hero leaves the slots as they
    /// were.
    /// </summary>
    public void SetHeroCharacter(fcCharacter hero, int player_level)
    {
        _hero_character = hero;
        _player_level = player_level;

        if (_hero_character != null)
        {
            SetEquipItemType();
        }
    }

    //! 슬롯 아이템 갱신
    public void UpdateItemSlots()
    {
        if (_hero_character == null)
            return;

        // 장착 슬롯
        foreach (var x in _equip_slots.Values)
        {
            if (x == null)
                continue;

            fcItemInfo item = _hero_character.p_equip_manager.FindItem(x.p_position, fcE_ITEM_TYPE.Avatar);
            x.SetItem(item);
            x.ShowActiveEffect();
        } // foreach

        // Here the update callback runs before the battle point, the toggle and the deck buttons
        // are refreshed.
        if (_on_update != null)
            _on_update();

        // 전투력 표시
        _labal_hero_avatar_point.text = _hero_character.GetBattlePoint(_player_level).ToString();

        // 헬멧 숨기기 옵션 변경
        bool bHide = false;
        if (fcSingleton<fcUIManager>.Instance.p_titlebar.p_active_other_window)
        {
            bHide = fcSingleton<fcUIManager>.Instance.p_titlebar.p_other_window.p_back_hide_helmet;
        }
        else
        {
            bHide = fcSingleton<fcUserConfig>.Instance._option_info._hide_helmet;
        }
        // The toggle shows the inverse of the stored hide flag. If setting value raises onChange,
        // the handler writes back that same flag.
        _toggle_helmet.value = !bHide;

        _deck_buttons.UpdataInfo();
    }

    /// <summary>
    /// Uses the same walk as GetNextItemSlot, in the order the dictionary enumerates its values.
    /// </summary>
    public fcUIM_ItemSlot GetPrevItemSlot(fcItemInfo item)
    {
        fcUIM_ItemSlot slot = null;
        foreach (var x in _equip_slots.Values)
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
    public fcUIM_ItemSlot GetNextItemSlot(fcItemInfo item)
    {
        fcUIM_ItemSlot slot = null;
        foreach (var x in _equip_slots.Values)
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

    void OnDrag(Vector2 delta)
    {
        // Drags are ignored while no main scene or hero view exists.
        if (fcSingleton<fcUIManager>.Instance.p_main_scene_object == null || fcSingleton<fcUIManager>.Instance.p_main_scene_object.p_hero_view == null)
            return;
        // The model turns by half the horizontal drag, in the opposite direction: dragging 20 to
        // the right rotates by -10.
        fcSingleton<fcUIManager>.Instance.p_main_scene_object.p_hero_view.Rotation(-delta.x * 0.5f);
    }
}
