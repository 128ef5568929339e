/*
 * Runs the hero creation screen. Awake wires the three class buttons plus the create, back and
 * close buttons, and greys out classes without a player character key. Each time the scene opens,
 * _ChangeScene marks the classes the player already owns, preselects the first free one in Knight,
 * Ranger, Wizard order and shows its texts. Class buttons update the static _class, the
 * description labels and the hero preview. The create button sends a create request for _class,
 * and a drag rotates the preview while a two-finger pinch zooms it.
 */
using UnityEngine;


public class fcUIM_CreateHero : fcUIScene
{		
    /// <summary>
    /// Static, so the chosen class outlives this screen and is kept when all three classes are
    /// already owned.
    /// </summary>
    public static fcE_CHARACTER_TYPE _class = fcE_CHARACTER_TYPE.Knight;
    
    const string _knight_button = "Knight";
    const string _ranger_button = "Ranger";
    const string _wizard_button = "Wizard";
    const string _create_button = "BTN_Create";
    const string _back_button = "BTN_Back";
    const string _close_button = "BTN_Close";

    private UILabel _history_desc;
    private UILabel _hero_desc;

    private GameObject _go_knight_button;
    private GameObject _go_ranger_button;
    private GameObject _go_wizard_button;

    /// <summary>
    /// Recomputed on every _ChangeScene from the player's hero list.
    /// </summary>
    private bool _is_created_knight = false;
    private bool _is_created_ranger = false;
    private bool _is_created_wizard = false;


