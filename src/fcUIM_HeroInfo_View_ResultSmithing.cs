/*
 * Runs one result window for item smithing: reinforce, dismantle, option reroll, combination,
 * artifact reinforce, combination and transform, and title reinforce and option transfer. All
 * modes share one set of child widgets. Each mode follows the same order. A Show... method calls
 * ClaerUI, turns on that mode's background and item slot, and activates the object. A
 * Callback_..._A or ..._Start method then stores the result and puts the next step in
 * _update_next. Update runs that step only once _active_tween is zero. Later steps chain through
 * fcTimer_Callback delays and mostly end in Callback_Quit, which reverses the panel tweens and
 * then hides the window through Quit_Result.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class fcUIM_HeroInfo_View_ResultSmithing : MonoBehaviour
{
    const int   _max_message_item   = 6;

    /// <summary>
    /// Reads the object's own active flag, so it is true from a Show... call until Quit_Result
    /// deactivates the object.
    /// </summary>
    public  bool p_show     { get { return gameObject.activeSelf; } }

    // 아이템 제련 결과창
    GameObject  _go_center_result;
    // 아이템 분해 결과창
    GameObject  _go_dismantle_result;

    // 제련 모드 이미지
    GameObject  _go_bg_reinforce;
    // 분해 모드 이미지
    GameObject  _go_bg_dismantle;
    // 교체 모드 이미지
    GameObject  _go_bg_reioption;
    // 합성 모드 이미지
    GameObject  _go_bg_combination;

    // 분해시 아이템 슬롯 이미지
    GameObject  _go_dismantle_slot;
    // 제련시 아티팩트 경험치 슬라이더 표시
    bool        _play_slider;
    /// <summary>
    /// Reused beyond the artifact bar: the reoption flow sets and clears _play_slider as a click
    /// lock. The slider branch in Update also requires this slider to be active, and ClaerUI hides
    /// it, so the lock never moves the bar.
    /// </summary>
    UISlider       _slider_artifact_exp;
    /// <summary>
    /// Target fill of the experience bar, from 0 to 1 and truncated to three decimals. Update
    /// animates the bar toward it, and Event_Click can jump straight to it.
    /// </summary>
    float       _taget_slider_exp;

    // 분해시 표시될 타겟 아이템 객체
    fcItemInfo  _item_taget;

    // 아이템 슬롯
    fcUIM_ItemSlot  _item_slot;
    // 제련 또는 합성시 연출될 이펙트
    fcEffectObject  _smithing_effect;
    // 이펙트가 연출될 위치
    GameObject      _go_effect_position;

    // 실행에 필요한 아이템 번호
    ulong       _item_uid;
    // 합성 결과로 표시될 아이템 키
    int         _item_key;

    // 제련 관련 변수들
    ushort      _reinforce_value;
    /// <summary>
    /// Chooses the closing talk-box text. The item flow receives it as an argument; the artifact
    /// flow sets it when the new level is above the level shown at open.
    /// </summary>
    bool        _reinforce_change;

    // 실행시 표시될 UI 이미지들
    UITexture[]     _lst_item_texture       = new UITexture[10];
    // 분해시 아이템을 하나씩 날린다.
    GameObject[]    _lst_item_background    = new GameObject[10];
    // OK버튼 이름
    string      _btn_name   = "Btn_OK";

    // 분해시 팝업UI가 출력되면 정보를 출력할 부분
    GameObject[]    _go_message_item        = new GameObject[6];
    /// <summary>
    /// _go_message_item, these labels and these textures share one index from 0 to 5. Awake fills
    /// them only for Item_n children that exist, and SetMessageItem ignores any index whose object
    /// was not found.
    /// </summary>
    UILabel[]       _label_message_item     = new UILabel[6];
    UITexture[]     _texture_message_item   = new UITexture[6];
    // 분해시 팝업UI가 출력되면 정보를 표시한다.
    UILabel         _label_smithing_info;
    /// <summary>
    /// Each _effect label copies the text of its plain label and is the one PlayTweener animates,
    /// giving a pop over the steady text.
    /// </summary>
    UILabel         _label_smithing_info_effect;
    /// <summary>
    /// Used only by the artifact reinforce flow, where Update rewrites it at each level step.
    /// </summary>
    UILabel         _label_smithing_info_newline;
    UILabel         _label_smithing_info_newline_effect;


    // 분해시 팝업 UI
    GameObject  _go_message_box;
    /// <summary>
    /// Cleared in Awake and ClaerUI; set only by Result_Dismantle and Result_Alchemy.
    /// </summary>
    UILabel     _label_message_box_title;

    // 교체시 버튼 이름
    string          _btn_old_name       = "Btn_Old_Option";
    string          _btn_new_name       = "Btn_New_Option";
    /// <summary>
    /// Callback_Reoption_A reuses the names of these objects to find the buttons whose labels it
    /// sets.
    /// </summary>
    GameObject      _btn_old_option;
    GameObject      _btn_new_option;
    // 교체시 아무 버튼이나 누르면 callback를 실행해서 실제 데이터를 변경시킨다.
    Callback_1      _reoption_callback;

    // 지정된 애니메이션이 모두 닫혔는지 확인할때 사용
    int             _active_tween;
    // 특정 함수를 다음에 실행하도록 약속하는 용도로 만듬.
    Action          _update_next;

    // 버튼 누르기시 이벤트이름도 사용되는 string
    string          _str_btn_result = "Center_Result";

    // 재련 수치 연출시 활용되는 변수들
    int             _start_level;
    /// <summary>
    /// _start_level is the level currently shown during the artifact animation and counts up toward
    /// _taget_level. At _max_level the bar is pinned full.
    /// </summary>
    int             _taget_level;
    int             _max_level;
    /// <summary>
    /// Artifact experience, divided by the data's _artifact_max_exp to get the bar fraction.
    /// </summary>
    System.UInt32   _exp;
    /// <summary>
    /// Reinforce value at the level the artifact window opened with. GetReinforceArtifact_String
    /// subtracts it to get the green gain.
    /// </summary>
    float           _value;
    /// <summary>
    /// Option texts kept so Callback_Reoption_B can show the one that was chosen. The reset-count
    /// and title option flows also reuse _new_option_name.
    /// </summary>
    string          _old_option_name;
    string          _new_option_name;

    #region 초기화 함수
    /// <summary>
    /// Finds and caches child widgets by name once. Later methods use these fields without null
    /// checks; only the message rows are checked.
    /// </summary>
    void Awake()
    {
        // Returns the main result panel. Its click name _str_btn_result is handled in Event_Click,
        // where it ends the artifact bar animation early.
        _go_center_result       = fcUIEventButton.EventClick(gameObject, _str_btn_result, fcE_SOUND_TYPE.Button);
        _go_dismantle_result    = fcGameObject.FindChild(gameObject, "Dismantle_Result");

        _go_bg_reinforce        = fcGameObject.FindChild(gameObject, "ItemBG_Reinforce");
        _go_bg_dismantle        = fcGameObject.FindChild(gameObject, "ItemBG_Dismantle");
        _go_bg_reioption        = fcGameObject.FindChild(gameObject, "ItemBG_Reoption");
        _go_bg_combination      = fcGameObject.FindChild(gameObject, "ItemBG_Combination");

        _go_dismantle_slot      = fcGameObject.FindChild(gameObject, "Dismantle_Slot");

        // The one item slot shared by every mode. SetItem replaces what it shows, and both text
        // helpers read p_item_info from it.
        _item_slot = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_ItemSlot>(
            fcGameObject.FindChild(gameObject, "Item_Pos").transform, "UIM_ItemSlot", true);


        // 분해할때 이미지 없애기
        for (int i = 0; i < _lst_item_background.Length; i++ )
        {
            // Backgrounds are looked up as Item_Background_0 to Item_Background_9, one for each of
            // the ten array entries.
            _lst_item_background[i] = fcGameObject.FindChild(gameObject, "Item_Background_" + i.ToString());
            fcGameObject.FindComponent(_lst_item_background[i], "Texture", ref _lst_item_texture[i]);
            TweenPosition tp = _lst_item_background[i].GetComponent<TweenPosition>();
            // The laid-out position becomes the tween origin, so ResetToBeginning puts each icon
            // back in place. The 0.3-second slide is what the 1.5-second wait in
            // Callback_Dismantle_B is measured against.
            tp.from = _lst_item_background[i].transform.localPosition;
            tp.duration = 0.3f;
        }

        _go_effect_position = fcGameObject.FindChild(gameObject, "Effect_Position");
        fcGameObject.FindComponent(gameObject, "Label_SmithingInfo", ref _label_smithing_info);
        fcGameObject.FindComponent(gameObject, "Label_SmithingInfo_ScaleEffect", ref _label_smithing_info_effect);
        
        fcGameObject.FindComponent(gameObject, "Label_SmithingInfo_NewLine", ref _label_smithing_info_newline);
        fcGameObject.FindComponent(gameObject, "Label_SmithingInfo_NewLine_ScaleEffect", ref _label_smithing_info_newline_effect);


        _go_message_box = fcGameObject.FindChild(gameObject, "MessageUI");
        fcGameObject.FindComponent(_go_message_box, "Label_Title", ref _label_message_box_title);
        _label_message_box_title.text   = string.Empty;
        // Only the click is wired here; Event_Click recognises the OK button by _btn_name, so the
        // returned object is not kept.
        fcUIEventButton.EventClick(gameObject, _btn_name, fcE_SOUND_TYPE.Button);
        for (int i = 0; i < _go_message_item.Length; i++)
        {
            _go_message_item[i] = fcGameObject.FindChild(_go_message_box, "Item_" + i.ToString());
            // Missing Item_n children stay null and are skipped, here and in SetMessageItem.
            if (_go_message_item[i] != null)
            {
                fcGameObject.FindComponent(_go_message_item[i], "Label", ref _label_message_item[i]);
                fcGameObject.FindComponent(_go_message_item[i], "Texture", ref _texture_message_item[i]);
                _go_message_item[i].SetActive(false);
            }
        }

        _btn_old_option = fcUIEventButton.EventClick(gameObject, _btn_old_name, fcE_SOUND_TYPE.Button);
        _btn_new_option = fcUIEventButton.EventClick(gameObject, _btn_new_name, fcE_SOUND_TYPE.Button);

        fcGameObject.FindComponent(gameObject, "ProgressBar_Exp", ref _slider_artifact_exp);
        _slider_artifact_exp._use_label_f1 = true;

        ResetUILabel();
    }

    /// <summary>
    /// Sets the OK button text, then sets both the Title and SelectLabel children of each option
    /// button. Each option button gets the same key on both children.
    /// </summary>
    public void ResetUILabel()
    {
        // 알림창 정보 설정
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(_go_message_box, _btn_name, "GT_OK");

        // 옵션 변경 창에 정보 설정해주기
        fcSingleton<fcUIManager>.Instance.SetUILabel(_btn_old_option, "Title", "GT_ResultSmithing_Reoption_Old");
        fcSingleton<fcUIManager>.Instance.SetUILabel(_btn_new_option, "Title", "GT_ResultSmithing_Reoption_New");
        fcSingleton<fcUIManager>.Instance.SetUILabel(_btn_old_option, "SelectLabel", "GT_ResultSmithing_Reoption_Old");
        fcSingleton<fcUIManager>.Instance.SetUILabel(_btn_new_option, "SelectLabel", "GT_ResultSmithing_Reoption_New");
    }
    #endregion

    #region 이벤트 처리

    #region 실행시 전체 UI를 끈다.
    /// <summary>
    /// Returns the window to the blank state every Show... method builds on. It closes the item
    /// info popups and hides both panels, all labels, the slot, the message box, the icons, the
    /// option buttons and all mode backgrounds. It also stops the slider and removes the current
    /// effect. Zeroing _active_tween and clearing _update_next keeps a step queued by an earlier
    /// flow out of the new one.
    /// </summary>
    void ClaerUI()
    {
        if (fcSingleton<fcUIManager>.Instance.p_popup_iteminfo_view)
        {
            fcSingleton<fcUIManager>.Instance.p_popup_iteminfo_view.ClosePopup();
        }
        if (fcSingleton<fcUIManager>.Instance.p_sync_popup_iteminfo_view)
        {
            fcSingleton<fcUIManager>.Instance.p_sync_popup_iteminfo_view.ClosePopup();
        }

        _go_center_result.SetActive(false);
        _go_dismantle_result.SetActive(false);

        _active_tween = 0;

        _update_next = null;
        _label_smithing_info.gameObject.SetActive(false);
        _label_smithing_info_effect.gameObject.SetActive(false);
        _label_smithing_info_newline.gameObject.SetActive(false);
        _label_smithing_info_newline_effect.gameObject.SetActive(false);
        _item_slot.gameObject.SetActive(false);

        _go_message_box.SetActive(false);
        _label_message_box_title.text = string.Empty;

        foreach (UITexture item in _lst_item_texture)
        {
            item.gameObject.SetActive(false);
        }
        foreach (GameObject item in _lst_item_background)
        {
            item.SetActive(false);
        }
        _btn_old_option.SetActive(false);
        _btn_new_option.SetActive(false);

        _go_bg_reinforce.SetActive(false);
        _go_bg_dismantle.SetActive(false);
        _go_bg_reioption.SetActive(false);
        _go_bg_combination.SetActive(false);

        _play_slider = false;
        _slider_artifact_exp.gameObject.SetActive(false);

        if (_smithing_effect)
        {
            fcSingleton<fcEffectManager>.Instance.DestroyEffect(_smithing_effect);
        }
    }
    #endregion

    #region 버튼 클릭시 이벤트 처리 함수
    /// <summary>
    /// Routes clicks by the name registered with fcUIEventButton. OK closes through Callback_Quit,
    /// and the two option buttons choose old or new. A click on the result panel finishes the
    /// artifact bar at once.
    /// </summary>
    private void Event_Click(string event_name)
    {
        if (event_name == _btn_name)
        {
            _go_message_box.SetActive(false);
            Callback_Quit();
        }
        else if (event_name == _btn_old_name)
        {
            Callback_Reoption_B(true);
        }
        else if (event_name == _btn_new_name)
        {
            Callback_Reoption_B(false);
        }
        else if (event_name == _str_btn_result)
        {
            // 슬라이더 진행중이면 바로 최신 정보를 출력해준다.
            if (_play_slider && _slider_artifact_exp.gameObject.activeSelf)
            {
                // With the shown level and the bar at their targets, the next Update finds both
                // end conditions met and runs the finishing branch. For example, start 3 and
                // target 5, with the bar at 0.2 of 0.4, finishes next frame at level 5 and 0.4.
                _start_level            = _taget_level;
                _slider_artifact_exp.value  = _taget_slider_exp;
            }
        }
    }
    #endregion

    #region 외부에서 창을 닫아야할때 연결되는 함수
    public void Close()
    {
        // External closing takes the same path as OK, so the reverse tweens still play before the
        // window hides.
        Event_Click(_btn_name);
    }
    #endregion
    #endregion


    #region 이펙트 처리
    // 제련, 합성, 분해 처리 타입의 이펙트 출력

    void SmithingEffect(fcE_EFFECT_TYPE type)
    {
        // Only one effect exists at a time: the old one is removed before a new one is made at
        // Effect_Position.
        fcSingleton<fcEffectManager>.Instance.DestroyEffect(_smithing_effect);
        _smithing_effect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(
            type, _go_effect_position, 70);

        // The sound follows the effect type. The dismantle effect is not in this chain, so it
        // plays no sound here.
        if (type == fcE_EFFECT_TYPE.Smithing_Reoption_A)
        {
            fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.ResultSmithing_ReOption, true);
        }
        else if (type == fcE_EFFECT_TYPE.Smithing_Reinforce_A)
        {
            fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.ResultSmithing_Reinforce, true);
        }
        else if (type == fcE_EFFECT_TYPE.Smithing_Combination_A)
        {
            fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.ResultSmithing_Combination, true);
        }
    }
    #endregion

    #region 특정 UI가 열리거나 닫히는 애니메이션 처리
    /// <summary>
    /// Plays every UITweener on go either from its start (factor 0, forward) or from its end
    /// (factor 1, reverse), and counts them in _active_tween. Each finish delegate lowers the
    /// count. Update holds back _update_next and the slider until the count is zero. The count
    /// restarts at each call; an object without tweeners leaves it at zero.
    /// </summary>
    void PlayTweener(GameObject go, bool play_forward = true)
    {
        _active_tween = 0;
        UITweener[] uis = go.GetComponents<UITweener>();

        foreach (UITweener ui in uis)
        {
            if (play_forward)
            {
                ui.ResetToBeginning();
                ui.tweenFactor = 0;
                ui.PlayForward();
            }
            else
            {
                ui.ResetToBeginning();
                ui.tweenFactor = 1;
                ui.PlayReverse();
            }

            _active_tween++;
            ui.SetOnFinished(delegate () { _active_tween--; });
        }
    }
    #endregion

    #region 재생중인 애니메이션이 모두 끝나면
    /// <summary>
    /// Starts closing. Both panels tween in reverse, and Quit_Result is queued, so the window
    /// deactivates only after Update sees those tweens finish. Most flows end here, either directly
    /// or as the talk-box callback.
    /// </summary>
    void Callback_Quit()
    {
        // 이 부분에서 강제로 만들어 놓은 아이템 슬롯 핸들러를 초기화
        fcSingleton<fcUIManager>.Instance.UpdateItemSlot(false);

        _active_tween = 0;
        PlayTweener(_go_center_result, false);
        PlayTweener(_go_dismantle_result, false);

        _update_next = Quit_Result;

        // 튜토리얼 업데이트 체크
        fcSingleton<fcTutorialManager>.Instance.UpdateTutorial();
    }

    /// <summary>
    /// Closes the auto-equip dismantle panel if it is open, deactivates the window and shows the
    /// title bar again.
    /// </summary>
    void Quit_Result()
    {
        if (fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_auto_equip_dismantle.gameObject.activeSelf)
        {
            fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_auto_equip_dismantle.Show(false);
        }

        gameObject.SetActive(false);
        fcSingleton<fcUIManager>.Instance.p_titlebar.Show(true);
    }

    private void Callback_CloseTalkBox()
    {
        fcSingleton<fcUIManager>.Instance.p_talk_box.gameObject.SetActive(false);
    }

    /// <summary>
    /// Unity calls Update only while the object is active. A step queued by a Callback_..._A method
    /// therefore needs its Show... call first, which activates the object. Nothing here advances
    /// while a counted tween is running.
    /// </summary>
    void Update()
    {
        if (_active_tween > 0)
        {
            return;
        }

        if (_play_slider && _slider_artifact_exp.gameObject.activeSelf)
        {
            // The bar fills at 1.5 per second, about 0.67 seconds for a full bar. Each time it
            // reaches 1.0 below the target level, the level rises by one, the slot and label
            // update, and the bar restarts at 0, or stays full at the max level. For example,
            // level 3 to 5 with target 0.4 fills the bar twice, then fills to 0.4.
            if (_slider_artifact_exp.value <= _taget_slider_exp || _start_level <= _taget_level)
            {
                _slider_artifact_exp.value += Time.deltaTime * 1.5f;
                if (_start_level < _taget_level && _slider_artifact_exp.value >= 1.0f)
                {
                    _start_level++;
                    _item_slot.SetReinforce(_start_level);
                    _label_smithing_info_newline.text   = GetReinforceArtifact_String(_start_level);

                    if (_start_level >= _max_level)
                    {
                        _slider_artifact_exp.value  = 1.0f;
                    }
                    else
                    {
                        _slider_artifact_exp.value  = 0.0f;
                    }
                }

                // When both targets are met, the bar snaps to its exact target, or full at the max
                // level. The slot and label show the target level and the effect label pops.
                // Clearing _play_slider makes this branch run once, and the talk box follows 1
                // second later.
                if (_start_level >= _taget_level && _slider_artifact_exp.value >= _taget_slider_exp)
                {
                    if (_start_level >= _max_level)
                    {
                        _slider_artifact_exp.value  = 1.0f;
                    }
                    else
                    {
                        _slider_artifact_exp.value  = _taget_slider_exp;
                    }

                    _item_slot.SetReinforce(_taget_level);
                    _label_smithing_info_newline.text   = GetReinforceArtifact_String(_taget_level);
                    _label_smithing_info_newline_effect.gameObject.SetActive(true);
                    _label_smithing_info_newline_effect.text    = _label_smithing_info_newline.text;

                    _play_slider = false;
                    PlayTweener(_label_smithing_info_newline_effect.gameObject);
                    fcTimer_Callback.Begin(gameObject, 1.0f, Callback_Reinforce_Artifact_E);
                }
            }
        }
    

        // The step runs once and is cleared after the call, so anything it assigns to _update_next
        // is cleared as well.
        if (_update_next != null)
        {
            _update_next();
            _update_next = null;
        }
    }
    #endregion

    #region 아이템 제련 관련

    /// <summary>
    /// Opens item reinforce mode showing the current stat; GetReinforce_String(0) adds no green
    /// suffix. A null item leaves the window untouched.
    /// </summary>
    public void ShowResultSmithing_Reinforce(fcItemInfo item)
    {
        if (item == null)
        {
            return;
        }
        ClaerUI();

        _go_center_result.SetActive(true);
        PlayTweener(_go_center_result);

        _go_bg_reinforce.SetActive(true);
        _item_slot.gameObject.SetActive(true);
        _item_slot.SetItem(item);

        _label_smithing_info.gameObject.SetActive(true);
        _label_smithing_info.text   = GetReinforce_String(0);

        gameObject.SetActive(true);
    }

    /// <summary>
    /// Stores the uid, the gain and the change flag, hides the title bar and queues the effect
    /// step. If the item is no longer in the player's inventory, it closes instead.
    /// </summary>
    public void Callback_Reinforce_A(System.UInt64 uid, int value, bool change)
    {
        fcSingleton<fcUIManager>.Instance.p_titlebar.Show(false);

        _item_uid       = uid;
        fcItemInfo item = fcSingleton<fcPlayerInfo>.Instance.FindItem(_item_uid);
        if (item == null)
        {
            Callback_Quit();
			return;
        }

        // The cast keeps the low 16 bits, so a value outside 0 to 65535 wraps.
        _reinforce_value    = (ushort)value;
        _reinforce_change   = change;

        _update_next    = Callback_Reinforce_B;
    }

    /// <summary>
    /// Plays the reinforce effect, then runs the C step after a 2-second delay.
    /// </summary>
    void Callback_Reinforce_B()
    {
        SmithingEffect(fcE_EFFECT_TYPE.Smithing_Reinforce_A);
        fcTimer_Callback.Begin(gameObject, 2.0f, Callback_Reinforce_C);
    }

    /// <summary>
    /// Looks the item up again after the effect, so the slot and label show the reinforced values.
    /// The label gains a green suffix, pops through the effect label, and the D step follows after
    /// 1 second.
    /// </summary>
    void Callback_Reinforce_C()
    {
        fcItemInfo item = fcSingleton<fcPlayerInfo>.Instance.FindItem(_item_uid);
        if (item == null)
        {
            Callback_Quit();
			return;
        }

        _item_slot.SetItem(item);

        _label_smithing_info.text   = GetReinforce_String(_reinforce_value);
        _label_smithing_info_effect.gameObject.SetActive(true);
        _label_smithing_info_effect.text    = _label_smithing_info.text;
        PlayTweener(_label_smithing_info_effect.gameObject);
        fcTimer_Callback.Begin(gameObject, 1.0f, Callback_Reinforce_D);
    }

    void Callback_Reinforce_D()
    {
        fcSingleton<fcUIManager>.Instance.p_titlebar.Show(true);

        // 강화값을 얻어오기
        ushort   reinforce   = 0;
        // A base value of 0 or less leaves reinforce at 0, so any change then falls in the top
        // band.
        if (_item_slot.p_item_info.p_data._ability_value > 0)
        {
            reinforce   = (ushort)Mathf.CeilToInt(_item_slot.p_item_info.p_data._ability_value * 0.01f);
        }

        // Chooses the line by comparing the gain with one percent of the base ability value,
        // rounded up. Unity's int Random.Range excludes its upper bound, so the keys end in 1–3,
        // 4–8 or 9–13. For example, base 250 gives 3: a gain of 3 or more uses 1–3, a gain of 2
        // (above 1.5) uses 4–8, and a gain of 1 uses 9–13.
        if (!_reinforce_change)
        {
            fcSingleton<fcUIManager>.Instance.p_talk_box.SetData("GT_ResultSmithing_Reinforce_NotThingChange_" + UnityEngine.Random.Range(1,4), Callback_Quit);
        }
        else if (_reinforce_value >= reinforce)
        {
            fcSingleton<fcUIManager>.Instance.p_talk_box.SetData("GT_ResultSmithing_Reinforce_" + UnityEngine.Random.Range(1, 4), Callback_Quit);
        }
        else if (_reinforce_value > reinforce * 0.5f)
        {
            fcSingleton<fcUIManager>.Instance.p_talk_box.SetData("GT_ResultSmithing_Reinforce_" + UnityEngine.Random.Range(4, 9), Callback_Quit);
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.p_talk_box.SetData("GT_ResultSmithing_Reinforce_" + UnityEngine.Random.Range(9, 14), Callback_Quit);
        }
    }


    /// <summary>
    /// Builds "stat: current value" for the slot's item, adding the gain in green when
    /// reinforce_value is positive. It returns empty when the slot has no item or the base ability
    /// value is 0 or less. For example, Attack at 120 with a gain of 5 gives "Attack:
    /// 120[00ff00](+5)".
    /// </summary>
    string GetReinforce_String(int reinforce_value)
    {
        if (_item_slot.p_item_info != null)
        {
            if (reinforce_value > 0)
            {
                if (_item_slot.p_item_info.p_data._ability_value > 0)
                {
                    return string.Format("{0}: {1}[00ff00](+{2})",
                        fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_HERO_STATUS_" + _item_slot.p_item_info.p_data._ability_type.ToString()),
                        _item_slot.p_item_info.p_ability_reinforce, reinforce_value);
                }
            }
            else if (_item_slot.p_item_info.p_data._ability_value > 0)
            {
                return string.Format("{0}: {1}[00ff00]",
                    fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_HERO_STATUS_" + _item_slot.p_item_info.p_data._ability_type.ToString()),
                    _item_slot.p_item_info.p_ability_reinforce);
            }
        }

        return string.Empty;
    }
    #endregion


    #region 아이템 분해 관련

    /// <summary>
    /// Loads one icon per entry of lst_item. It then shows all ten backgrounds and parks their
    /// tweens at the start, disabled, so nothing moves until Callback_Dismantle_B.
    /// </summary>
    public void ShowResultSmithing_Dismantle(fcItemInfo[] lst_item)
    {
        ClaerUI();

        _go_center_result.SetActive(true);
        PlayTweener(_go_center_result);

        _go_bg_dismantle.SetActive(true);
        for (int i = 0; i < lst_item.Length; i++)
        {
            fcSingleton<fcUIManager>.Instance.CreateTexture(
                _lst_item_texture[i], lst_item[i].p_data._resouce_icon, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
            _lst_item_texture[i].gameObject.SetActive(true);
        }
        foreach (GameObject item in _lst_item_background)
        {
            item.SetActive(true);
            TweenPosition tp = item.GetComponent<TweenPosition>();
            tp.ResetToBeginning();
            tp.enabled = false;
        }
        _go_dismantle_slot.SetActive(true);

        gameObject.SetActive(true);
    }




    /// <summary>
    /// Reads both lists in parallel by index. All six rows are hidden first, so a shorter result
    /// leaves no old rows. A key without item data is skipped and later entries move up. An entry
    /// with count 0 still uses up a row index, but that row stays hidden. The box itself is not
    /// opened here.
    /// </summary>
    public void Callback_Dismantle_A(List<int> key_list, List<int> cnt_list)
    {
        fcSingleton<fcUIManager>.Instance.p_titlebar.Show(false);

        for (int i = 0; i < 6; i++)
        {
            SetMessageItem(i);
        }

        int cnt = 0;
        for (int i = 0; i < key_list.Count; i++)
        {
            fcDataInfoItem tmp  = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(key_list[i], fcE_DATAINFO_TYPE.Item);
            if (tmp != null)
            {
                SetMessageItem(cnt, tmp, cnt_list[i]);
                cnt++;
            }
        }

        _update_next    = Callback_Dismantle_B;
    }

    /// <summary>
    /// Slides the ten backgrounds out, each starting 0.1 seconds after the one before, with delays
    /// from 0 to 0.9. After the loop delay is 1.0, so the effect step waits 1.5 seconds. The last
    /// 0.3-second slide ends at 1.2.
    /// </summary>
    void Callback_Dismantle_B()
    {
        float delay     = 0;

        // 아이템들을 하나씩 화면상에서 이동시키는 연출
        for (int i = 0; i < _lst_item_background.Length; i++)
        {
            TweenPosition tp        = _lst_item_background[i].GetComponent<TweenPosition>();
            tp.ResetToBeginning();
            tp.delay                = delay;
            delay                   += 0.1f;
            tp.PlayForward();
            tp.enabled              = true;
        }
        fcTimer_Callback.Begin(gameObject, 0.5f + delay, Callback_Dismantle_C);
    }

    /// <summary>
    /// Plays the dismantle effect, then hides the slot after 1 second and removes the effect after
    /// another second. The window stays open until OK or Close.
    /// </summary>
    void Callback_Dismantle_C()
    {
        // 분해 이펙트 출력
        SmithingEffect(fcE_EFFECT_TYPE.Smithing_Dismantle_A);
        fcTimer_Callback.Begin(gameObject, 1.0f, Callback_Dismantle_D);
    }

    void Callback_Dismantle_D()
    {
        _go_dismantle_slot.SetActive(false);
        fcTimer_Callback.Begin(gameObject, 1.0f, Callback_Dismantle_E);
    }

    void Callback_Dismantle_E()
    {
        if (_smithing_effect)
        {
            fcSingleton<fcEffectManager>.Instance.DestroyEffect(_smithing_effect);
        }
    }

    /// <summary>
    /// With only an index, hides that row. With item data and a positive count, shows "name xcount"
    /// and the item's icon.
    /// </summary>
    void SetMessageItem(int index, fcDataInfoItem item = null, int count = 0)
    {
        GameObject go_obj   = _go_message_item[index];
        if (go_obj != null)
        {
            if (item != null && count > 0)
            {
                go_obj.SetActive(true);
                _label_message_item[index].text = string.Format("{0} x{1}", item.p_name, count);
                fcSingleton<fcUIManager>.Instance.CreateTexture(_texture_message_item[index], 
                    item._resouce_icon, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
            }
            else
            {
                go_obj.SetActive(false);
            }
        }
    }
    #endregion

    #region 아이템 분해 정보창
    /// <summary>
    /// Fills the rows the same way as Callback_Dismantle_A and sets the title, but queues nothing.
    /// Show_Dismantle_MessageBox opens the result.
    /// </summary>
    public void Result_Dismantle(List<int> key_list, List<int> cnt_list)
    {
        _label_message_box_title.text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_DISMANTLE_RESULT");
        for (int i = 0; i < 6; i++)
        {
            SetMessageItem(i);
        }

        int cnt     = 0;
        for (int i = 0; i < key_list.Count; i++)
        {
            fcDataInfoItem tmp  = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(key_list[i], fcE_DATAINFO_TYPE.Item);
            if (tmp != null)
            {
                SetMessageItem(cnt, tmp, cnt_list[i]);
                cnt++;
            }
        }
    }
    #endregion

    #region 연금 결과 정보창
    /// <summary>
    /// Clears all rows and puts the single result in the last row, index 5. Missing item data or a
    /// count of 0 leaves every row hidden.
    /// </summary>
    public void Result_Alchemy(int key, int count)
    {
        _label_message_box_title.text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_ALCHEMY_RESULT");
        for (int i = 0; i < 6; i++)
        {
            SetMessageItem(i);
        }

        SetMessageItem(5, fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(key, fcE_DATAINFO_TYPE.Item), count);
    }
    #endregion

    #region 분해 보여주기
    /// <summary>
    /// Opens only the Dismantle_Result panel over a cleared window. Callback_Quit reverses it
    /// together with the center panel.
    /// </summary>
    public void Show_Dismantle()
    {
        ClaerUI();

        _go_dismantle_result.SetActive(true);
        gameObject.SetActive(true);
        PlayTweener(_go_dismantle_result);
    }

    /// <summary>
    /// Does not clear, so the rows already filled stay. Its OK button closes the whole window.
    /// </summary>
    public void Show_Dismantle_MessageBox()
    {
        _go_message_box.SetActive(true);
        PlayTweener(_go_message_box);
    }
    #endregion

    #region 아이템 교체 관련

    /// <summary>
    /// Both option buttons stay hidden until Callback_Reoption_A_2 brings them in.
    /// </summary>
    public void ShowResultSmithing_Reoption(fcItemInfo item)
    {
        if (item == null)
        {
            return;
        }
        ClaerUI();

        _go_center_result.SetActive(true);
        PlayTweener(_go_center_result);

        _go_bg_reioption.SetActive(true);
        _item_slot.gameObject.SetActive(true);
        _item_slot.SetItem(item);
        _btn_old_option.SetActive(false);
        _btn_new_option.SetActive(false);

        gameObject.SetActive(true);
    }

    /// <summary>
    /// Puts the old and new option texts on the two buttons and in fields, keeps the callback that
    /// applies the choice, and queues the effect. A missing item just returns: the title bar stays
    /// and nothing is queued.
    /// </summary>
    public void Callback_Reoption_A(System.UInt64 uid, string old_option, string new_option, Callback_1 callback)
    {
        fcItemInfo item = fcSingleton<fcPlayerInfo>.Instance.FindItem(uid);
        if (item == null)
        {
            return;
        }

        fcSingleton<fcUIManager>.Instance.p_titlebar.Show(false);

        fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_old_option.name, old_option, false);
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_new_option.name, new_option, false);

        _old_option_name    = old_option;
        _new_option_name    = new_option;

        _reoption_callback  = callback;
        _update_next        = Callback_Reoption_A_1;
    }

    void Callback_Reoption_A_1()
    {
        SmithingEffect(fcE_EFFECT_TYPE.Smithing_Reoption_A);
        fcTimer_Callback.Begin(gameObject, 2.0f, Callback_Reoption_A_2);
    }

    /// <summary>
    /// Sets the click lock that Callback_Reoption_B checks, so the buttons ignore presses during
    /// their 1-second entrance.
    /// </summary>
    void Callback_Reoption_A_2()
    {
        _play_slider    = true;
        _btn_old_option.SetActive(true);
        _btn_new_option.SetActive(true);
        PlayTweener(_btn_old_option);
        PlayTweener(_btn_new_option);

        fcTimer_Callback.Begin(gameObject, 1.0f, Callback_Reoption_A_3);
    }

    /// <summary>
    /// Lifts the lock and shows the prompt. The talk box closes itself through
    /// Callback_CloseTalkBox.
    /// </summary>
    void Callback_Reoption_A_3()
    {
        _play_slider    = false;

        fcSingleton<fcUIManager>.Instance.p_talk_box.SetData("GT_ResultSmithing_Reoption_1", Callback_CloseTalkBox);
        fcSingleton<fcUIManager>.Instance.p_talk_box.DisableCollisionBG();
    }

    /// <summary>
    /// Acts on the first press only: it locks again and closes the prompt. It then calls the stored
    /// callback with CANCEL to keep the old option or OK to take the new one, and shows that text.
    /// Both buttons tween out, the label pops after 0.5 seconds, and the window closes 1 second
    /// after that.
    /// </summary>
    void Callback_Reoption_B(bool use_old)
    {
        if (_play_slider)
        {
            return;
        }

        _play_slider    = true;
        Callback_CloseTalkBox();

        if (use_old)
        {
            _reoption_callback(fcE_MESSAGE_BOX_CONFIRM_TYPE.CANCEL);
            _label_smithing_info.text           = _old_option_name;
            _label_smithing_info_effect.text    = _label_smithing_info.text;
        }
        else
        {
            _reoption_callback(fcE_MESSAGE_BOX_CONFIRM_TYPE.OK);
            _label_smithing_info.text           = _new_option_name;
            _label_smithing_info_effect.text    = _label_smithing_info.text;
        }

        PlayTweener(_btn_new_option, false);
        PlayTweener(_btn_old_option, false);
        fcTimer_Callback.Begin(gameObject, 0.5f, Callback_Reoption_C);
    }

    void Callback_Reoption_C()
    {
        _label_smithing_info.gameObject.SetActive(true);
        _label_smithing_info_effect.gameObject.SetActive(true);
        PlayTweener(_label_smithing_info_effect.gameObject);

        fcTimer_Callback.Begin(gameObject, 1.0f, Callback_Quit);
    }


    /// <summary>
    /// index is one-based: index 1 shows p_options[0].
    /// </summary>
    public void ShowResultSmithing_Reoption_ResetCount(fcItemInfo item, int index)
    {
        if (item == null)
        {
            return;
        }

        ClaerUI();

        _go_center_result.SetActive(true);
        PlayTweener(_go_center_result);

        _go_bg_reioption.SetActive(true);
        _item_slot.gameObject.SetActive(true);
        _item_slot.SetItem(item);

        _label_smithing_info.gameObject.SetActive(true);
        _label_smithing_info.text   = item.p_options[index - 1].ToGameText_ItemOption();

        gameObject.SetActive(true);
    }

    /// <summary>
    /// Reads the new text from the item already in the slot, with no lookup and no effect, and
    /// shows it 2 seconds later.
    /// </summary>
    public void Callback_Reoption_ResetCount(int index)
    {
        _new_option_name    = _item_slot.p_item_info.p_options[index - 1].ToGameText_ItemOption();
        fcTimer_Callback.Begin(gameObject, 2.0f, Callback_Reoption_ResetCount_End);
    }

    void Callback_Reoption_ResetCount_End()
    {
        _label_smithing_info_effect.text    = _new_option_name;
        _label_smithing_info.text           = _new_option_name;

        _label_smithing_info.gameObject.SetActive(true);
        _label_smithing_info_effect.gameObject.SetActive(true);
        PlayTweener(_label_smithing_info_effect.gameObject);

        fcTimer_Callback.Begin(gameObject, 1.0f, Callback_Quit);
    
    }
    #endregion

    #region 아이템 합성
    public void ShowResultSmithing_Combination(fcItemInfo item)
    {
        if (item == null)
        {
            return;
        }

        // Read before ClaerUI: the key of the first combine result for the player hero's character
        // type. Callback_Combination_C builds the new item from it.
        _item_key   = item.p_data._item_combine_group.GetResultList(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_data_character._character_type)[0]._value_item._key;

        ClaerUI();

        _go_center_result.SetActive(true);
        PlayTweener(_go_center_result);

        _go_bg_combination.SetActive(true);
        _item_slot.gameObject.SetActive(true);
        _item_slot.SetItem(item);

        _label_smithing_info.gameObject.SetActive(true);
        _label_smithing_info.text   = item.p_item_name;
        _label_smithing_info.text   += "\n\n[ffffff]" + GetReinforce_String(0);

        gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides the title bar and queues the effect. Step B plays it, then C runs after 2 seconds.
    /// </summary>
    public void Callback_Combination_A()
    {
        fcSingleton<fcUIManager>.Instance.p_titlebar.Show(false);

        _update_next = Callback_Combination_B;
    }

    public void Callback_Combination_B()
    {
        SmithingEffect(fcE_EFFECT_TYPE.Smithing_Combination_A);
        fcTimer_Callback.Begin(gameObject, 2.0f, Callback_Combination_C);
    }

    public void Callback_Combination_C()
    {
        // A new item is built from the stored key instead of looked up in the inventory.
        fcItemInfo item = new fcItemInfo(_item_key);
        if (item == null)
        {
            Callback_Quit();
			return;
        }
        // The gain is the new item's reinforce value minus the one still in the slot. It has to be
        // computed before the slot is replaced.
        int gain = item.p_ability_reinforce - _item_slot.p_item_info.p_ability_reinforce;
        _item_slot.SetItem(item);

        _label_smithing_info.text   = item.p_item_name;
        // For example, 40 before and 55 after gives "(+15)". A gain of 0 or less shows the value
        // without a suffix.
        _label_smithing_info.text   += "\n\n[ffffff]" + GetReinforce_String(gain);
        _label_smithing_info_effect.gameObject.SetActive(true);
        _label_smithing_info_effect.text    = _label_smithing_info.text;
        PlayTweener(_label_smithing_info_effect.gameObject);

        fcTimer_Callback.Begin(gameObject, 2.0f, Callback_Quit);
    }
    #endregion

    #region 아티팩트 제련 관련
    /// <summary>
    /// Sets the state the bar animation starts from. Both _start_level and _taget_level equal the
    /// current level, and the bar shows the current experience.
    /// </summary>
    public void ShowResultSmithing_Reinforce_Artifact(fcItemInfo item)
    {
        if (item == null)
        {
            return;
        }
        ClaerUI();

        _go_center_result.SetActive(true);
        PlayTweener(_go_center_result);

        _go_bg_reinforce.SetActive(true);
        _item_slot.gameObject.SetActive(true);
        _item_slot.SetItem(item);
        _slider_artifact_exp.gameObject.SetActive(true);

        _label_smithing_info_newline.gameObject.SetActive(true);
        // Must come before the label is built: with _value at the current level, the first label
        // shows no gain.
        _value                  = _item_slot.p_item_info.p_data.GetReinforceValue(item.p_reinforce_level);
        _label_smithing_info_newline.text   = GetReinforceArtifact_String(item.p_reinforce_level);

        _start_level            = item.p_reinforce_level;
        _taget_level            = _start_level;
        _max_level              = item.GetArtifactMaxReinforceLevel();
        _exp                    = item.p_artifact_exp;

        gameObject.SetActive(true);

        float   exp_max         = fcSingleton<fcDataManager>.Instance._other_data._artifact_max_exp;
        // For example, exp 1234 with a maximum of 5000 gives 246.8, floored to 246, so the
        // fraction is 0.246.
        _taget_slider_exp       = Mathf.Floor((float)_exp / exp_max * 1000);
        _taget_slider_exp       *= 0.001f;
        _slider_artifact_exp.value  = _taget_slider_exp;
    }

    /// <summary>
    /// Stores the new level and experience and queues the effect, or closes if the item is gone. It
    /// counts as a change only when the new level is above the level shown at open.
    /// </summary>
    public void Callback_Reinforce_Artifact_Start(System.UInt64 uid, int level, System.UInt32 exp)
    {
        fcSingleton<fcUIManager>.Instance.p_titlebar.Show(false);

        _item_uid       = uid;
        fcItemInfo item = fcSingleton<fcPlayerInfo>.Instance.FindItem(_item_uid);
        if (item == null)
        {
            Callback_Quit();
			return;
        }

        _taget_level    = level;
        _exp            = exp;

        _reinforce_change   = _taget_level > _start_level;

        _update_next    = Callback_Reinforce_Artifact_B;
    }

    void Callback_Reinforce_Artifact_B()
    {
        SmithingEffect(fcE_EFFECT_TYPE.Smithing_Reinforce_A);
        fcTimer_Callback.Begin(gameObject, 2.0f, Callback_Reinforce_Artifact_C);
    }

    /// <summary>
    /// Refreshes the slot but puts its shown reinforce back to _start_level so Update can count up.
    /// At or above the max level the target bar is full. Setting _play_slider hands control to
    /// Update.
    /// </summary>
    void Callback_Reinforce_Artifact_C()
    {
        fcItemInfo item = fcSingleton<fcPlayerInfo>.Instance.FindItem(_item_uid);
        _item_slot.SetItem(item);
        _item_slot.SetReinforce(_start_level);

        if (_taget_level >= _max_level)
        {
            _taget_slider_exp       = 1.0f;
        }
        else
        {
            float   exp_max         = fcSingleton<fcDataManager>.Instance._other_data._artifact_max_exp;
            _taget_slider_exp       = Mathf.Floor((float)_exp / exp_max * 1000);
            _taget_slider_exp       *= 0.001f;
        }

        // 슬라이더 애니메이션 실행
        _play_slider        = true;
    }

    /// <summary>
    /// Shows the level-up or experience-only text; closing the talk box closes the window.
    /// </summary>
    void Callback_Reinforce_Artifact_E()
    {
        fcSingleton<fcUIManager>.Instance.p_titlebar.Show(true);

        if (_reinforce_change)
        {
            fcSingleton<fcUIManager>.Instance.p_talk_box.SetData("GT_ResultSmithing_Reinforce_Artifact_LevelUp", Callback_Quit);
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.p_talk_box.SetData("GT_ResultSmithing_Reinforce_Artifact_Exp", Callback_Quit);
        }
    }

    /// <summary>
    /// Shows base ability plus the reinforce value at level, with the gain over _value in green and
    /// no decimals. A gain of 0.001 or less, or a level above 10, falls back to
    /// p_ability_reinforce. For example, base 100, 30 at open and 45 at level 4 gives "Stat: 145
    /// [00ff00](+15)".
    /// </summary>
    string GetReinforceArtifact_String(int level)
    {
        if (_item_slot.p_item_info != null)
        {
            float       value       = _item_slot.p_item_info.p_data.GetReinforceValue(level) - _value;
            string      text        = string.Empty;

            if (value > 0.001f && level <= 10)
            {
                text    = string.Format("{0}: {1} [00ff00](+{2})",
                    fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_HERO_STATUS_" + _item_slot.p_item_info.p_data._ability_type.ToString()),
                    (_item_slot.p_item_info.p_data._ability_value + _item_slot.p_item_info.p_data.GetReinforceValue(level)).ToString(),
                    value.ToString("F0"));
            }
            else
            {
                text    = string.Format("{0}: {1}",
                    fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_HERO_STATUS_" + _item_slot.p_item_info.p_data._ability_type.ToString()),
                    _item_slot.p_item_info.p_ability_reinforce.ToString());
            }

            return text;
        }

        return string.Empty;
    }
    #endregion

    #region 아티팩트 합성 관련
    /// <summary>
    /// Shows the current name only, with no stat line.
    /// </summary>
    public void ShowResultSmithing_Combination_Artifact(fcItemInfo item)
    {
        if (item == null)
        {
            return;
        }

        ClaerUI();

        _go_center_result.SetActive(true);
        PlayTweener(_go_center_result);

        _go_bg_combination.SetActive(true);
        _item_slot.gameObject.SetActive(true);
        _item_slot.SetItem(item);

        _label_smithing_info.gameObject.SetActive(true);
        _label_smithing_info.text   = item.p_item_name;

        gameObject.SetActive(true);
    }

    /// <summary>
    /// Stores the key of the result item; the C step builds a new item from it.
    /// </summary>
    public void Callback_Combination_Artifact_Start(int item_key)
    {
        _item_key       = item_key;

        fcSingleton<fcUIManager>.Instance.p_titlebar.Show(false);
        _update_next    = Callback_Combination_Artifact_B;
    }

    public void Callback_Combination_Artifact_B()
    {
        SmithingEffect(fcE_EFFECT_TYPE.Smithing_Combination_A);
        fcTimer_Callback.Begin(gameObject, 2.0f, Callback_Combination_Artifact_C);
    }

    /// <summary>
    /// Shows the result item's name with a pop, then closes after 2 seconds.
    /// </summary>
    public void Callback_Combination_Artifact_C()
    {
        fcItemInfo item = new fcItemInfo(_item_key);
        if (item == null)
        {
            Callback_Quit();
			return;
        }
        _item_slot.SetItem(item);

        _label_smithing_info.text   = item.p_item_name;
        _label_smithing_info_effect.gameObject.SetActive(true);
        _label_smithing_info_effect.text = _label_smithing_info.text;
        PlayTweener(_label_smithing_info_effect.gameObject);

        fcTimer_Callback.Begin(gameObject, 2.0f, Callback_Quit);
    }
    #endregion

    #region 아티팩트 변환 관련
    public void ShowResultSmithing_Trans_Artifact(fcItemInfo item)
    {
        if (item == null)
        {
            return;
        }

        ClaerUI();
        _go_center_result.SetActive(true);
        PlayTweener(_go_center_result);

        _go_bg_combination.SetActive(true);
        _item_slot.gameObject.SetActive(true);
        _item_slot.SetItem(item);

        _label_smithing_info.gameObject.SetActive(true);
        _label_smithing_info.text   = item.p_item_name;

        gameObject.SetActive(true);
    }

    /// <summary>
    /// Stores the uid without checking it; the C step looks it up after the effect and closes if it
    /// is gone.
    /// </summary>
    public void Callback_Trans_Artifact_Start(System.UInt64 uid)
    {
        fcSingleton<fcUIManager>.Instance.p_titlebar.Show(false);

        _item_uid       = uid;
        _update_next    = Callback_Trans_Artifact_B;
    }

    public void Callback_Trans_Artifact_B()
    {
        SmithingEffect(fcE_EFFECT_TYPE.Smithing_Combination_A);
        fcTimer_Callback.Begin(gameObject, 2.0f, Callback_Trans_Artifact_C);
    }

    public void Callback_Trans_Artifact_C()
    {
        fcItemInfo item = fcSingleton<fcPlayerInfo>.Instance.FindItem(_item_uid);
        if (item == null)
        {
            Callback_Quit();
			return;
        }
        _item_slot.SetItem(item);

        _label_smithing_info.text           = item.p_item_name;
        _label_smithing_info_effect.gameObject.SetActive(true);
        _label_smithing_info_effect.text    = _label_smithing_info.text;
        PlayTweener(_label_smithing_info_effect.gameObject);

        fcTimer_Callback.Begin(gameObject, 2.0f, Callback_Quit);
    }
    #endregion

    #region 칭호 강화 결과창
    /// <summary>
    /// Uses the reoption background and shows "stat: value" with no gain suffix.
    /// </summary>
    public void ShowResultSmithing_Avatar_Reinforce(fcItemInfo item)
    {
        if (item == null)
        {
            return;
        }

        ClaerUI();

        _go_center_result.SetActive(true);
        PlayTweener(_go_center_result);

        _go_bg_reioption.SetActive(true);
        _item_slot.gameObject.SetActive(true);
        _item_slot.SetItem(item);

        _label_smithing_info.gameObject.SetActive(true);
        _label_smithing_info.text   = string.Format("{0}: {1}",
            fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_HERO_STATUS_" + item.p_data._ability_type.ToString()),
            item.p_ability_reinforce.ToString());

        gameObject.SetActive(true);
    }

    /// <summary>
    /// Keeps the passed item for the B step and queues the effect. A null item returns with the
    /// title bar still shown.
    /// </summary>
    public void Callback_Avatar_Reinforce_A(fcItemInfo item, fcE_RESULT_TYPE result)
    {
        if (item == null)
        {
            return;
        }
        _item_taget = item;

        fcSingleton<fcUIManager>.Instance.p_titlebar.Show(false);

        _update_next        = Callback_Avatar_Reinforce_A_1;
    }

    /// <summary>
    /// After the effect, the B step runs after a 2-second delay.
    /// </summary>
    void Callback_Avatar_Reinforce_A_1()
    {
        SmithingEffect(fcE_EFFECT_TYPE.Smithing_Reoption_A);
        fcTimer_Callback.Begin(gameObject, 2.0f, Callback_Avatar_Reinforce_B);
    }

    void Callback_Avatar_Reinforce_A_2()
    {
        _play_slider    = true;
        _btn_old_option.SetActive(true);
        _btn_new_option.SetActive(true);
        PlayTweener(_btn_old_option);
        PlayTweener(_btn_new_option);

        fcTimer_Callback.Begin(gameObject, 1.0f, Callback_Avatar_Reinforce_A_3);
    }

    void Callback_Avatar_Reinforce_A_3()
    {
        _play_slider    = false;

        fcSingleton<fcUIManager>.Instance.p_talk_box.SetData("GT_ResultSmithing_Reoption_1", Callback_CloseTalkBox);
        fcSingleton<fcUIManager>.Instance.p_talk_box.DisableCollisionBG();
    }

    /// <summary>
    /// Shows the new stat of the stored item, passes that item to the smithing screen, refreshes
    /// the item slots, and closes 1 second later.
    /// </summary>
    void Callback_Avatar_Reinforce_B()
    {
        if (_item_taget == null)
        {
            return;
        }

        _item_slot.SetItem(_item_taget);

        _label_smithing_info.text   = string.Format("{0}: {1}",
            fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_HERO_STATUS_" + _item_taget.p_data._ability_type.ToString()),
            _item_taget.p_ability_reinforce.ToString());
        _label_smithing_info_effect.gameObject.SetActive(true);
        _label_smithing_info_effect.text    = _label_smithing_info.text;
        PlayTweener(_label_smithing_info_effect.gameObject);

        // 칭호 강화 후에는 UI서버의 Item 슬롯중에 일치하는 아이템중에 하나를 찾아서 정보만 다시 알려준다.
        fcSingleton<fcUIManager>.Instance.p_smithing_ui.SetSmithingItem(_item_taget);
        fcSingleton<fcUIManager>.Instance.UpdateItemSlot(false);

        fcTimer_Callback.Begin(gameObject, 1.0f, Callback_Quit);
    }

    void Callback_Avatar_Reinforce_C()
    {
        _label_smithing_info.gameObject.SetActive(true);
        _label_smithing_info_effect.gameObject.SetActive(true);
        PlayTweener(_label_smithing_info_effect.gameObject);

        fcTimer_Callback.Begin(gameObject, 1.0f, Callback_Quit);
    }

    /// <summary>
    /// Only swaps the slot's item: no clearing, animation or activation.
    /// </summary>
    public void ShowResultSmithing_Avatar_Reinforce_Reset(fcItemInfo item)
    {
        if (item == null)
        {
            return;
        }

        _item_slot.SetItem(item);
    }
    #endregion

    #region 칭호 옵션 변경 결과창
    /// <summary>
    /// Shows the item with no label; the new option text appears in the C step.
    /// </summary>
    public void ShowResultSmithing_Avatar_TransferOption(fcItemInfo item)
    {
        if (item == null)
        {
            return;
        }

        ClaerUI();

        _go_center_result.SetActive(true);
        PlayTweener(_go_center_result);

        _go_bg_reioption.SetActive(true);
        _item_slot.gameObject.SetActive(true);
        _item_slot.SetItem(item);

        gameObject.SetActive(true);
    }

    /// <summary>
    /// Stores the item and the option text. The C step checks the item and closes if it is null.
    /// </summary>
    public void Callback_Avatar_TransferOption_Start(fcItemInfo item, string new_option)
    {
        _item_taget     = item;
        _new_option_name = new_option;

        fcSingleton<fcUIManager>.Instance.p_titlebar.Show(false);
        _update_next    = Callback_Avatar_TransferOption_B;
    }

    public void Callback_Avatar_TransferOption_B()
    {
        SmithingEffect(fcE_EFFECT_TYPE.Smithing_Reoption_A);
        fcTimer_Callback.Begin(gameObject, 2.0f, Callback_Avatar_TransferOption_C);
    }

    /// <summary>
    /// Shows the stored option text with a pop, then closes after 1 second.
    /// </summary>
    public void Callback_Avatar_TransferOption_C()
    {
        fcItemInfo item = _item_taget;
        if (item == null)
        {
            Callback_Quit();
			return;
        }
        _item_slot.SetItem(item);

        _label_smithing_info_effect.text    = _new_option_name;
        _label_smithing_info.text           = _new_option_name;

        _label_smithing_info.gameObject.SetActive(true);
        _label_smithing_info_effect.gameObject.SetActive(true);
        PlayTweener(_label_smithing_info_effect.gameObject);

        fcTimer_Callback.Begin(gameObject, 1.0f, Callback_Quit);
    }
    #endregion
}
