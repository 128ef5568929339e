/*
 * Runs a scripted five-step battle tutorial: the player moves the hero, fires skill slots 1, 2 and
 * 3 at enemies, then turns on auto move until the hero dies and a movie plays. Awake resets the
 * battle UI and registers Step1 with Step1_Update. Each StepN sets up messages and the focused
 * button, and button clicks come back through Event_Click by object name. The matching
 * StepN_Update polls only while the shared _update flag is true. The skill steps take a snapshot
 * of living enemies, and CheckNextStep invokes the named follow-up method once all of them are
 * dead.
 */
#define _USE_WEB_LOG_
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class fcUITutorial_Battle : fcUITutorial
{
	/// <summary>
	/// These names are compared in Event_Click against the name of the clicked object, so they must
	/// match the child or focus names used by FindChild, EventClick and FocusUI.
	/// </summary>
	private const string _step_1_target		    = "Step1_Target";
    private const string _step_3_target		    = "Step3_Target";

    private const string _step_2_select_skill   = "Skill1";
    private const string _step_3_select_skill   = "Skill2";
    private const string _step_4_select_skill   = "Skill3";

    private const string _auto_move             = "BTN_Auto";
    private const string _virtual_pad           = "VirtualPad";

    //==========================================
    UnityEngine.GameObject _skill_select = null;
    /// <summary>
    /// Set in Step1 to a child of this object, then replaced in Step3 by the object returned from
    /// EventClick for the Step3 target.
    /// </summary>
    UnityEngine.GameObject _step_target = null;
    UnityEngine.GameObject _Mouse = null;
    UnityEngine.GameObject _go_skill_list = null;
    UnityEngine.GameObject _go_auto_move = null;

    /// <summary>
    /// Opponents that were alive when the current skill step began; CheckNextStep reads only their
    /// p_live flags.
    /// </summary>
    List<fcCharacter> _enemy_list = new List<fcCharacter>();

    /// <summary>
    /// Gate for every StepN_Update; each step clears it before scheduling the next step so the poll
    /// cannot trigger the transition a second time.
    /// </summary>
    bool _update = false;
    /// <summary>
    /// Chosen in SelectControl; it decides which completion test Step1_Update applies.
    /// </summary>
    bool _is_virtualpad = false;
    /// <summary>
    /// Move destination for step 1: the picked ground point in mouse mode, or the hero's x and y
    /// with z fixed at 8 in pad mode.
    /// </summary>
    UnityEngine.Vector3 _dest_pos = UnityEngine.Vector3.zero;

    fcUI_Tutorial_Select_MoveType _select_popup = null;

    // Boss
    bool show_boss = false;

	void Awake()
	{
        // Awake hides the chat and menu buttons, disables ground picking and the virtual pad, and
        // forces auto targeting off, so the tutorial controls the input itself.
        WebApiValrelioLogPacket.Log_Tutorial_1_Start();
        // get skill list
        UnityEngine.GameObject battle_bottom = UnityEngine.GameObject.Find("UIB_Battle_Common");
        _go_skill_list = fcGameObject.FindChild(battle_bottom, "SkillList");

        // hide menu button
        fcSingleton<fcUIManager>.Instance.p_chat.ShowChatButton(false);
        fcSingleton<fcUIManager>.Instance.p_battle_ui.ShowMenuButton(false);

        fcSingleton<fcUserConfig>.Instance.p_target_use_skill_run = true;

        // disable picking
        fcSingleton<fcBattleManager>.Instance.p_enable_picking = false;

        // change hotkey
        fcSingleton<fcUIManager>.Instance.p_battle_ui.p_battle_ui.UpdateHotKey();

        // stop auto move
        _go_auto_move = UnityEngine.GameObject.Find(_auto_move);
        // The toggle and the config value are both set to false, and then the packet sends that
        // config value, so the server is told auto targeting is off.
        UIToggle toggle = _go_auto_move.GetComponent<UIToggle>();
        toggle.value = false;
        fcSingleton<fcUserConfig>.Instance.p_auto_target_battle = false;
        fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_AutoTargetReq(fcSingleton<fcUserConfig>.Instance.p_auto_target_battle);

        // disable vitualpad
        fcSingleton<fcUIManager>.Instance.p_battle_ui.p_game_menu.EnableVirtualPad(false);

        // Step1 and its update are registered first, and then every child panel is hidden until a
        // step turns on what it needs.
        SetStartFunc(Step1, Step1_Update);
        AllHide();
	}

    void AllHide()
    {
        // Deactivates each direct child of this object that is currently active; inactive children
        // are skipped.
        foreach (UnityEngine.Transform tr in this.gameObject.transform)
        {
            if (tr.gameObject.activeSelf == false)
                continue;
            tr.gameObject.SetActive(false);
        }
    }

	//===================================================
    void Event_Click(string name)
    {
        // Each button name leads to the handler for its step; names not listed here are ignored.
        if (name == _step_1_target)
        {
            Step1_Target();
        }
        else if (name == _step_2_select_skill)
        {
            Step2_SkillSelect();
        }
        else if (name == _step_3_select_skill)
        {
            Step3_SkillSelect();
        }
        else if (name == _step_4_select_skill)
        {
            Step4_SkillSelect();
        }
        else if (name == _step_3_target)
        {
            Step3_Target();
        }
        else if (name == _auto_move)
        {
            // Clicking auto move starts it on the battle UI, moves the tutorial to step 5 and
            // hides the focus highlight left by Step4_CheckDestroyEnemy.
            fcSingleton<fcUIManager>.Instance.p_battle_ui.AutoMove();
            fcSingleton<fcTutorialManager>.Instance.NextStep(Step5, Step5_Update);
            _skill_select.SetActive(false);
        }
    }

    void SetEnemyList()
    {
        _enemy_list.Clear();
        foreach (fcCharacter j in fcSingleton<fcBattleManager>.Instance.p_character_list.Values)
        {
            // A character counts as an enemy only if it is not the hero's battle uid, is on
            // another team and is alive.
            if (j.p_battle_uid != fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_battle_uid &&
                j.p_team_id != fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id && j.p_live == true)
            {

                _enemy_list.Add(j);
            }
        }
    }

    bool CheckNextStep(string method)
    {
        bool check_destroy = true;
        // Any living enemy keeps the step waiting. An empty list passes at once, so the follow-up
        // is scheduled on the first poll.
        foreach (fcCharacter j in _enemy_list)
        {
            if (j.p_live == true)
            {
                check_destroy = false;
            }
        }

        if (check_destroy == true)
        {
            _update = false;
            // Invoke calls by method name after one second, so the string must name a method on
            // this component.
            base.Invoke(method, 1.0f);
            return true;
        }

        return false;
    }

    void EnableSkillButton(bool enable)
    {
        // Turns the colliders of slots Skill1 to Skill5 and of the auto move button on or off,
        // which blocks or allows clicks on them.
        for (int i = 0; i < 5; ++i)
        {
            UnityEngine.GameObject skill_slot_go = fcGameObject.FindChild(_go_skill_list, "Skill" + (i + 1).ToString());
            skill_slot_go.GetComponent<Collider>().enabled = enable;
        }

        _go_auto_move.GetComponent<Collider>().enabled = enable;
    }


    // setp 1 =================================================
    void Step1()
    {
        _update = false;
        // Passes this tutorial's key to the tutorial manager's delayed-removal field.
        fcSingleton<fcTutorialManager>.Instance.p_delay_remove_key = p_key;

        fcCameraBattleZoom.UpdateZoomMode(fcE_CAM_ZOOM_TYPE.Auto);

        p_full_bg.SetActive(false);

        _step_target = fcGameObject.FindChild(base.gameObject, _step_1_target);
        _step_target.SetActive(false);
        _Mouse = fcGameObject.FindChild(base.gameObject, "Mouse");
        _Mouse.SetActive(false);

        // Turned off for the tutorial steps and turned back on in Step5.
        fcSingleton<fcUserConfig>.Instance.p_target_use_skill_run = false;

        SceneState(fcE_UI_TUTORIAL_STATE.Stop);

        AddMessage("GT_Tutorial_1_1_m",
           () =>
           {
               // The move-type popup reports the player's choice to SelectControl.
               _select_popup = fcSingleton<fcUIManager>.Instance.CreateUI<fcUI_Tutorial_Select_MoveType>(this.gameObject.transform, "UI_Tutorial_Select_MoveType", true);
               _select_popup.Show(true, SelectControl);
           }
        );
    }
    void SelectControl(bool is_virtualpad)
    {
        // In pad mode the pad panel is focused and movement is checked by position. Otherwise the
        // Step1 target button takes a right click that picks the destination.
        _is_virtualpad = is_virtualpad;

        fcSingleton<fcUIManager>.Instance.p_battle_ui.p_game_menu.EnableVirtualPad(is_virtualpad);
        fcSingleton<fcUserConfig>.Instance.SaveBattleOption();

        if (is_virtualpad)
        {
            p_full_bg.SetActive(true);

            UnityEngine.GameObject targetUI = FindUI(null, _virtual_pad);
            FocusUI(targetUI, _virtual_pad);

            Step1_Pad();
        }
        else
        {
            // m_is_right_click is set only when the returned object has an fcUIEventButton
            // component.
            UnityEngine.GameObject btn_obj = fcUIEventButton.EventClick(base.gameObject, _step_1_target, fcE_SOUND_TYPE.Button);
            fcUIEventButton btn = btn_obj.GetComponent<fcUIEventButton>();

            if (btn != null)
                btn.m_is_right_click = true;

            p_full_bg.SetActive(true);
            _step_target.SetActive(true);
        }
    }


    void Step1_Pad()
    {
        SceneState(fcE_UI_TUTORIAL_STATE.Start);
        // Keeps the hero's current x and y and sets z to 8; Step1_Update then waits for the hero's
        // z to drop below 8.
        _dest_pos = new UnityEngine.Vector3(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_Position.x, fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_Position.y, 8);
        _step_target.SetActive(true);

        p_full_bg.SetActive(false);
        _update = true;

        EnableSkillButton(false);
    }

    void Step1_Target()
    {
        SceneState(fcE_UI_TUTORIAL_STATE.Start);

        fcSingleton<fcBattleManager>.Instance.p_enable_picking = true;
        // Picking is enabled only around this call, so the tutorial's right click sets the
        // destination without enabling free picking afterwards.
        _dest_pos = fcSingleton<fcBattleManager>.Instance.ProcessPickingRight();
        fcSingleton<fcBattleManager>.Instance.p_enable_picking = false;

        _step_target.SetActive(false);
        _Mouse.SetActive(false);

        p_full_bg.SetActive(false);

        _update		= true;
        EnableSkillButton(false);
    }

    /// <summary> 
    /// 플레이어 이동 완료되는지 체크
    /// </summary>
    void Step1_Update() {
    
       if (_update == false)
            return;

        if (_is_virtualpad == false)
        {
            // Mouse mode finishes within one unit of the destination. For example, hero (3,0,5)
            // and destination (3,0,5.6) are 0.6 apart, so step 2 is scheduled.
            if ((fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_Position - _dest_pos).magnitude < 1.0f)
            {
                fcSingleton<fcTutorialManager>.Instance.NextStep(Step2, Step2_Update, 0.1f);

                _update = false;
            }
        }
        else
        {
            // Each frame the marker is placed at the screen position of the destination, so it
            // tracks the camera.
            _step_target.transform.position = fcSingleton<fcUIManager>.Instance.GetWP2SP(_dest_pos);
            if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_Position.z < 8)
            {
                SceneState(fcE_UI_TUTORIAL_STATE.Stop);
                _step_target.SetActive(false);
                _update = false;

                fcSingleton<fcTutorialManager>.Instance.NextStep(Step2, Step2_Update, 0.1f);
            }
        }
    }
    // =====================================================

    //================================
    // step 2
    void Step2()
    {
        _update = false;

        // hide bg
        p_full_bg.SetActive(false);

        AddMessage("GT_Tutorial_1_2",
            () =>
            {
                p_full_bg.SetActive(true);
               // select skill
                EnableSkillButton(true);

                UnityEngine.GameObject skill_slot_go = fcGameObject.FindChild(_go_skill_list, _step_2_select_skill);
                _skill_select = FocusUI(skill_slot_go, _step_2_select_skill);
            }
        );

        // Step 2 stops the scene until the player clicks the focused Skill1 slot.
        SceneState(fcE_UI_TUTORIAL_STATE.Stop);
    }

    //===================================================
    // skill select
    void Step2_SkillSelect()
    {
        p_full_bg.SetActive(false);

        SceneState(fcE_UI_TUTORIAL_STATE.Start);
        // RunSkill(1) matches slot Skill1. The enemy snapshot is taken after the skill starts, and
        // the skill buttons are locked while it plays.
        fcSingleton<fcUIManager>.Instance.p_battle_ui.RunSkill(1);
        _skill_select.SetActive(false);
        SetEnemyList();
        EnableSkillButton(false);
        _update = true;
    }
    
    void Step2_Update() 
    {
        if (_update == false)
            return;

        CheckNextStep("Step2_CheckDestroyEnemy");
    }

    void Step2_CheckDestroyEnemy()
    {
        p_full_bg.SetActive(false);

        fcSingleton<fcTutorialManager>.Instance.NextStep(Step3, Step3_Update, 1.0f);
    }

    //================================
    // step 3
    void Step3()
    {
        SceneState(fcE_UI_TUTORIAL_STATE.Stop);

        _update = false;

        // EventClick returns the Step3 target object, which Step3_SkillSelect shows once skill 2
        // has been chosen.
        _step_target = fcUIEventButton.EventClick(base.gameObject, _step_3_target, fcE_SOUND_TYPE.Button);
        _step_target.SetActive(false);

        p_full_bg.SetActive(false);

        AddMessage("GT_Tutorial_1_3",
            () =>
            {
                EnableSkillButton(true);

                UnityEngine.GameObject skill_slot_go = fcGameObject.FindChild(_go_skill_list, _step_3_select_skill);
                _skill_select = FocusUI(skill_slot_go, _step_3_select_skill);
                _step_target.SetActive(false);

                p_full_bg.SetActive(true);
            }
        );
    }
    //===================================================
    void Step3_SkillSelect()
    {
        // Choosing skill 2 shows the ground target; the kill check starts only after Step3_Target
        // handles the click on it.
        fcSingleton<fcUIManager>.Instance.p_battle_ui.RunSkill(2);
        EnableSkillButton(false);
        _step_target.SetActive(true);
        _skill_select.SetActive(false);
    }

    void Step3_Target()
    {
        SceneState(fcE_UI_TUTORIAL_STATE.Start);

        fcSingleton<fcBattleManager>.Instance.p_enable_picking = true;
        // Picking is enabled only for this left-click pick at the current mouse position.
        UnityEngine.Vector3 target_pos = fcSingleton<fcBattleManager>.Instance.ProcessPickingLeft(Input.mousePosition);
        fcSingleton<fcBattleManager>.Instance.p_enable_picking = false;

        _step_target.SetActive(false);
        SetEnemyList();
        _update = true;

        p_full_bg.SetActive(false);
    }
    void Step3_Update() 
    {
        if (_update == false)
            return;

        CheckNextStep("Step3_CheckDestroyEnemy");
    }

    void Step3_CheckDestroyEnemy()
    {
        SceneState(fcE_UI_TUTORIAL_STATE.Stop);

        AddMessage("GT_Tutorial_1_4_1",
           () =>
           {
               // Step 4 starts half a second after the message callback runs.
               fcSingleton<fcTutorialManager>.Instance.NextStep(Step4, Step4_Update, 0.5f);
           }
        );
    }

    //================================
    // step 4

    void Step4()
    {
        _update = false;

        p_full_bg.SetActive(true);

        EnableSkillButton(true);
        UnityEngine.GameObject skill_slot_go = fcGameObject.FindChild(_go_skill_list, _step_4_select_skill);
        _skill_select = FocusUI(skill_slot_go, _step_4_select_skill);

        SceneState(fcE_UI_TUTORIAL_STATE.Stop);
    }

    //===================================================
    // skill select
    void Step4_SkillSelect()
    {
        p_full_bg.SetActive(false);

        SceneState(fcE_UI_TUTORIAL_STATE.Start);
        fcSingleton<fcUIManager>.Instance.p_battle_ui.RunSkill(3);
        _skill_select.SetActive(false);
        SetEnemyList();
        EnableSkillButton(false);
        _update = true;

        // Sets the tutorial manager's p_use_key_skill flag once skill 3 has fired.
        fcSingleton<fcTutorialManager>.Instance.p_use_key_skill = true;
    }

    void Step4_Update() 
    {
        if (_update == false)
            return;

        CheckNextStep("Step4_CheckDestroyEnemy");
    }

    void Step4_CheckDestroyEnemy()
    {
        AddMessage("GT_Tutorial_1_4_2",
            () =>
            {
                p_full_bg.SetActive(true);
                EnableSkillButton(true);
                // Sets the auto move toggle back to off before its button is focused for the click
                // that leads to step 5.
                _go_auto_move.GetComponent<UIToggle>().value = false;

                _skill_select = FocusUI(_go_auto_move, _auto_move);
            }
        );

        SceneState(fcE_UI_TUTORIAL_STATE.Stop);
    }


    //================================
    // step 5
    void Step5()
    {
        p_full_bg.SetActive(false);

        SceneState(fcE_UI_TUTORIAL_STATE.Start);

        fcSingleton<fcBattleManager>.Instance.p_enable_picking = true;
        // Restores picking and skill-run targeting for free play and saves the battle options.
        fcSingleton<fcUserConfig>.Instance.p_target_use_skill_run = true;
        SetEnemyList();
        fcSingleton<fcUserConfig>.Instance.SaveBattleOption();

        _update = true;
    }

    void Step5_Update() 
    {
        if (_update == false)
            return;

        // show boss
        if (show_boss == false)
        {
            // A character whose type is MidBoss or higher schedules the boss message one second
            // later.
            foreach (fcCharacter j in fcSingleton<fcBattleManager>.Instance.p_character_list.Values)
            {
                if (j.p_data_character._character_type >= fcE_CHARACTER_TYPE.MidBoss)
                {
                    base.Invoke("Step5_ShowBoss", 1.0f);
                    show_boss = true;
                }
            }
        }

        // When the hero dies, the screen fades out over three seconds, ShowMovie runs, and the
        // chat button returns.
        if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_live == false)
        {
            fcSingleton<fcUIManager>.Instance.p_fade.RunOut(3.0f, ShowMovie);
            _update = false;

            fcSingleton<fcUIManager>.Instance.p_chat.ShowChatButton(true);
        }
    }

    void Step5_ShowBoss()
    {
        AddMessage("GT_Tutorial_1_4_3",
            () =>
            {
                SceneState(fcE_UI_TUTORIAL_STATE.Start);
            }
        );

        // The scene is stopped while the boss message shows; its callback starts it again.
        SceneState(fcE_UI_TUTORIAL_STATE.Stop);
    }

    //================================
    void ShowMovie()
    {
        // Finish is passed as the movie's callback, and SetSkipOn(5) is applied to the movie view.
        fcSingleton<fcUIManager>.Instance.p_movie.Init("movie.bytes", this.Finish, true, false, false);
        fcSingleton<fcUIManager>.Instance.p_movie.SetSkipOn(5);
    }
        

    void Finish()
    {
        // Sends the finish-battle request and then ends this tutorial by its key.
        fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_FinishBattleReq();
        fcSingleton<fcTutorialManager>.Instance.EndTutorial(p_key);
    }
    //================================
}
