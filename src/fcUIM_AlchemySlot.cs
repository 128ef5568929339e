/*
 * Displays one alchemy recipe group as a result icon plus up to five material icons, and shows a
 * remaining-time label for limited-time groups. Awake looks up the child widgets and blanks them,
 * so it must run before SetSlot. SetSlot stores the group, clears all textures, counts and item
 * data, then calls UpdateInfo. UpdateInfo reads the player's remaining-time table and item stores
 * to fill the widgets and colors each material by whether enough is owned. UpdateView and
 * SetMakeCount just repeat UpdateInfo, and Event_Up passes this slot to the assigned click
 * callback.
 */
using UnityEngine;

public class fcUIM_AlchemySlot : MonoBehaviour {

    public delegate void OnClickCallback(fcUIM_AlchemySlot slot);

    public fcDataInfoItem _taget_data = null;
    /// <summary>
    /// Holds the item data behind each material slot, filled by UpdateInfo in the order of the
    /// group's material list. Entries past the end of that list stay null.
    /// </summary>
    public fcDataInfoItem[] _meterial_data = new fcDataInfoItem[5];


    string[] _meterial_names = new string[]{"Material_Slot_0", "Material_Slot_1", "Material_Slot_2", "Material_Slot_3", "Material_Slot_4" };
    string _taget_name = "Taget_Slot";

    UITexture[] _meterial_texture = new UITexture[5];
    UILabel[] _meterial_count = new UILabel[5];

    UITexture _taget_texture = null;
    UILabel _taget_count = null;
    UILabel _remain_time;

    bool _is_remain_time = false;
    public bool p_is_remain_time {
        get { return _is_remain_time; }
    }

    GameObject _select = null;

    fcDataInfoCombineGroup _combine_group_info = null;
    public fcDataInfoCombineGroup p_combine_group_info {
        get { return _combine_group_info; }
    }

    public OnClickCallback _on_click_callback = null;


    void Awake() {
        
        fcUIEventButton.EventClick(gameObject, "Slot_BG", fcE_SOUND_TYPE.Button);
        
        GameObject taget = fcUIEventButton.EventPressUp(gameObject, _taget_name, fcE_SOUND_TYPE.Button);

        fcGameObject.FindComponent(taget, "Texture", ref _taget_texture);
        fcGameObject.FindComponent(taget, "Count", ref _taget_count);

        fcGameObject.FindComponent(gameObject, "Remain_Time", ref _remain_time);

        _select = fcGameObject.FindChild(gameObject, "Select");

        _taget_texture.mainTexture = null;
        _taget_count.text = string.Empty;

        for (int i = 0; i < 5; i++) {
            GameObject meterial = fcUIEventButton.EventPressUp(gameObject, _meterial_names[i], fcE_SOUND_TYPE.Button);
            fcGameObject.FindComponent(meterial, "Texture", ref _meterial_texture[i]);
            fcGameObject.FindComponent(meterial, "Count", ref _meterial_count[i]);

            _meterial_texture[i].mainTexture = null;
            _meterial_count[i].text = string.Empty;
            _meterial_data[i] = null;
        }
    }
        
    /// <summary>
    /// Clearing the material textures here matters because UpdateInfo only loads a material icon
    /// when the texture is null. Without this step, an icon from the previous group would stay.
    /// </summary>
    public void SetSlot(fcDataInfoCombineGroup combine_data) {        
        _combine_group_info = combine_data;

        for (int i = 0; i < 5; i++) {           
            _meterial_texture[i].mainTexture = null;           
            _meterial_count[i].text = string.Empty;
            _meterial_data[i] = null;
        }

        _taget_data = null;        
        _taget_texture.mainTexture = null;        
        _taget_count.text = string.Empty;

        UpdateInfo();
    }

    /// <summary>
    /// The count argument is not used; the slot is simply refreshed.
    /// </summary>
    public void SetMakeCount(int count) {
        UpdateInfo();
    }