    void Awake()
	{
        _go_knight_button = fcUIEventButton.EventClick(this.gameObject, _knight_button, fcE_SOUND_TYPE.Button);
        // Classes whose player character key is 0 or less get a disabled button; _ChangeScene
        // later re-enables all three, and Event_Click then turns such a class away with a message.
        if (fcSingleton<fcDataManager>.Instance._other_data.GetPlayerCharacterKey(fcE_CHARACTER_TYPE.Knight) <= 0)
        {
            fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_knight_button, false, false);
        }
        _go_ranger_button = fcUIEventButton.EventClick(this.gameObject, _ranger_button, fcE_SOUND_TYPE.Button);
        if (fcSingleton<fcDataManager>.Instance._other_data.GetPlayerCharacterKey(fcE_CHARACTER_TYPE.Ranger) <= 0)
        {
            fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_ranger_button, false, false);
        }
        _go_wizard_button = fcUIEventButton.EventClick(this.gameObject, _wizard_button, fcE_SOUND_TYPE.Button);
        if (fcSingleton<fcDataManager>.Instance._other_data.GetPlayerCharacterKey(fcE_CHARACTER_TYPE.Wizard) <= 0)
        {
            fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_wizard_button, false, false);
        }
        fcUIEventButton.EventClick(this.gameObject, _create_button, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _back_button, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _close_button, fcE_SOUND_TYPE.Button);

        fcGameObject.FindComponent<UILabel>(this.gameObject, "ClassDesc", ref _history_desc);
        fcGameObject.FindComponent<UILabel>(this.gameObject, "Label_HeroDesc", ref _hero_desc);
        ResetUILabel();
    }

    
    public override void _ChangeScene(int iPartType)
    {
        // A p_Uid of 0 hides the back and close buttons and the chat button; _CloseScene shows the
        // chat button again.
        if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_Uid == 0)
        {
            GameObject go = fcGameObject.FindChild(this.gameObject, _back_button);
            go.SetActive(false);
            go = fcGameObject.FindChild(this.gameObject, _close_button);
            go.SetActive(false);
            fcSingleton<fcUIManager>.Instance.p_chat.ShowChatButton(false);
        }

        _is_created_knight = false;
        _is_created_ranger = false;
        _is_created_wizard = false;

        // All three are re-enabled first so only classes in the current hero list end up disabled.
        fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_knight_button, true, true);
        fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_ranger_button, true, true);
        fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_wizard_button, true, true);

        // Hero keys 1, 2 and 3 map to Knight, Ranger and Wizard here; other keys are ignored.
        foreach (fcHeroSimpleInfo data in fcSingleton<fcPlayerInfo>.Instance.p_hero_list)
        {
            if(data._key == 1)
            {
                fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_knight_button, false, true);
                _is_created_knight = true;
            }
            else if(data._key == 2)
            {
                fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_ranger_button, false, true);
                _is_created_ranger = true;
            }
            else if (data._key == 3)
            {
                fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_wizard_button, false, true);
                _is_created_wizard = true;
            }
        }

        // First class not yet created wins, in Knight, Ranger, Wizard order, e.g. owning only a
        // Knight selects Ranger; with all three owned no toggle changes and _class keeps its last
        // value.
        if (!_is_created_knight)
        {
            _class = fcE_CHARACTER_TYPE.Knight;
            fcSingleton<fcUIManager>.Instance.CheckToggleGroup((int)e_TOGGLE_GROUP_TYPE.Main, _knight_button);
        }
        else if (!_is_created_ranger)
        {
            _class = fcE_CHARACTER_TYPE.Ranger;
            fcSingleton<fcUIManager>.Instance.CheckToggleGroup((int)e_TOGGLE_GROUP_TYPE.Main, _ranger_button);
        }
        else if (!_is_created_wizard)
        {
            _class = fcE_CHARACTER_TYPE.Wizard;
            fcSingleton<fcUIManager>.Instance.CheckToggleGroup((int)e_TOGGLE_GROUP_TYPE.Main, _wizard_button);
        }
        
        SetDesc(_class);
    }

    public override void _CloseScene()
    {
        if(fcSingleton<fcUIManager>.Instance.p_main_scene_object != null)
        {
            fcSingleton<fcUIManager>.Instance.p_main_scene_object.p_hero_view.ClearHero();
        }
        fcSingleton<fcUIManager>.Instance.p_chat.ShowChatButton(true);
    }

    public void ResetUILabel()
    {
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "CreateTitle", "GT_Create_hero_Create", true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Select_Class", "GT_Create_Select_Class", true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "KnightLabel", "GT_CHARACTER_TYPE_Knight", true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "WizardLabel", "GT_CHARACTER_TYPE_Wizard", true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "RangerLabel", "GT_CHARACTER_TYPE_Ranger", true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "DisableKnightLabel", "GT_CHARACTER_TYPE_Knight", true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "DisableWizardLabel", "GT_CHARACTER_TYPE_Wizard", true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "DisableRangerLabel", "GT_CHARACTER_TYPE_Ranger", true);
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _create_button, "GT_Create_Hero_Button", true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(_go_knight_button, "DisableLabel", "GT_AngelStone_Name_Count_IsSkill", true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(_go_ranger_button, "DisableLabel", "GT_AngelStone_Name_Count_IsSkill", true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(_go_wizard_button, "DisableLabel", "GT_AngelStone_Name_Count_IsSkill", true);
    }

    public override bool OnBack()
    {
        // Back always leads to the hero selection screen and reports the back action as handled.
        fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_SelectHero);
        return true;
    }

    void Event_Click(string name)
    {
        bool create = false;
        // Keeps the previous class so a refused choice can be rolled back.
        fcE_CHARACTER_TYPE type = _class;
        if (name == _knight_button)
        {
            _class = fcE_CHARACTER_TYPE.Knight;
            create = true;
        }
        else if (name == _ranger_button)
        {
            _class = fcE_CHARACTER_TYPE.Ranger;
            create = true;
        }
        else if (name == _wizard_button)
        {
            _class = fcE_CHARACTER_TYPE.Wizard;
            create = true;
        }
        else if (name == _create_button)
        {
            // The request uses whatever class is current, including one preselected by
            // _ChangeScene.
            int hero_key = fcSingleton<fcDataManager>.Instance._other_data.GetPlayerCharacterKey(_class);
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Hero.Packet_CreateHeroReq(hero_key);
        }
        else if (name == _back_button)
        {
            OnBack();
        }
        else if (name == _close_button)
        {
            fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Main);
        }


        // create means a class button was pressed, not a server request. A class with no player
        // character key shows the coming-soon message and restores the previous _class; otherwise
        // the texts and preview switch to the new class with its starting equipment.
        if (create)
        {
            if(fcSingleton<fcDataManager>.Instance._other_data.GetPlayerCharacterKey(_class) <= 0)
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Coming_Soon_Character", fcE_MESSAGE_BOX_TYPE.OK);
                _class = type;
            }
            else
            {
                SetDesc(_class);
                if (fcSingleton<fcUIManager>.Instance.p_main_scene_object != null)
                {
                    fcSingleton<fcUIManager>.Instance.p_main_scene_object.p_hero_view.SetHero(_class, fcSingleton<fcDataManager>.Instance._other_data.GetCreateHeroEquipItem(_class));
                }
            }
        }
    }

    void SetDesc(fcE_CHARACTER_TYPE type)
    {
        // Text keys are built from the enum name, e.g. Ranger reads "GT_Hero_History_Ranger" and
        // "GT_Hero_Desc_Ranger".
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Label_HeroName", "GT_CHARACTER_TYPE_" + type.ToString(), true);
        _history_desc.text = fcSingleton<fcGameText>.Instance.GetText("GT_Hero_History_" + type.ToString());
        _hero_desc.text = fcSingleton<fcGameText>.Instance.GetText("GT_Hero_Desc_" + type.ToString());
        // Any coroutine running on this component is stopped with each description change.
        StopAllCoroutines();
    }

    void OnDrag(Vector2 delta)
    {
        // Rotation and zoom are skipped while the main scene object or its hero view is missing.
        if (fcSingleton<fcUIManager>.Instance.p_main_scene_object == null || fcSingleton<fcUIManager>.Instance.p_main_scene_object.p_hero_view == null)
            return;

        // Turns opposite to the horizontal drag at half its size, e.g. a drag of 20 turns by -10.
        fcSingleton<fcUIManager>.Instance.p_main_scene_object.p_hero_view.Rotation(-delta.x * 0.5f);
    }

    private void LateUpdate()
    {
        if (fcSingleton<fcUIManager>.Instance.p_main_scene_object == null || fcSingleton<fcUIManager>.Instance.p_main_scene_object.p_hero_view == null)
            return;

        // Zoom needs exactly two touches that both moved this frame.
        if (Input.touchCount == 2)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                if (Input.GetTouch(1).phase == TouchPhase.Moved)
                {
                    var touch_magnitude = Input.GetTouch(0).position - Input.GetTouch(1).position;
                    // position minus deltaPosition gives each touch's previous point, so
                    // pinch_value is how much the finger distance grew this frame: 300 now against
                    // 280 before gives 20 and ZoomInOut(0.2), while closing fingers give a
                    // negative value.
                    var delta_magnitude = (Input.GetTouch(0).position - Input.GetTouch(0).deltaPosition) - (Input.GetTouch(1).position - Input.GetTouch(1).deltaPosition);
                    float pinch_value = touch_magnitude.magnitude - delta_magnitude.magnitude;

                    fcSingleton<fcUIManager>.Instance.p_main_scene_object.p_hero_view.ZoomInOut(pinch_value * 0.01f);
                }
            }
        }
    }
}
