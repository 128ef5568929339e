/*
 * Runs an alchemy crafting panel: it lists recipe groups in a scroll view, filtered by alchemy
 * type and sorted so craftable ones come first, and shows the selected recipe's result, materials,
 * gold cost and quantity. Button events and slot callbacks flow into UpdateCount and UpdateInfo,
 * which redraw every label and button state from _selest_combine_group and _make_count.
 * GetMaxCount derives how many batches the held materials allow, and it limits the quantity, the
 * sorting and the Up and Max buttons. Crafting is ordered: the process button sets the animator's
 * do_process flag, and Update then reacts to each state as it is entered, sending the request in
 * Process and showing the result in End.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class fcUIM_HeroInfo_View_Smithing_Alchemy : MonoBehaviour
{
    #region Event Name

    /// <summary>
    /// Names of child buttons; the event handlers compare incoming event names against these
    /// strings, so renaming a child object silently detaches its handler.
    /// </summary>
    const string _btn_up = "Btn_Up";
    const string _btn_down = "Btn_Down";
    const string _btn_max = "Btn_Max";
    const string _btn_process = "Btn_Process";

    #endregion

    #region Field

    /// <summary>
    /// Recipe groups currently listed, after filtering by _select_type and sorting with Compare;
    /// row indexes from the scroll view map straight into this list.
    /// </summary>
    List<fcDataInfoCombineGroup> _view_combine_group = new List<fcDataInfoCombineGroup>();
    UIScrollView2 _scroll_view = null;
    /// <summary>
    /// Hidden template row for the scroll view; its local scale is copied onto every bound row.
    /// </summary>
    fcUIM_AlchemySlot _base_item_slot = null;

    string _taget_name = "Item_Taget";
    /// <summary>
    /// Child names of the five material cells; an index here matches the same index in
    /// _meterial_texture, _meterial_count and _meterial_data.
    /// </summary>
    string[] _meterial_names = { "Item_0", "Item_1", "Item_2", "Item_3", "Item_4" };

    UITexture[] _meterial_texture = new UITexture[5];
    UILabel[] _meterial_count = new UILabel[5];
    UILabel _label_price = null;

    public delegate void UpdateCallback();


    UpdateCallback _on_update = null;

    public enum eFilterType
    {
        Show_All = 0,
        Show_Grade,
        Show_Mold,
        Show_Skill,
    }

    /// <summary>
    /// Keys of every alchemy recipe group, loaded once in Awake and resolved to data again on each
    /// list rebuild.
    /// </summary>
    int[] _lst_group_key = null;

    Animator _ani_item_material = null;

    /// <summary>
    /// Short name hash of the animator state seen on the last frame outside a transition, so Update
    /// acts once per state entry; -1 means none seen yet.
    /// </summary>
    int _index_last_anim_state = -1;
    /// <summary>
    /// Hash of the do_process animator bool; while it is true a crafting sequence is running and
    /// slot clicks are ignored.
    /// </summary>
    int _id_do_process = -1;

    /// <summary>
    /// Batches to craft, kept between 1 and GetMaxCount by UpdateCount; every shown material count
    /// and the gold cost are multiplied by it.
    /// </summary>
    int _make_count = 1;
    /// <summary>
    /// Quantity chosen before a one-at-a-time recipe was picked, restored when an ordinary recipe
    /// is picked again.
    /// </summary>
    int _make_count_save = 1;
    fcDataInfoCombineGroup _selest_combine_group = null;

    UITexture _taget_texture = null;
    UILabel _taget_count = null;
    public fcDataInfoItem _taget_data = null;
    UIInput _input = null;
    GameObject _go_count = null;
    GameObject _go_up = null;
    GameObject _go_down = null;
    GameObject _go_max = null;
    GameObject _go_process = null;

    /// <summary>
    /// Material items of the selected recipe, cleared on each UpdateInfo and used by material cell
    /// clicks to open item popups.
    /// </summary>
    public fcDataInfoItem[] _meterial_data = new fcDataInfoItem[5];

    fcE_ALCHEMY_TYPE _select_type = fcE_ALCHEMY_TYPE.None;
    UILabel _label_select = null;

    UIPlayTween _play_tween_select_type = null;
    fcEffectObject _smithing_effect = null;
    GameObject _go_effect_position = null;

    UILabel _remain_desc = null;
    string _btn_tip = "Btn_Tip";

    /// <summary>
    /// True while the player's remaining time for the selected timed recipe is above zero; it keeps
    /// the process button disabled.
    /// </summary>
    bool _is_remain_time = false;

    /// <summary>
    /// Formatted limit time of the selected timed recipe, set in UpdateInfo and reused by the
    /// confirmation text in Event_Click.
    /// </summary>
    string _limit_time = null;

    #endregion

    void Awake()
    {
        _go_effect_position = fcGameObject.FindChild(gameObject, "Effect_Position");

        // The quantity field uses the numeric pad and reports each edit to OnChangeCountValue.
        fcGameObject.FindComponent<UIInput>(gameObject, "Input", ref _input);
        _input.defaultText = _make_count.ToString();
        _input.keyboardType = UIInput.KeyboardType.NumberPad;
        EventDelegate.Add(_input.onChange, OnChangeCountValue);

        // The input's parent object is shown or hidden as a whole to offer or hide the quantity
        // choice.
        _go_count = _input.transform.parent.gameObject;


        // Up and Down register press and release events so holding them repeats through
        // _PressUpdate; the other buttons register clicks.
        _go_up = fcUIEventButton.EventPressUp(gameObject, _btn_up);
        _go_down = fcUIEventButton.EventPressUp(gameObject, _btn_down);
        fcUIEventButton.EventClick(gameObject, _btn_tip);
        _go_max = fcUIEventButton.EventClick(gameObject, _btn_max);

        _go_process = fcUIEventButton.EventClick(gameObject, _btn_process);

        fcGameObject.FindComponent<Animator>(gameObject, "Item_Material", ref _ani_item_material);
        // Hashing the parameter name once lets the later SetBool and GetBool calls use the integer
        // id.
        _id_do_process = Animator.StringToHash("do_process");

        fcGameObject.FindComponent<UILabel>(gameObject, "Label_Price", ref _label_price);

        fcGameObject.FindComponent<UITexture>(gameObject, _taget_name, ref _taget_texture);
        fcGameObject.FindComponent<UILabel>(_taget_texture.gameObject, "Count", ref _taget_count);
        _taget_count.text = string.Empty;
        // Clicking the result texture opens an item popup through Event_Click.
        fcUIEventButton.EventClick(gameObject, _taget_name);

        fcGameObject.FindComponent<UILabel>(gameObject, "Remain_Desc", ref _remain_desc);
        _remain_desc.gameObject.SetActive(false);

        for (int i = 0; i < 5; ++i)
        {
            fcGameObject.FindComponent<UITexture>(gameObject, _meterial_names[i], ref _meterial_texture[i]);
            fcGameObject.FindComponent<UILabel>(_meterial_texture[i].gameObject, "Count", ref _meterial_count[i]);
            _meterial_count[i].text = string.Empty;
            fcUIEventButton.EventClick(gameObject, _meterial_names[i]);
        }
        _lst_group_key = fcDataManager.Instance.GetCombineAlchemyKeyList();

        fcGameObject.FindComponent<UIScrollView2>(gameObject, "ScrollView", ref _scroll_view);

        fcGameObject.FindComponent<fcUIM_AlchemySlot>(gameObject, "UIM_AlchemySlot", ref _base_item_slot);
        _base_item_slot.gameObject.SetActive(false);

        fcGameObject.FindComponent<UILabel>(gameObject, "Label_Select", ref _label_select);
        _label_select.text = string.Empty;
        fcGameObject.FindComponent<UIPlayTween>(gameObject, "Btn_Select_Alchemy", ref _play_tween_select_type);

        // Every fcE_ALCHEMY_TYPE member name is registered as a click event, so filter buttons
        // must be named exactly after enum members; Event_Click's last branch maps the name back
        // to the value.
        var eType = System.Enum.GetNames(typeof(fcE_ALCHEMY_TYPE));
        foreach (var e in eType)
        {
            fcUIEventButton.EventClick(gameObject, e);
        }

        _play_tween_select_type.gameObject.SetActive(false);
        ResetUILabel();
    }

    void OnEnable()
    {
        // Each time the panel is shown the filter and selection reset and the process flag is
        // cleared, so slot clicks are accepted again before UpdateInfo redraws the empty state.
        ResetTween();

        _select_type = fcE_ALCHEMY_TYPE.None;

        _ani_item_material.SetBool(_id_do_process, false);
        _selest_combine_group = null;
        UpdateInfo();
    }

    void ResetTween()
    {
        // Hides the filter dropdown and rewinds each of its tweeners so the next opening plays
        // from the start.
        _play_tween_select_type.tweenTarget.SetActive(false);
        var tweens = _play_tween_select_type.tweenTarget.GetComponents<UITweener>();
        foreach (var t in tweens)
        {
            t.ResetToBeginning();
        }
    }

    public void Call_SlotCallback(fcUIM_AlchemySlot slot)
    {
        // Selection is ignored while a crafting sequence runs, so the recipe cannot change before
        // Process_Alchemy sends it.
        if (_ani_item_material.GetBool(_id_do_process))
        {
            return;
        }

        if (slot != null)
        {
            _selest_combine_group = slot.p_combine_group_info;
            _is_remain_time = slot.p_is_remain_time;
            // Timed, equipment and artifact recipes force a quantity of 1. Example: quantity 7,
            // pick an equipment recipe, so 7 is saved and 1 used; pick an ordinary recipe, so 7
            // returns and UpdateCount then clamps it to that recipe's maximum.
            if (_selest_combine_group.p_is_limit_time || 
                slot._taget_data.p_is_equip_item || slot._taget_data.p_is_artifact)
            {
                _make_count_save = _make_count;
                _make_count = 1;
            }
            else
            {
                _make_count = _make_count_save;
            }
            UpdateCount(_make_count);
        }

        // Only rows the scroll view currently holds are marked; rows bound later get their
        // highlight in ChangeIndexDelegate. A null slot clears every highlight.
        foreach (var lst in _scroll_view.p_items)
        {
            var temp_slot = lst.Target.GetComponentInChildren<fcUIM_AlchemySlot>();

            if (temp_slot != null)
            {
                if (temp_slot == slot)
                {
                    temp_slot.SetSelect(true);
                    continue;
                }
                temp_slot.SetSelect(false);
            }
        }
    }

    public void SelectItem(fcDataInfoCombineGroup combine_group_info)
    {
        // Selects a recipe from outside the list; unlike Call_SlotCallback it keeps _make_count
        // and reads the remaining-time flag from the player's per-recipe remaining times, true
        // only when that entry exists and is above zero.
        _selest_combine_group = combine_group_info;

        if (combine_group_info.p_is_limit_time &&
            fcSingleton<fcPlayerInfo>.Instance.p_combination_remain_time.ContainsKey(combine_group_info._key) &&
            fcSingleton<fcPlayerInfo>.Instance.p_combination_remain_time[combine_group_info._key] > 0)
        {
            _is_remain_time = true;
        }
        else
        {
            _is_remain_time = false;
        }
        UpdateInfo();

        foreach (var lst in _scroll_view.p_items)
        {
            var temp_slot = lst.Target.GetComponentInChildren<fcUIM_AlchemySlot>();

            if (temp_slot != null)
            {
                if (temp_slot.p_combine_group_info == combine_group_info)
                {
                    temp_slot.SetSelect(true);
                    continue;
                }
                temp_slot.SetSelect(false);
            }
        }
    }

    public void ResetUILabel()
    {
        // Applies localized text by key; UpdateItemSlots calls it again after each rebuild.
        fcUIManager.Instance.SetUILabel(gameObject, "Label_Title", "GT_ITEM_ALCHEMY_TITLE");
        fcUIManager.Instance.SetUILabel(gameObject, "Label_Process", "GT_ITEM_SMITHING_ALCHEMY_PROCESS");

        fcUIManager.Instance.SetUILabel(gameObject, "Label_None", "GT_ITEM_SMITHING_ALCHEMY_TYPE_None");
        fcUIManager.Instance.SetUILabel(gameObject, "Label_Grade", "GT_ITEM_SMITHING_ALCHEMY_TYPE_Grade");
        fcUIManager.Instance.SetUILabel(gameObject, "Label_Mold", "GT_ITEM_SMITHING_ALCHEMY_TYPE_Mold");
        fcUIManager.Instance.SetUILabel(gameObject, "Label_Skill", "GT_ITEM_SMITHING_ALCHEMY_TYPE_Skill");
    }

    void UpdateInfo()
    {
        // Skipped while the panel is hidden; OnEnable redraws on the next show. Otherwise the
        // result and all five material cells are cleared first, so leftover cells stay empty when
        // a recipe has fewer materials.
        if(!this.gameObject.activeSelf)
        {
            return;
        }

        _taget_data = null;
        _taget_texture.mainTexture = null;
        _taget_count.text = string.Empty;

        for (int i = 0; i < 5; ++i)
        {
            _meterial_data[i] = null;
            _meterial_texture[i].mainTexture = null;
            _meterial_count[i].text = string.Empty;

        }
        if (_selest_combine_group != null)
        {
            var res_item = _selest_combine_group.GetResultItem_Alchemy();

            if (res_item != null)
            {
                _taget_data = res_item._value_item;
                fcUIManager.Instance.CreateTexture(_taget_texture, _taget_data._resouce_icon, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);

                _taget_texture.color = Color.white;
                // Shown count is the per-batch count times the quantity, e.g. 2 per batch at
                // quantity 3 shows 6.
                _taget_count.text = (res_item._count * _make_count).ToString();
            }

            // Processing is enabled first and each later failing check only disables it: too
            // little gold, remaining time, or any material short.
            fcUIManager.Instance.SetUIButton_EndbleColor(_go_process, true, true);

            // When the recipe has no result item _taget_data is still null here and its item
            // checks are skipped; the quantity box is hidden for timed, equipment and artifact
            // recipes because those are always made one at a time.
            if (_selest_combine_group.p_is_limit_time || (_taget_data != null && (_taget_data.p_is_equip_item || _taget_data.p_is_artifact)))
            {
                _go_count.SetActive(false);
                if (_selest_combine_group.p_is_limit_time)
                {
                    _remain_desc.gameObject.SetActive(true);
                    _limit_time = fcGameText.Instance.GetOnePartTimeString(_selest_combine_group._limit_time);
                    fcGameText.SetText("GT_Alchemy_Desc");
                    fcGameText.Replace("{Time}", _limit_time);
                    _remain_desc.text = fcGameText.p_temp_text;
                }
                else
                {
                    _remain_desc.gameObject.SetActive(false);
                }
            }
            else
            {
                _go_count.SetActive(true);
                _remain_desc.gameObject.SetActive(false);
            }

            // Example: 150 gold per batch at quantity 4 costs 600, shown with digit grouping;
            // below 600 gold the price turns red and the result icon greys.
            int gold = _selest_combine_group._use_gold * _make_count;
            string gold_string = fcGameText.Instance.GetNumberComma(gold);
            if (fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold < gold)
            {
                _label_price.text = "[ff0000]" + gold_string;
                fcUIManager.Instance.SetUIButton_EndbleColor(_go_process, false, true);
                _taget_texture.color = Color.gray;
            }
            else
            {
                _label_price.text = gold_string;
            }

            if (_is_remain_time)
            {
                fcUIManager.Instance.SetUIButton_EndbleColor(_go_process, false, true);
            }

            // Each material is looked up in the warehouse first and then the hero inventory; the
            // stack found is the one compared with the need.
            for (int i = 0; i < _selest_combine_group.p_material_list.Count; ++i)
            {
                _meterial_data[i] = _selest_combine_group.p_material_list[i]._value_item;

                var data = fcDataManager.Instance.GetDataInfo<fcDataInfoItem>(
                _selest_combine_group.p_material_list[i]._value_key, fcE_DATAINFO_TYPE.Item);

                fcItemInfo temp_item = fcSingleton<fcPlayerInfo>.Instance.p_warehouse_item_manamger.FindItem(data._key);
                if (temp_item == null)
                {
                    temp_item = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_inven_item_manamger.FindItem(data._key);
                }

                fcUIManager.Instance.CreateTexture(_meterial_texture[i], data._resouce_icon, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);

                // Example: 3 per batch at quantity 4 needs 12; a stack of 10 greys the cell, shows
                // 12 in red and disables processing.
                int need_count = _selest_combine_group.p_material_list[i]._count * _make_count;
                
                if (temp_item == null || temp_item._stack_count < need_count)
                {
                    _meterial_texture[i].color = Color.gray;
                    _meterial_count[i].text = "[ff0000]" + need_count;
                    fcUIManager.Instance.SetUIButton_EndbleColor(_go_process, false, true);
                    _taget_texture.color = Color.gray;
                }
                else
                {
                    _meterial_texture[i].color = Color.white;
                    _meterial_count[i].text = need_count.ToString();
                }


                var other_group = fcDataManager.Instance.GetCombineAlchemyListByResultItemKey(data._key);

                for (int j = 0; j < other_group.Count; ++j)
                {
                    if (GetMaxCount(other_group[j]) > 0)
                    {
                        break;
                    }
                }
            }

            bool value = true;
            // Max and Up are disabled once the quantity reaches the craftable maximum; when
            // nothing is craftable the maximum is 0, so quantity 1 already disables both.
            if (_make_count >= GetMaxCount(_selest_combine_group))
            {
                value = false;
            }
            fcUIManager.Instance.SetUIButton_EndbleColor(_go_max, value, true);
            fcUIManager.Instance.SetUIButton_EndbleColor(_go_up, value, true);

            value = true;
            // Down is disabled at the lower bound of 1.
            if (_make_count <= 1)
            {
                value = false;
            }
            fcUIManager.Instance.SetUIButton_EndbleColor(_go_down, value, true);
        }
        else
        {
            // With no recipe selected the price shows 0 and every button is disabled.
            _label_price.text = "0";

            fcUIManager.Instance.SetUIButton_EndbleColor(_go_process, false, true);
            fcUIManager.Instance.SetUIButton_EndbleColor(_go_max, false, true);
            fcUIManager.Instance.SetUIButton_EndbleColor(_go_up, false, true);
            fcUIManager.Instance.SetUIButton_EndbleColor(_go_down, false, true);
        }
    }

    // 제조 가능 한 순서대로 정렬
    int Compare(fcDataInfoCombineGroup a, fcDataInfoCombineGroup b)
    {
        // Recipes with at least one craftable batch come before those with none; otherwise they
        // are ordered by ascending _sort_order. Example: a craftable group with order 5 precedes
        // an uncraftable one with order 1.
        var countA = GetMaxCount(a);
        var countB = GetMaxCount(b);

        if (countA > 0 && countB == 0)
        {
            return -1;
        }
        else if(countB > 0 && countA == 0)
        {
            return 1;
        }

        return a._sort_order - b._sort_order;
    }

    // 아이템 리스트 업데이트
    public void UpdateItemSlots(bool reset_pos = false)
    {
        if (!this.gameObject.activeSelf)
        {
            return;
        }

        // Redraws the detail pane first, then rebuilds the list from every key, keeping a group
        // when the filter is None or matches its alchemy type.
        UpdateInfo();

        _view_combine_group.Clear();
        for (int i = 0; i < _lst_group_key.Length; ++i)
        {
            var group = fcDataManager.Instance.GetDataInfo<fcDataInfoCombineGroup>(_lst_group_key[i], fcE_DATAINFO_TYPE.CombineGroup);

            if (_select_type == fcE_ALCHEMY_TYPE.None || _select_type == group._alchemy_type)
            {
                _view_combine_group.Add(group);
            }
        }

        // The text key is built from the enum name, so each fcE_ALCHEMY_TYPE member needs a
        // matching text entry.
        _label_select.text = fcGameText.Instance.GetText("GT_ITEM_SMITHING_ALCHEMY_TYPE_" + _select_type.ToString());

        // Sorting happens before Init so row indexes refer to the sorted order.
        _view_combine_group.Sort(Compare);
        _scroll_view.Init(_view_combine_group.Count, ChangeIndexDelegate, _base_item_slot.gameObject);
        
        // A filter change passes true to scroll back to the top; other refreshes keep the current
        // position.
        if(reset_pos)
        {
            _scroll_view.ResetPosition();
        }
        else
        {
            _scroll_view.UpdatePosition();
        }
        
        ResetUILabel();
        // Rebinds every live row so its contents and highlight follow the new list.
        UpdateScrollItem();

        if (_on_update != null)
        {
            _on_update();
        }
    }

    void ChangeIndexDelegate(ListItem lst_item, int index)
    {
        // Pooled rows past the end of the list are hidden and given a null slot; others get the
        // group, the click callback and a highlight when their group is the selected one.
        if (index >= _view_combine_group.Count)
        {
            lst_item.Target.SetActive(false);
        }
        else
        {
            lst_item.Target.SetActive(true);
        }

        var slot = lst_item.Target.GetComponentInChildren<fcUIM_AlchemySlot>();

        if (slot == null)
            return;

        // Copies the template's scale so every bound row matches it.
        lst_item.Target.transform.localScale = _base_item_slot.transform.localScale;
        if (_view_combine_group.Count > index)
        {
            slot._on_click_callback = Call_SlotCallback;
            fcDataInfoCombineGroup combine_group = _view_combine_group[index];
            slot.SetSlot(combine_group);
            if (_selest_combine_group == slot.p_combine_group_info)
            {
                slot.SetSelect(true);
            }
            else
            {
                slot.SetSelect(false);
            }
        }
        else
        {
            slot.SetSlot(null);
        }
    }
    
    void UpdateScrollItem()
    {
        foreach (var item in _scroll_view.p_items)
        {
            // Reruns the binding for each held row at its current index.
            ChangeIndexDelegate(item, item.Index);
        }
    }

    void Update()
    {
        // Watches base layer 0 and acts only outside transitions when the state hash differs from
        // the last one, so each state's action runs once on entry. Start replaces the effect and
        // plays a sound, Process sends the request, End removes the effect, clears the flag and
        // shows the result box.
        AnimatorStateInfo info = _ani_item_material.GetCurrentAnimatorStateInfo(0);

        if (!(_ani_item_material.IsInTransition(0)))
        {
            if (info.shortNameHash != _index_last_anim_state)
            {
                if (info.IsName("Idle"))
                {
                }

                else if (info.IsName("End"))
                {
                    fcSingleton<fcEffectManager>.Instance.DestroyEffect(_smithing_effect);
                    _ani_item_material.SetBool(_id_do_process, false);
                    fcUIManager.Instance.p_smithing_ui.p_smithing_result.Show_Dismantle_MessageBox();
                }
                else if (info.IsName("Process"))
                {
                    // 실제 제조 처리
                    Process_Alchemy();
                }
                else if (info.IsName("Start"))
                {
                    // 이펙트 생성
                    fcSingleton<fcEffectManager>.Instance.DestroyEffect(_smithing_effect);
                    _smithing_effect = fcSingleton<fcEffectManager>.Instance.
                        CreateUIEffect(fcE_EFFECT_TYPE.Smithing_Alchemy, _go_effect_position, 70);
                    fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.ResultSmithing_Dismantle,true,1f);
                }
            }
            // Updated only outside transitions, so a state reached through a transition is handled
            // on its first settled frame.
            _index_last_anim_state = info.shortNameHash;
        }
    }

    void Process_Alchemy()
    {
        // Sends the recipe key and quantity, then clears the selection so the pane shows the empty
        // state until a new pick.
        fcNetManager.Instance.m_packetHandler_Item.Packet_CombinationConsumableReq(_selest_combine_group._key, _make_count);
        _selest_combine_group = null;
        UpdateInfo();
    }

    void OnChangeCountValue()
    {
        // An empty field is ignored, so the user can clear it while typing without resetting the
        // quantity.
        if(_input.value.Length == 0)
        {
            return;
        }

        UpdateCount(int.Parse(_input.value));
    }

    void UpdateCount( int count)
    {
        // Clamps the request into 1 to the craftable maximum and falls back to 1 when the count is
        // not positive, nothing is craftable or nothing is selected. Example with maximum 8: 12
        // becomes 8 and 0 becomes 1. The result is written back so the field shows it.
        var max_count = GetMaxCount(_selest_combine_group);

        if (count <= 0 || max_count <= 0 || _selest_combine_group == null)
        {
            _make_count = 1;
        }
        else
        {
            _make_count = Mathf.Clamp(count, 1, max_count);
        }


        _input.value = _make_count.ToString();
        UpdateInfo();
    }

    // 조합 가능한 갯수 반환
    public static int GetMaxCount(fcDataInfoCombineGroup group)
    {
        // Returns the fewest whole batches any one material allows, dividing each stack count by
        // the per-batch count; a missing material, a zero per-batch count or any result of 0 gives
        // 0. Gold is not considered, and an empty material list returns int.MaxValue.
        if (group == null)
            return 0;

        int min = int.MaxValue;
        foreach (var item in group.p_material_list)
        {
            var info = fcPlayerInfo.Instance.p_warehouse_item_manamger.FindItem(item._value_key);

            if (info == null)
            {
                info = fcPlayerInfo.Instance.m_PlayerHero.p_inven_item_manamger.FindItem(item._value_key);
            }

            if (info == null || item._count == 0)
            {
                return 0;
            }

            // Example: material A holds 10 and needs 3, giving 3; material B holds 5 and needs 2,
            // giving 2; the result is 2.
            min = Mathf.Min(min, (int)info._stack_count / item._count);
            if (min <= 0)
            {
                return 0;
            }
        }

        return min;
    }

    void Event_Click(string event_name)
    {
        // All clicks arrive here keyed by child name.
        if(event_name == _btn_process)
        {
            // Timed recipes first ask for confirmation showing the limit time, and OnBtnProcess
            // receives the answer; other recipes proceed as if OK was pressed.
            if(_selest_combine_group.p_is_limit_time)
            {
                fcGameText.SetText("GT_Alchemy_Alert");
                fcGameText.Replace("{Time}", _limit_time);
                fcUIManager.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK_CANCEL, OnBtnProcess);
            }
            else
            {
                OnBtnProcess(fcE_MESSAGE_BOX_CONFIRM_TYPE.OK);
            }
            
        }
        else if(event_name == _btn_max)
        {
            UpdateCount(GetMaxCount(_selest_combine_group));
        }
        else if(event_name == _btn_tip)
        {
            fcUIManager.Instance.p_tooltip.ShowToolTip(fcSingleton<fcGameText>.Instance.GetText("GT_Help_Tip_Contents_ALCHEMY"), string.Empty);
        }
        else if (event_name == _taget_name && _taget_data != null)
        {
            fcItemInfo item = new fcItemInfo(_taget_data._key);
            fcUIManager.Instance.p_smithing_ui._popup_result.ShowSyncPopup(item);
        }
        else if (event_name.Contains("Item_"))
        {
            for (int i = 0; i < 5; ++i)
            {
                if (event_name == _meterial_names[i] && _meterial_data[i] != null)
                {
                    fcItemInfo item = new fcItemInfo(_meterial_data[i]._key);
                    fcUIManager.Instance.p_smithing_ui._popup_result.ShowSyncPopup(item);
                    break;
                }
            }
        }
        else
        {
            // Remaining names are compared with enum member names; a match sets the filter and
            // rebuilds the list scrolled to the top.
            var array = System.Enum.GetValues(typeof(fcE_ALCHEMY_TYPE));
            foreach (fcE_ALCHEMY_TYPE t in array)
            {
                if (event_name == t.ToString())
                {
                    _select_type = t;
                    UpdateItemSlots(true);
                    break;
                }
            }
        }
        // Every click closes and rewinds the filter dropdown.
        ResetTween();
    }

    void Event_Press(string event_name)
    {
        if (event_name == _btn_up)
        {
            _press_up = true;
            // Any running repeat coroutine is stopped so only one steps the quantity at a time.
            if (_coroutine_press != null)
                StopCoroutine(_coroutine_press);

            _coroutine_press = _PressUpdate();
            StartCoroutine(_coroutine_press);
        }
        else if (event_name == _btn_down)
        {
            _press_down = true;
            if (_coroutine_press != null)
                StopCoroutine(_coroutine_press);
            _coroutine_press = _PressUpdate();
            StartCoroutine(_coroutine_press);
        }
    }

    void Event_Up(string event_name)
    {
        if (event_name == _btn_up)
        {
            // Clearing the flag ends the coroutine's loop after its current wait; the reference is
            // dropped without StopCoroutine.
            _press_up = false;
            _coroutine_press = null;
        }
        else if (event_name == _btn_down)
        {
            _press_down = false;
            _coroutine_press = null;
        }
    }

    IEnumerator _coroutine_press = null;
    bool _press_up = false;
    bool _press_down = false;

    IEnumerator _PressUpdate()
    {
        // Steps the quantity by one every 0.1 seconds while held, up to the craftable maximum or
        // down to 1; holding Up for half a second gives about five steps.
        while (_press_up)
        {
            if (_make_count < GetMaxCount(_selest_combine_group))
            {
                UpdateCount(_make_count + 1);
            }

            yield return new WaitForSeconds(0.1f);
        }
        while(_press_down)
        {
            if(_make_count > 1)
            {
                UpdateCount(_make_count -1);
            }

            yield return new WaitForSeconds(0.1f);
        }
    }

    void OnBtnProcess(fcE_MESSAGE_BOX_CONFIRM_TYPE eType)
    {
        // Any answer other than OK cancels.
        if(eType != fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
        {
            return;
        }

        // Shows the result view, then sets the flag that starts the animator sequence handled in
        // Update.
        fcUIManager.Instance.p_smithing_ui.p_smithing_result.Show_Dismantle();
        _ani_item_material.SetBool(_id_do_process, true);
    }

}