	void UpdateInfo () {
        if (_combine_group_info == null)
            return;

        // The time label shows only for a limited-time group whose key is in the player's
        // remaining-time table with a value above zero. Every other case hides it and leaves
        // p_is_remain_time false.
        if(_combine_group_info.p_is_limit_time == true && fcSingleton<fcPlayerInfo>.Instance.p_combination_remain_time.ContainsKey(_combine_group_info._key) == true) {
            if (fcSingleton<fcPlayerInfo>.Instance.p_combination_remain_time[_combine_group_info._key] > 0) {
                string time = fcSingleton<fcGameText>.Instance.GetOnePartTimeString(fcSingleton<fcPlayerInfo>.Instance.p_combination_remain_time[_combine_group_info._key]);
                fcGameText.SetText("GT_Alchemy_Remain_Time");
                fcGameText.Replace("{Time}", time);
                _remain_time.text = fcGameText.p_temp_text;

                _is_remain_time = true;
            } else {
                _is_remain_time = false;
            }
        } else {
            _is_remain_time = false;
        }

        _remain_time.gameObject.SetActive(_is_remain_time);

        fcDataInfoCombine taget_info = _combine_group_info.GetResultItem_Alchemy();
        // With no result item the method stops here and leaves the material slots as they were,
        // which after SetSlot means empty.
        if (taget_info == null)
            return;

        fcSingleton<fcUIManager>.Instance.CreateTexture(_taget_texture, taget_info._value_item._resouce_icon, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);               
        // A result count of zero or less is shown as an empty label.
        _taget_count.text = taget_info._count > 0 ? taget_info._count.ToString() : string.Empty;
        _taget_data = taget_info._value_item;


        int count = 0;
        // count indexes the five-element slot arrays, so the group's material list is expected to
        // hold at most five entries.
        foreach (fcDataInfoCombine meterial_info in _combine_group_info.p_material_list) {
            _meterial_data[count] = meterial_info._value_item;

            // The warehouse is searched first, and the hero inventory only when the warehouse has
            // no entry. The owned amount is therefore that one stack, not a sum of both stores.
            fcItemInfo item = fcSingleton<fcPlayerInfo>.Instance.p_warehouse_item_manamger.FindItem(meterial_info._value_key);
            if (item == null){
                item = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_inven_item_manamger.FindItem(meterial_info._value_key);
            }

            ulong total_count = (ulong)(meterial_info._count);
            if (item == null || item._stack_count < total_count) {
                _meterial_texture[count].color = Color.gray;
                _meterial_count[count].color = Color.red;
            }
            else {
                _meterial_texture[count].color = Color.white;
                _meterial_count[count].color = Color.white;
            }

            fcDataInfoItem item_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(meterial_info._value_key, fcE_DATAINFO_TYPE.Item);
            if(item_data != null) {
                // The icon is loaded once per SetSlot. Later UpdateView calls keep the existing
                // texture and only recolor and relabel it.
                if(_meterial_texture[count].mainTexture == null){
                    fcSingleton<fcUIManager>.Instance.CreateTexture(_meterial_texture[count], item_data._resouce_icon, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
                }
                               
                if(item == null) {
                    // The label reads owned, a line break, then a slash and the required amount,
                    // and the [ff0000] prefix colors it red when short. For example, requiring 5
                    // with no item found shows 0 above /5 in red.
                    _meterial_count[count].text = string.Format("[ff0000]{1}\n/{0}", total_count, 0);
                }
                else if (item._stack_count < total_count) {
                    _meterial_count[count].text = string.Format("[ff0000]{1}\n/{0}", total_count, item._stack_count);
                }
                else {
                    _meterial_count[count].text = string.Format("{1}\n/{0}", total_count, item._stack_count);
                }
            }

            count++;
        }
    }

    public void UpdateView() {
        UpdateInfo();
    }

    void Event_Press(string event_name) {

    }

    void Event_Up(string event_name) {
        if(_on_click_callback != null) {
            _on_click_callback(this);
        }        
    }

    public void SetSelect(bool select) {
        _select.SetActive(select);
    }
}
