/// <summary>
/// Shows a preview panel for one hero skill, letting the player browse its description at any grade
/// and level and in a mission or PVP version. Awake caches the widgets and registers the buttons.
/// SetSkillData then loads the skill and seeds the preview from the hero's own level and grade for
/// it. The plus and minus buttons step those values while held, through one coroutine that polls
/// press flags. The MAX buttons jump to limits from the data manager, and the tabs pick which skill
/// data supplies the text. Every change funnels through _SetSkillGrade, _SetSkillLevel and
/// _SetSkillDesc, which share _current_level, _current_grade and _current_tab.
/// </summary>
public class fcUIM_HeroInfo_Scene_SkillPreview : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Child object names that are looked up and registered in Awake; the event handlers compare
    /// the incoming event name against these same strings.
    /// </summary>
    private const string _back = "BlackBG";
    private const string _tab_skill_preview = "SkillPreview";
    private const string _tab_pvp_preview = "PVPPreview";
    private const string _grade_next = "BTN_GradePlus";
    private const string _grade_prev = "BTN_GradeMinus";
    private const string _grade_max = "BTN_GradeMAX";
    private const string _level_next = "BTN_LevelPlus";
    private const string _level_prev = "BTN_LevelMinus";
    private const string _level_max = "BTN_LevelMAX";

    private UISprite _skill_type = null;
    private UILabel _skill_name = null;
    private UITexture _skill_icon = null;
    private UILabel _skill_level = null;
    private UISprite _skill_grade = null;
    private UISlider _stone_progress = null;
    private UILabel _skill_transcendence = null;

    /// <summary>
    /// Set by SetSkillData, which must run before any button event, since the click and press
    /// handlers pass this value to _SetSkillDesc.
    /// </summary>
    private fcDataInfoSkill _skill_data = null;
    private UILabel _desc = null;
    private UIScrollView _desc_scroll = null;
    private UnityEngine.GameObject _tab_skill_object = null;
    private UnityEngine.GameObject _tab_pvp_object = null;
    private UnityEngine.GameObject _grade_next_object = null;
    private UnityEngine.GameObject _grade_prev_object = null;
    private UnityEngine.GameObject _grade_max_object = null;
    private UnityEngine.GameObject _level_next_object = null;
    private UnityEngine.GameObject _level_prev_object = null;
    private UnityEngine.GameObject _level_max_object = null;

    /// <summary>
    /// Chooses whether _SetSkillDesc uses the regular skill data or its PVP counterpart;
    /// SetSkillData resets it to Skill.
    /// </summary>
    private fcE_Skill_Desc_Tab _current_tab = fcE_Skill_Desc_Tab.Skill;
    /// <summary>
    /// Preview values, not the hero's real ones; kept between 1 and the data manager's max hero
    /// level and max skill grade by SetSkillData, the MAX handlers and _PressUpdate.
    /// </summary>
    private int _current_level = 1;
    private int _current_grade = 1;

    /// <summary>
    /// The one hold-to-repeat coroutine, if running; Event_Press stops the previous one before
    /// starting a new one, so at most one steps the values at a time.
    /// </summary>
    private System.Collections.IEnumerator _coroutine_press = null;
    /// <summary>
    /// Raised in Event_Press and lowered in Event_Up; _PressUpdate keeps looping only while its
    /// matching flag is true.
    /// </summary>
    private bool _press_grade_next = false;
    private bool _press_grade_prev = false;
    private bool _press_level_next = false;
    private bool _press_level_prev = false;

    #region Init

    void Awake()
    {
        fcGameObject.FindComponent<UISprite>(this.gameObject, "SkillType", ref _skill_type, false);
        fcGameObject.FindComponent<UILabel>(this.gameObject, "SkillName", ref _skill_name, false);
        fcGameObject.FindComponent<UITexture>(this.gameObject, "ItemIcon", ref _skill_icon, false);
        fcGameObject.FindComponent<UILabel>(this.gameObject, "SkillLevel", ref _skill_level, false);
        fcGameObject.FindComponent<UISprite>(this.gameObject, "Grade", ref _skill_grade, false);
        fcGameObject.FindComponent<UISlider>(this.gameObject, "GradeGaugeInfo", ref _stone_progress, false);
        fcGameObject.FindComponent<UILabel>(this.gameObject, "UltimateLabel", ref _skill_transcendence, false);
        // Starts blank so no transcendence number shows until _SetSkillGrade fills it for a grade
        // above 6.
        if (_skill_transcendence != null)
        {
            _skill_transcendence.text = string.Empty;
        }

        fcUIEventButton.EventClick(this.gameObject, _back, fcE_SOUND_TYPE.Button);
        // The returned objects are kept so ResetUILabel can label the tabs, SetSkillData can set
        // the toggle, and the grade and level setters can gray the buttons out.
        _tab_skill_object = fcUIEventButton.EventClick(this.gameObject, _tab_skill_preview, fcE_SOUND_TYPE.Button);
        _tab_pvp_object = fcUIEventButton.EventClick(this.gameObject, _tab_pvp_preview, fcE_SOUND_TYPE.Button);
        // Plus and minus buttons use press/up events so holding them repeats; the MAX buttons only
        // need a single click.
        _grade_next_object = fcUIEventButton.EventPressUp(this.gameObject, _grade_next, fcE_SOUND_TYPE.Button);
        _grade_prev_object = fcUIEventButton.EventPressUp(this.gameObject, _grade_prev, fcE_SOUND_TYPE.Button);
        _grade_max_object = fcUIEventButton.EventClick(this.gameObject, _grade_max, fcE_SOUND_TYPE.Button);
        _level_next_object = fcUIEventButton.EventPressUp(this.gameObject, _level_next, fcE_SOUND_TYPE.Button);
        _level_prev_object = fcUIEventButton.EventPressUp(this.gameObject, _level_prev, fcE_SOUND_TYPE.Button);
        _level_max_object = fcUIEventButton.EventClick(this.gameObject, _level_max, fcE_SOUND_TYPE.Button);

        fcGameObject.FindComponent<UILabel>(this.gameObject, "Notify_Contents_Label", ref _desc, false);
        UnityEngine.GameObject desc_scroll_root = fcGameObject.FindChild(this.gameObject, "SkillDescInfo");
        if (desc_scroll_root != null)
        {
            // The scroll view is searched only under SkillDescInfo, so it stays null if that child
            // is absent.
            fcGameObject.FindComponent<UIScrollView>(desc_scroll_root, "ScrollView", ref _desc_scroll, false);
        }
        this.ResetUILabel();
    }
    //--------------------------------------------------------------------------------------
    public void ResetUILabel()
    {
        // Fills the static titles through the UI manager by text key; tab labels are set on the
        // children of the tab objects found in Awake.
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "SkillDescTitle", "GT_Hero_Info_View_Skill_Preview_Title", true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(_tab_skill_object, "Label", "GT_Hero_Info_View_Skill_Mission_Skill", true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(_tab_pvp_object, "Label", "GT_Hero_Info_View_Skill_Pvp_Skill", true);
        UnityEngine.GameObject grade_obj = fcGameObject.FindChild(this.gameObject, "GradeValue");
        if (grade_obj != null)
        {
            fcSingleton<fcUIManager>.Instance.SetUILabel(grade_obj, "Label", "GT_Hero_Info_View_Skill_Grade", true);
        }
        UnityEngine.GameObject level_obj = fcGameObject.FindChild(this.gameObject, "LevelValue");
        if (level_obj != null)
        {
            fcSingleton<fcUIManager>.Instance.SetUILabel(level_obj, "Label", "GT_Hero_Info_View_Skill_Level", true);
        }
    }
    //--------------------------------------------------------------------------------------
    public void SetSkillData(fcDataInfoSkill skill_data)
    {
        // Each new skill restarts on the mission tab, and the skill tab's toggle is forced on so
        // the tab highlight matches.
        _skill_data = skill_data;
        _current_tab = fcE_Skill_Desc_Tab.Skill;

        if (_tab_skill_object != null)
        {
            UIToggle toggle = _tab_skill_object.GetComponent<UIToggle>();
            if (toggle != null)
            {
                toggle.Set(true);
            }
        }

        // Looks up the hero's own instance of this skill; it is null when not found, and the
        // preview then starts at level 1, grade 1.
        fcSkill skill = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.FindSkill(skill_data._key);
        // Only the progress slider is passed here; the other widget slots are left null.
        fcUIM_HeroInfo_Scene_SkillStone.SetSkillMyInfo(null, null, _stone_progress, null, null, skill, skill_data);
        fcUIM_HeroInfo_Scene_SkillStone.SetSkillBaseInfo(_skill_icon, _skill_type, _skill_name, skill, skill_data);

        _current_level = 1;
        _current_grade = 1;
        if (skill != null)
        {
            _current_level = skill.p_skill_level;
            _current_grade = skill.p_skill_grade;
        }

        // Clamping to 1 keeps the grade sprite name and the minus-button graying valid even if the
        // hero's stored values are 0.
        if (_current_level < 1)
        {
            _current_level = 1;
        }
        if (_current_grade < 1)
        {
            _current_grade = 1;
        }

        _SetSkillGrade(_current_grade);
        _SetSkillLevel(_current_level);
        // Returns the description scroll to its start so a new skill's text is not shown partway
        // down.
        _desc_scroll.ResetPosition();
        this._SetSkillDesc(_current_level, _current_grade, skill_data);
    }
    #endregion

    #region NGUI Event
    /// <summary>
    /// Handles single-click buttons by name: back hides the panel, tabs redraw only when the tab
    /// actually changes, and the MAX buttons jump straight to the limits.
    /// </summary>
    private void Event_Click(string event_name)
    {
        if (event_name == _back)
        {
            this.gameObject.SetActive(false);
        }
        else if (event_name == _tab_skill_preview)
        {
            if (_current_tab != fcE_Skill_Desc_Tab.Skill)
            {
                _current_tab = fcE_Skill_Desc_Tab.Skill;
                this._SetSkillDesc(_current_level, _current_grade, _skill_data);
            }
        }
        else if (event_name == _tab_pvp_preview)
        {
            if (_current_tab != fcE_Skill_Desc_Tab.PVP)
            {
                _current_tab = fcE_Skill_Desc_Tab.PVP;
                this._SetSkillDesc(_current_level, _current_grade, _skill_data);
            }
        }
        else if (event_name == _grade_max)
        {
            // Returns early when already at the limit, so no redraw happens; for example, with max
            // grade 10 and current grade 4, the grade becomes 10 and both the sprite and the text
            // refresh.
            if (_current_grade >= fcSingleton<fcDataManager>.Instance._other_data._max_skill_grade)
            {
                return;
            }
            _current_grade = fcSingleton<fcDataManager>.Instance._other_data._max_skill_grade;
            _SetSkillGrade(_current_grade);
            this._SetSkillDesc(_current_level, _current_grade, _skill_data);
        }
        else if (event_name == _level_max)
        {
            if (_current_level >= fcSingleton<fcDataManager>.Instance._other_data._max_hero_level)
            {
                return;
            }
            // The level ceiling is the max hero level from the data manager, used here for the
            // skill preview too.
            _current_level = fcSingleton<fcDataManager>.Instance._other_data._max_hero_level;
            _SetSkillLevel(_current_level);
            this._SetSkillDesc(_current_level, _current_grade, _skill_data);
        }
    }
    //--------------------------------------------------------------------------------------
    private void _SetSkillLevel(int set_level)
    {
        if (_skill_level == null)
        {
            return;
        }

        if (_skill_level != null)
        {
            _skill_level.text = "Lv." + set_level;
        }

        UnityEngine.Color next_collor = UnityEngine.Color.white;
        UnityEngine.Color prev_collor = UnityEngine.Color.white;
        if (set_level >= fcSingleton<fcDataManager>.Instance._other_data._max_hero_level)
        {
            next_collor = UnityEngine.Color.gray;
        }
        if (set_level <= 1)
        {
            prev_collor = UnityEngine.Color.gray;
        }

        // Every widget under each button is recolored, so both the background and the label gray
        // out together.
        UIWidget[] arrWidget = _level_next_object.GetComponentsInChildren<UIWidget>();
        foreach (var item in arrWidget)
        {
            item.color = next_collor;
        }

        arrWidget = _level_max_object.GetComponentsInChildren<UIWidget>();
        foreach (var item in arrWidget)
        {
            item.color = next_collor;
        }

        arrWidget = _level_prev_object.GetComponentsInChildren<UIWidget>();
        foreach (var item in arrWidget)
        {
            item.color = prev_collor;
        }
    }
    //--------------------------------------------------------------------------------------
    private void _SetSkillGrade(int set_grade)
    {
        if (_skill_grade == null)
        {
            return;
        }

        if (_skill_grade != null)
        {
            if (set_grade > 6) // 진화에 따른 ws 초월수치 계산.
            {
                // Grades above 6 share the top sprite and show the excess as a number: grade 9
                // gives sprite Grade7 with label "3", while grade 4 gives sprite Grade4 and an
                // empty label.
                _skill_grade.spriteName = "Grade7";
                if (_skill_transcendence != null)
                {
                    _skill_transcendence.text = (set_grade - 6).ToString();
                }
            }
            else
            {
                _skill_grade.spriteName = "Grade" + set_grade;
                if (_skill_transcendence != null)
                {
                    _skill_transcendence.text = string.Empty;
                }
            }
            // Resizes the sprite to its native pixel size, since the grade sprites may differ in
            // size.
            _skill_grade.MakePixelPerfect();
        }

        UnityEngine.Color next_collor = UnityEngine.Color.white;
        UnityEngine.Color prev_collor = UnityEngine.Color.white;
        if (set_grade >= fcSingleton<fcDataManager>.Instance._other_data._max_skill_grade)
        {
            next_collor = UnityEngine.Color.gray;
        }
        if (set_grade <= 1)
        {
            prev_collor = UnityEngine.Color.gray;
        }

        UIWidget[] arrWidget = _grade_next_object.GetComponentsInChildren<UIWidget>();
        foreach (var item in arrWidget)
        {
            item.color = next_collor;
        }

        arrWidget = _grade_max_object.GetComponentsInChildren<UIWidget>();
        foreach (var item in arrWidget)
        {
            item.color = next_collor;
        }

        arrWidget = _grade_prev_object.GetComponentsInChildren<UIWidget>();
        foreach (var item in arrWidget)
        {
            item.color = prev_collor;
        }
    }
    //--------------------------------------------------------------------------------------
    private void _SetSkillDesc(int level, int grade, fcDataInfoSkill skill_data)
    {
        _desc.text = string.Empty;

        switch (_current_tab)
		{
            case fcE_Skill_Desc_Tab.Skill:
                string temp = string.Empty;
                // The hero's actual level is passed alongside the preview level and grade; the out
                // text is not used here.
                _desc.text = skill_data.ToGameText_Skill(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level, level, grade, 0, out temp, false);
                break;

            case fcE_Skill_Desc_Tab.PVP:
                // The PVP tab swaps in the PVP variant with the same key and falls back to the
                // regular data when there is none; only the local parameter changes, so
                // _skill_data keeps the regular skill.
                fcDataInfoSkill data_info = fcSingleton<fcDataManager>.Instance.GetDataInfoPVPSkill(skill_data._key);
                if (data_info != null)
                {
                    skill_data = data_info;
                }
                string temp2 = string.Empty;
                _desc.text = skill_data.ToGameText_Skill(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level, level, grade, 0, out temp2, false);
                break;
        }
        // Refits the label's collider to the new text size so the longer or shorter description
        // stays draggable inside the scroll view.
        NGUITools.AddWidgetCollider(_desc.gameObject);
    }

    /// <summary>
    /// Each plus or minus press raises its own flag and restarts the shared coroutine, so the first
    /// step happens at once rather than after a delay.
    /// </summary>
    private void Event_Press(string event_name)
    {
        if (event_name == _grade_next)
        {
            _press_grade_next = true;
            if (_coroutine_press != null)
            {
                StopCoroutine(_coroutine_press);
            }
            _coroutine_press = _PressUpdate();
            StartCoroutine(_coroutine_press);
        }
        else if (event_name == _grade_prev)
        {
            _press_grade_prev = true;
            if (_coroutine_press != null)
            {
                StopCoroutine(_coroutine_press);
            }
            _coroutine_press = _PressUpdate();
            StartCoroutine(_coroutine_press);
        }
        else if (event_name == _level_next)
        {
            _press_level_next = true;
            if (_coroutine_press != null)
            {
                StopCoroutine(_coroutine_press);
            }
            _coroutine_press = _PressUpdate();
            StartCoroutine(_coroutine_press);
        }
        else if (event_name == _level_prev)
        {
            _press_level_prev = true;
            if (_coroutine_press != null)
            {
                StopCoroutine(_coroutine_press);
            }
            _coroutine_press = _PressUpdate();
            StartCoroutine(_coroutine_press);
        }
    }
    //--------------------------------------------------------------------------------------
    private void Event_Up(string event_name)
    {
        if (event_name == _grade_next)
        {
            _press_grade_next = false;
            _coroutine_press = null;
        }
        else if (event_name == _grade_prev)
        {
            _press_grade_prev = false;
            _coroutine_press = null;
        }
        else if (event_name == _level_next)
        {
            _press_level_next = false;
            _coroutine_press = null;
        }
        else if (event_name == _level_prev)
        {
            _press_level_prev = false;
            _coroutine_press = null;
        }
    }
    //--------------------------------------------------------------------------------------
    private System.Collections.IEnumerator _PressUpdate()
    {
        while (_press_grade_next)
        {
            // At the limit the loop keeps waiting without changing anything until the button is
            // released.
            if (_current_grade < fcSingleton<fcDataManager>.Instance._other_data._max_skill_grade)
            {
                _current_grade++;
                _SetSkillGrade(_current_grade);
                this._SetSkillDesc(_current_level, _current_grade, _skill_data);
            }
            yield return new UnityEngine.WaitForSeconds(0.1f);
        }
        while (_press_grade_prev)
        {
            if (_current_grade > 1)
            {
                _current_grade--;
                _SetSkillGrade(_current_grade);
                this._SetSkillDesc(_current_level, _current_grade, _skill_data);
            }
            yield return new UnityEngine.WaitForSeconds(0.1f);
        }
        while (_press_level_next)
        {
            if (_current_level < fcSingleton<fcDataManager>.Instance._other_data._max_hero_level)
            {
                _current_level++;
                _SetSkillLevel(_current_level);
                this._SetSkillDesc(_current_level, _current_grade, _skill_data);
            }
            yield return new UnityEngine.WaitForSeconds(0.1f);
        }
        while (_press_level_prev)
        {
            if (_current_level > 1)
            {
                _current_level--;
                _SetSkillLevel(_current_level);
                this._SetSkillDesc(_current_level, _current_grade, _skill_data);
            }
            yield return new UnityEngine.WaitForSeconds(0.1f);
        }
        // Cleared when the loop ends, so the next Event_Press has no stale coroutine to stop.
        _coroutine_press = null;
    }
    #endregion
}
