/*
 * Shows the end-of-battle result screen, fills it from player, mission and battle singletons, and
 * turns its button clicks into battle requests: finish, restart, next mission, resurrection or
 * observer mode. Init records the level and experience fraction before Show(true) reads them
 * again, so the bar can animate from old to new. Show(true) calls _ShowUI to arrange widgets and
 * pick a button layout, then hands DelayProcess to the opening tween (or calls it directly) to
 * start the level, bonus and gold coroutines. Event_Click ignores clicks until the reward items
 * report p_is_end and debounces them to one per second. Closing reverses the tween into EndAni,
 * which restores music, camera and chat and runs p_on_close once. Mission type and _result_type
 * decide nearly every branch.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Awake leaves the object inactive, so the screen stays hidden until Show(true) activates it, and
/// Start only runs on that first activation.
/// </summary>
public class fcUIB_Result_UI : MonoBehaviour
{
    public fcUIB_Result_UI() { }

    /// <summary>
    /// These names are the child node names searched for under each button layout; Event_Click
    /// compares its argument against the same strings, so a node rename must be matched both here
    /// and in the scene.
    /// </summary>
    const string _reward_notice = "RewardNotice_Label";
    const string _btn_main = "BTN_Main";
    const string _btn_ok = "BTN_Ok";
    const string _btn_giveup = "BTN_Giveup";
    const string _btn_resurrection = "BTN_Resurrection";
    const string _btn_again = "BTN_Again";
    const string _btn_next = "BTN_Next";
    const string _btn_observer_2 = "BTN_Observer_2";
    const string _btn_observer_3 = "BTN_Observer_3";
    /// <summary>
    /// Used both as the node name of the message label and to find _message_object, which
    /// _ShowObserverUI toggles.
    /// </summary>
    const string _message_text = "NoHaveItemMessage";
    GameObject _go_clear_buttons;
    GameObject _go_failed_buttons;
    /// <summary>
    /// Slot i holds the child "Type_(i+1)" of the clear layout, indexed by (int)Result_Button_Type;
    /// slots stay null when that node is missing, and ActiveButton skips null slots.
    /// </summary>
    GameObject[] _go_button_type_clear = new GameObject[(int)Result_Button_Type.count];
    GameObject[] _go_button_type_failed = new GameObject[(int)Result_Button_Type.count];
    /// <summary>
    /// Awake fills only slots 1 and 2 with the two observer buttons; UpdateObserverButtonUI skips
    /// null slots, so slot 0 is never touched.
    /// </summary>
    GameObject[] _go_observer_buttns = new GameObject[(int)Result_Button_Type.count];

    UILabel _hero_level;
    UILabel _hero_kill;
    UILabel _bonus_gold;
    UILabel _guild_point;
    UITexture _result_bg;
    UIProgressBar _hero_exp;
    /// <summary>
    /// The _prev_ pair starts at the values Init captured and is stepped by ComputeValue toward the
    /// _cur_ pair read in Show; exp values are fractions of the level's max exp in the range 0 to
    /// 1.
    /// </summary>
    int _prev_level;
    float _prev_exp;
    int _cur_level;
    float _cur_exp;
    fcEffectObject _eo_grade;
    fcUITween _ts;
    fcUIB_Result_ShowItem _show_item;
    Animator _level_up_ani;
    Callback _on_close;

    fcUITween _tp_bonus_gold;
    fcUITween _tp_bonus_exp;

    fcUIB_Result_LevelUp _level_up_ui;

    /// <summary>
    /// True when the screen is shown in the main scene; _ShowUI then shows grade S instead of the
    /// battle's clear grade.
    /// </summary>
    bool _is_skip_result = false;
    fcE_BATTLEROOM_STATE _result_type;
    GameObject _clear_ui;
    fcCameraControl _battle_camera = null;

    // 관전자
    GameObject _rank_object;
    GameObject _message_object;
    GameObject _back_bg_object;
    GameObject _label_hero_level;
    GameObject _bg;

    UILabel _continue_label;
    /// <summary>
    /// Seconds left on the BattleZone resurrection countdown, decremented in Update while
    /// _is_continue_count is true.
    /// </summary>
    float _continue_count;
    /// <summary>
    /// Set by p_continue_count so the next BattleZone failure starts its countdown from that value
    /// instead of the data default; _ShowUI clears it after one use.
    /// </summary>
    bool _is_set_continue;
    bool _is_continue_count;
    /// <summary>
    /// Set from outside before Show; FirstClearEndlessDungeonReward only shows the first-clear
    /// popup while it is true, and this class never resets it.
    /// </summary>
    bool _is_endlessdungeon_first_clear = false;
    UIToggle _replay_checkbox;

    public Callback p_on_close
    {
        get { return _on_close; }
        set { _on_close = value; }
    }

    /// <summary>
    /// Write-only: presets the next BattleZone countdown, consumed once by _ShowUI.
    /// </summary>
    public float p_continue_count
    {
        set 
        {
            _continue_count = value;
            _is_set_continue = true;
        }
    }

    public bool p_is_endlessdungeon_first_clear
    {
        get { return _is_endlessdungeon_first_clear; }
        set { _is_endlessdungeon_first_clear = value; }
    }

    /// <summary>
    /// Caches every widget by child name and wires the click handlers once; the later methods
    /// dereference most of these fields without null checks, so the scene must contain these nodes.
    /// </summary>
    void Awake()
    {
        // 연출보상
        fcGameObject.FindComponent<fcUIB_Result_ShowItem>(gameObject, "RewardItems", ref _show_item, false);

        fcGameObject.FindComponent<UILabel>(gameObject, "Value_HeroLevel", ref _hero_level, false);
        fcGameObject.FindComponent<UILabel>(gameObject, "Value_HeroKill", ref _hero_kill, false);
        fcGameObject.FindComponent<UILabel>(gameObject, "Value_GoldBonus", ref _bonus_gold, false);
        fcGameObject.FindComponent<UIProgressBar>(gameObject, "Hero_Progress", ref _hero_exp, false);

        _label_hero_level = fcGameObject.FindChild(gameObject, "Label_HeroLevel");
        _bg = fcGameObject.FindChild(gameObject, "BG");

        _go_clear_buttons = fcGameObject.FindChild(gameObject, "ClearButton");
        _go_failed_buttons = fcGameObject.FindChild(gameObject, "FailedButton");

        GameObject go_button;
        // Both layout groups use the same "Type_1", "Type_2", ... node names, so one loop covers
        // the clear and failed layouts for every Result_Button_Type below count.
        for (int i = 0; i < (int)Result_Button_Type.count; ++i)
        {
            string node_name = "Type_" + (i + 1).ToString();

            go_button = fcGameObject.FindChild(_go_clear_buttons, node_name);
            if (go_button != null)
            {
                _go_button_type_clear[i] = go_button;

                // A click handler is wired only for buttons that exist under this layout, so each
                // layout may carry a different subset of buttons.
                if (fcGameObject.FindChild(go_button, _btn_main) != null)
                    fcUIEventButton.EventClick(go_button, gameObject, _btn_main);

                if (fcGameObject.FindChild(go_button, _btn_ok) != null)
                    fcUIEventButton.EventClick(go_button, gameObject, _btn_ok);

                if (fcGameObject.FindChild(go_button, _btn_again) != null)
                    fcUIEventButton.EventClick(go_button, gameObject, _btn_again);

                if (fcGameObject.FindChild(go_button, _btn_next) != null)
                    fcUIEventButton.EventClick(go_button, gameObject, _btn_next);
            }

            go_button = fcGameObject.FindChild(_go_failed_buttons, node_name);
            if (go_button != null)
            {
                // Failed layouts carry main, give-up and resurrection buttons; their observer
                // buttons are wired separately after the loop.
                _go_button_type_failed[i] = go_button;
                
                if (fcGameObject.FindChild(go_button, _btn_main) != null)
                    fcUIEventButton.EventClick(go_button, gameObject, _btn_main);

                if (fcGameObject.FindChild(go_button, _btn_giveup) != null)
                    fcUIEventButton.EventClick(go_button, gameObject, _btn_giveup);

                if (fcGameObject.FindChild(go_button, _btn_resurrection) != null)
                    fcUIEventButton.EventClick(go_button, gameObject, _btn_resurrection);
            }
        }
        // 관전자 버튼.
        _go_observer_buttns[1] = fcUIEventButton.EventClick(_go_failed_buttons, gameObject, _btn_observer_2);
        // The observer buttons are searched from the failed-button root, so each one is found in
        // whichever Type layout contains it; storing them lets UpdateObserverButtonUI show or hide
        // them later.
        _go_observer_buttns[2] = fcUIEventButton.EventClick(_go_failed_buttons, gameObject, _btn_observer_3);

        fcGameObject.FindComponent<fcUITween>(gameObject, "UI", ref _ts, true);
        fcGameObject.FindComponent<Animator>(gameObject, "LevelUp_Ani", ref _level_up_ani, false);

        fcGameObject.FindComponent<fcUITween>(gameObject, "Value_GoldBonus", ref _tp_bonus_gold, true);
        // The bonus popups start disabled and are only played by _exp_update and _gold_update
        // through Forward and Reverse.
        _tp_bonus_gold.p_enable = false;

        fcGameObject.FindComponent<fcUITween>(gameObject, "Value_ExpBonus", ref _tp_bonus_exp, true);
        _tp_bonus_exp.p_enable = false;

        fcGameObject.FindComponent<fcUIB_Result_LevelUp>(gameObject, "LevelupNotify", ref _level_up_ui, false);
        fcGameObject.FindComponent<UITexture>(gameObject, "ResultBG", ref _result_bg, false);

        _clear_ui = fcGameObject.FindChild(gameObject, "ClearUI");
        _rank_object = fcGameObject.FindChild(gameObject, "Rank");
        _message_object = fcGameObject.FindChild(gameObject, _message_text);
        _back_bg_object = fcGameObject.FindChild(gameObject, "BlackBG");

        fcGameObject.FindComponent<UILabel>(gameObject, "ContinueCount", ref _continue_label, false);
        fcGameObject.FindComponent<UIToggle>(gameObject, "ReplayCheckBox", ref _replay_checkbox, false);
        // Hidden by default; _ShowUI shows it only when the clear screen offers automatic replay.
        _replay_checkbox.gameObject.SetActive(false);

        // Deactivating at the end of Awake keeps the result screen out of view until Show(true).
        gameObject.SetActive(false);
    }

    void Start()
    {
        // Runs on the first frame the object is active, i.e. on the first Show(true), so the
        // captions are set before the first result is displayed.
        ResetLabel();
    }

    // 이전의 EXP/LEVEL을 체크한다.
    public void Init()
    {
        // Hero level and hero exp are used while the hero is below the max hero level or the
        // PlayerSkill content is off; otherwise the account level is used. ResetLabel and Show
        // repeat this test, so all three must stay in step or the caption and the bar will
        // describe different levels.
        if ((fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level < fcSingleton<fcDataManager>.Instance._other_data._max_hero_level) || (fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.PlayerSkill) == false))
        {
            _prev_level = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level;
            // Exp becomes a fraction of the level's max, e.g. 300 of 1200 gives 0.25; a max of
            // zero gives 0 so the float division never yields infinity or NaN.
            if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_max_exp > 0)
                _prev_exp = (float)fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_exp / fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_max_exp;
            else
                _prev_exp = 0.0f;
        }
        else
        {
            _prev_level = fcSingleton<fcPlayerInfo>.Instance.p_base_info.p_level;

            // Below the account level cap the bar shows the real fraction; at or above it the
            // level is clamped to the cap and the bar is shown full.
            if (_prev_level < fcSingleton<fcDataManager>.Instance._other_data._max_player_level)
            {
                if (fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_max_exp > 0)
                    _prev_exp = (float)fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_exp / fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_max_exp;
                else
                    _prev_exp = 0.0f;
            }
            else
            {
                _prev_level = fcSingleton<fcDataManager>.Instance._other_data._max_player_level;
                _prev_exp = 1.0f;
            }
        }
        // Remembered for _ShowUI, which uses it to show a fixed S grade in the main scene.
        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene)
            _is_skip_result = true;
        else
            _is_skip_result = false;
    }

    /// <summary>
    /// Sets the localized captions of the screen and of every button in both layouts; button texts
    /// that do not exist in a layout are simply not found.
    /// </summary>
    public void ResetLabel()
    {
        string level_key = "GT_Clear_Player_Level";
        // The same hero-or-account test as Init decides whether the caption reads as hero level or
        // player level.
        if ((fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level < fcSingleton<fcDataManager>.Instance._other_data._max_hero_level) || (fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.PlayerSkill) == false))
        {
            level_key = "GT_Clear_Level";            
        }
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_HeroLevel", level_key);
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Gold", "GT_Get_Gold");
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_ClearTime", "GT_Clear_PlayTime");
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_GuildPoint", "GT_Guild_GuildPoint");
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Replay", "GT_Mission_Restart");

        GameObject go_button;
        for (int i = 0; i < (int)Result_Button_Type.count; ++i)
        {
            string node_name = "Type_" + (i + 1).ToString();

            go_button = fcGameObject.FindChild(_go_clear_buttons, node_name);
            if (go_button != null)
            {
                fcSingleton<fcUIManager>.Instance.SetUILabelButton(go_button, _btn_ok, "GT_OK");
                fcSingleton<fcUIManager>.Instance.SetUILabelButton(go_button, _btn_again, "GT_Again");
                fcSingleton<fcUIManager>.Instance.SetUILabelButton(go_button, _btn_main, "GT_Faild_Quit");
                fcSingleton<fcUIManager>.Instance.SetUILabelButton(go_button, _btn_next, "GT_Next_Mission");
            }

            go_button = fcGameObject.FindChild(_go_failed_buttons, node_name);
            if (go_button != null)
            {
                fcSingleton<fcUIManager>.Instance.SetUILabelButton(go_button, _btn_giveup, "GT_Faild_GiveUp");
                fcSingleton<fcUIManager>.Instance.SetUILabelButton(go_button, _btn_observer_3, "GT_Observer");
                fcSingleton<fcUIManager>.Instance.SetUILabelButton(go_button, _btn_main, "GT_Faild_Quit");
                fcSingleton<fcUIManager>.Instance.SetUILabelButton(go_button, _btn_observer_2, "GT_Observer");
            }
        }

        // BattleZone overrides the level caption with a kill-score caption, matching _ShowUI which
        // shows the kill count in place of the level.
        if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.BattleZone)
        {
            fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_HeroLevel", "GT_Battle_Zone_Score_Kill");
        }
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_RewardTitle", "GT_Clear_Reward");
        // Clears the gold bonus label; the main gold value is reset separately in _ShowUI.
        _bonus_gold.text = "0";
    }

    void OnDisable()
    {
    }

    // 초기화
    public void Show(bool show, fcE_BATTLEROOM_STATE result_type = fcE_BATTLEROOM_STATE.GameClear )
    {
        // Show(true) prepares and opens the screen; Show(false) skips the closing tween and goes
        // straight to EndAni.
        if (show)
        {
            // 점수 이팩트가 표시되어 있다면 삭제
            if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null && fcSingleton<fcUIManager>.Instance.p_battle_ui.p_score_effect != null && result_type != fcE_BATTLEROOM_STATE.GameOver)
                Destroy(fcSingleton<fcUIManager>.Instance.p_battle_ui.p_score_effect.gameObject);

            // Stored before _ShowUI runs because ActiveButton, DelayProcess and ShowRewardItem
            // read _result_type rather than the parameter.
            _result_type = result_type;
            
            // Every playing sound is stopped first so only the result sound is heard.
            fcSingleton<fcSoundManager>.Instance.RemoveAll();

            // A clear loads the "Result" background texture and hides the battle UI; every other
            // result type hides the background and the clear widgets.
            if (result_type == fcE_BATTLEROOM_STATE.GameClear)
            {
                fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.ResultUI_Victory);
                fcSingleton<fcUIManager>.Instance.CreateTexture(_result_bg, "Result", fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
                _result_bg.gameObject.SetActive(true);
                _clear_ui.SetActive(true);

                if(fcSingleton<fcUIManager>.Instance.p_battle_ui != null)
                    fcSingleton<fcUIManager>.Instance.p_battle_ui.HideUI();
            }
            else
            {
                if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type != fcE_MISSION_TYPE.Raid)
                    fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.ResultUI_Failed);
                else
                    fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.ResultUI_Failed, true);

                _result_bg.gameObject.SetActive(false);
                _clear_ui.SetActive(false);
            }
            
            // The level-up widgets start hidden; DelayProcess reveals them only if the level went
            // up.
            _level_up_ani.gameObject.SetActive(false);
            _level_up_ui.Show(false);
            gameObject.SetActive(true);

            // _ShowUI returns false for BattleZone and GuildMatch, so for those modes the current
            // level and exp are not read and the bar is not reset here.
            if (_ShowUI(result_type))
            {
                // Same hero-or-account test as Init; the bar colour tells which one is shown,
                // green for hero exp and blue for account exp.
                if ((fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level < fcSingleton<fcDataManager>.Instance._other_data._max_hero_level) || (fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.PlayerSkill) == false))
                {
                    _cur_level = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level;
                    if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_max_exp > 0)
                        _cur_exp = (float)fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_exp / fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_max_exp;
                    else
                        _cur_exp = 0.0f;

                    // Colour channels are in the range 0 to 1, so 255/255 is full green and 32/255
                    // a small blue tint.
                    _hero_exp.foregroundWidget.color = new Color(0, 255.0f / 255.0f, 32.0f / 255.0f); // 영웅 경험치 색상
                }
                else
                {
                    // Tested against _prev_level from Init: if the account was already at the cap,
                    // the current level is also taken as the cap with a full bar, so no animation
                    // occurs.
                    if (_prev_level < fcSingleton<fcDataManager>.Instance._other_data._max_player_level)
                    {
                        _cur_level = fcSingleton<fcPlayerInfo>.Instance.p_base_info.p_level;
                        if (fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_max_exp > 0)
                            _cur_exp = (float)fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_exp / fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_max_exp;
                        else
                            _cur_exp = 0.0f;
                    }
                    else
                    {
                        _cur_level = fcSingleton<fcDataManager>.Instance._other_data._max_player_level;
                        _cur_exp = 1.0f;
                    }

                    _hero_exp.foregroundWidget.color = new Color(0, 192.0f / 255.0f, 255.0f / 255.0f);  // 유저 경험치 색상
                }
                // The bar first shows the previous values; _update later steps it up to _cur_level
                // and _cur_exp.
                SetValue(_hero_level, _prev_level, _hero_exp, _prev_exp);
            }

            // DelayProcess is handed to the opening tween; without a tween it runs at once.
            if (_ts != null)
                _ts.Forward(DelayProcess);
            else
                DelayProcess();
        }
        else
        {
            // Show(false) closes without the reverse tween and without sending any request.
            EndAni();   
        }
    }

    /// <summary>
    /// Final teardown shared by every close path: stops sounds, resumes the scene music, hides the
    /// screen, fires p_on_close and hides any leftover popups.
    /// </summary>
    void EndAni()
    {
        fcSingleton<fcSoundManager>.Instance.RemoveAll();

        // BGM플레이
        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene)
        {
            fcSingleton<fcSoundManager>.Instance.PlayMainSound();
        }
        else if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.BattleScene)
        {
            // In the battle scene the stage music resumes and, when a battle camera is set, it is
            // bound back to the player's hero.
            fcSingleton<fcStageManager>.Instance.PlayBGM();

            // 전투씬에 카메라에 주인공을 바인딩 해 준다.
            if (_battle_camera != null)
                _battle_camera.SetPlayer(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.m_GameObject);
        }

        // The screen is hidden before the callback runs, so the callback sees it closed.
        gameObject.SetActive(false);

        // The callback is run once and then cleared, so a later close does not repeat it; a
        // callback assigned from inside it is cleared as well.
        if (p_on_close != null)
        {
            p_on_close();
            p_on_close = null;
        }
        // The shown reward items are cleared so the next Show starts empty.
        _show_item.Clear();

        // 팝업이 볼 경우 숨긴다.
        if (fcSingleton<fcUIManager>.Instance.p_reward_popup.p_is_show)
            fcSingleton<fcUIManager>.Instance.p_reward_popup.Hide();

        // 대화상자가 볼 경우 숨긴다.
        if (fcSingleton<fcUIManager>.Instance.p_talk_box.p_is_show)
            fcSingleton<fcUIManager>.Instance.p_talk_box.Hide();

        // 아이템 정보가 있을경우 숨긴다.
        if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null && fcSingleton<fcUIManager>.Instance.p_battle_ui.p_drop_item_info != null && fcSingleton<fcUIManager>.Instance.p_battle_ui.p_drop_item_info.p_is_show)
            fcSingleton<fcUIManager>.Instance.p_battle_ui.p_drop_item_info.Show(false);

        // Refreshes the stage EXP bar so it reflects the experience gained in the battle.
        if(fcSingleton<fcUIManager>.Instance.p_stage_ui != null)
            fcSingleton<fcUIManager>.Instance.p_stage_ui.UpdateEXPBar();

        // The chat button is always shown again after closing, whatever DelayProcess set.
        fcSingleton<fcUIManager>.Instance.p_chat.ShowChatButton(true);
    }

    /// <summary>
    /// Runs after the opening tween and starts the animated parts of the screen; the order of
    /// coroutines here defines what the player sees first.
    /// </summary>
    void DelayProcess()
    {
        // BattleZone shows kills instead of a level, so the level bar and exp bonus animations are
        // skipped.
        if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type != fcE_MISSION_TYPE.BattleZone)
        {
            StartCoroutine(_update());

            // The exp bonus popups only appear when no level-up happened; a level-up shows the
            // level-up notice instead.
            if (_prev_level == _cur_level)
                StartCoroutine(_exp_update());
        }

        // Gold only counts up on a clear; failed results keep the "0" set in _ShowUI.
        if (_result_type == fcE_BATTLEROOM_STATE.GameClear)
            StartCoroutine(_gold_update());

        // On a level-up the notice and animation play first and the reward items are delayed by 2
        // seconds; Invoke finds ShowRewardItem by its name string, so renaming that method breaks
        // the delay silently.
        if (_cur_level > _prev_level)
        {
            _level_up_ui.Show(true);
            _level_up_ani.gameObject.SetActive(true);
            _level_up_ani.Play("LevelUp_Ani");
            Invoke("ShowRewardItem", 2.0f);
        }
        else
        {
            ShowRewardItem();
        }

        // Chat and macro chat are offered only on a non-clear result.
        bool active_chat_button = _result_type == fcE_BATTLEROOM_STATE.GameClear ? false : true;
        fcSingleton<fcUIManager>.Instance.p_chat.ShowChatButton(active_chat_button);
        fcSingleton<fcUIManager>.Instance.p_chat.ShowMacroChat(active_chat_button);
    }

    /// <summary>
    /// On a clear this starts the reward item display and, if present, shows the mission
    /// first-clear reward once. On any other result it marks the item display ended, which is what
    /// lets Event_Click accept button presses.
    /// </summary>
    void ShowRewardItem()
    {
        if (_result_type == fcE_BATTLEROOM_STATE.GameClear)
        {
            _show_item.Show(true);

            // 미션 최초 보상이 있을경우 
            if (fcSingleton<fcBattleManager>.Instance.p_mission_first_clear_reward != null)
            {
                fcSingleton<fcUIManager>.Instance.p_reward_popup.Show(fcSingleton<fcBattleManager>.Instance.p_mission_first_clear_reward, null);
                // Cleared after showing so the first-clear popup cannot appear again on a later
                // result screen.
                fcSingleton<fcBattleManager>.Instance.p_mission_first_clear_reward = null;
            }
        }
        else
        {
            _show_item.p_is_end = true;
        }
    }

    /// <summary>
    /// Arranges the screen for the given result: visible widgets, clear time, kill count, grade,
    /// messages and which button layout is active. Returns false when level and exp should not be
    /// shown or animated.
    /// </summary>
    bool _ShowUI(fcE_BATTLEROOM_STATE result_type)
    {
        bool result = true;
        bool is_clear = (result_type == fcE_BATTLEROOM_STATE.GameClear);

        // The observer UI parts are reset to visible because an earlier observer click may have
        // hidden them.
        _ShowObserverUI(true);
        // The countdown is switched off here and only re-enabled by the BattleZone failure branch.
        _continue_label.gameObject.SetActive(false);
        _is_continue_count = false;

        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "Clear", is_clear);
        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "ClearSpr", is_clear);
        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "Dead", !is_clear);
        // The gold total starts at "0"; _gold_update counts it up afterwards.
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Value_Gold", "0", false);

        // 클리어 시간
        if ((fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.Normal) ||
            (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.DailyDungeon) ||
            (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.Raid) ||
            (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.Treasure) ||
            (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.EndlessDungeon))
        {
            // Play time is truncated to whole seconds and shown as mm:ss, e.g. 125 gives 2 and 5,
            // "02:05"; minutes are not capped, so 3725 seconds shows "62:05". A missing battle UI
            // or zero time shows "00:00".
            int play_time = 0;
            if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null)
                play_time = (int)fcSingleton<fcUIManager>.Instance.p_battle_ui.p_normal_play_time;

            if (play_time > 0)
            {
                int min = play_time / 60;
                int sec = play_time % 60;

                fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Value_ClearTime", min.ToString("00") + ":" + sec.ToString("00"), false);
            }
            else
            {
                fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Value_ClearTime", "00:00", false);
            }
        }
        else
        {
            // Mission types without a clear time hide both the caption and the value.
            GameObject o = fcGameObject.FindChild(gameObject, "Value_ClearTime");
            if (o != null)
                o.SetActive(false);

            GameObject o2 = fcGameObject.FindChild(gameObject, "Label_ClearTime");
            if (o2 != null)
                o2.SetActive(false);
        }

        // The kill label is hidden by default and only shown for BattleZone and GuildMatch.
        _hero_kill.gameObject.SetActive(false);
        if ((fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.BattleZone) ||
            (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.GuildMatch))
        {
            _hero_level.gameObject.SetActive(false);
            _hero_exp.gameObject.SetActive(false);

            _hero_kill.gameObject.SetActive(true);
            _hero_kill.text = "0";

            // The score is looked up by the hero's battle uid; when no score is found the label
            // keeps "0".
            fcBattleZoneScoreInfo find_score = fcSingleton<fcBattleManager>.Instance.GetFindScore(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_battle_uid);
            if (find_score != null)
                _hero_kill.text = find_score._kill.ToString();

            result = false; // 레벨업 체크 안함.
        }

        if (is_clear)
        {
            // Only acts for an endless dungeon flagged as a first clear.
            FirstClearEndlessDungeonReward();

            // Guild points are shown only when the player belongs to a guild (guild number above
            // 0); otherwise 0 is shown.
            int guild_point = (fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no > 0) ? fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._guild_point : 0;
            fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Value_GuildPoint", fcSingleton<fcGameText>.Instance.GetNumberComma(guild_point), false);
            fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, _reward_notice, string.Empty, false);

            // 배틀씬에서는 자동진행이면 바로 나간다.
            UISprite sprite = null;
            // The ClearSpr sprite is used below without a null check, so it must exist in every
            // scene this screen is used in.
            fcGameObject.FindComponent<UISprite>(gameObject, "ClearSpr", ref sprite, false);
            // In the battle scene, if the auto-replay tutorial is not completed or the mission
            // cannot auto-restart, only layout One is offered. Otherwise layout Tree is used when
            // a next mission can be started, else layout Two.
            if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.BattleScene
                && (!fcSingleton<fcTutorialManager>.Instance.IsComplete(fcSingleton<fcDataManager>.Instance._other_data._auto_replay_open_tutorial_key)
                || !fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data.IsMissionAutoRestart()))
            {
                ActiveButton(Result_Button_Type.One);

                if (fcSingleton<fcUserConfig>.Instance._option_info._battle_end_alarm)
                    Handheld.Vibrate();
            }
            else
            {
                if (IsNextMission())
                {
                    ActiveButton(Result_Button_Type.Tree);
                }
                else
                {
                    ActiveButton(Result_Button_Type.Two);
                }

                // The replay checkbox appears only when the battle UI exists, the mission can
                // auto-restart and the auto-replay tutorial is complete; its value comes from the
                // saved per-sub-mission setting.
                if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null && fcSingleton<fcUIManager>.Instance.p_battle_ui.p_battle_ui != null
                    && fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data.IsMissionAutoRestart()
                    && fcSingleton<fcTutorialManager>.Instance.IsComplete(fcSingleton<fcDataManager>.Instance._other_data._auto_replay_open_tutorial_key))
                {
                    _replay_checkbox.gameObject.SetActive(true);
                    _replay_checkbox.value = fcSingleton<fcUserConfig>.Instance.GetMissionAutoRestart(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._sub_mission_type);

                    // AgainPlay(false) runs every restart check without sending anything; only
                    // when those pass, the saved setting is on and replay is active does a
                    // 3-second timed box offer a restart, whose confirm calls AgainPlay() to send
                    // it. A failed check shows its own message box.
                    if (_replay_checkbox.value && fcSingleton<fcUIManager>.Instance.p_battle_ui.p_battle_ui.p_is_replay_active && AgainPlay(false))
                    {
                        // 재시도 메세지 박스
                        fcSingleton<fcUIManager>.Instance.p_time_box.p_second = 3;
                        fcSingleton<fcUIManager>.Instance.p_time_box.ShowMessageFromGameText("GT_Mission_Restart_Desc", fcE_MESSAGE_BOX_TYPE.CANCEL, delegate(fcE_MESSAGE_BOX_CONFIRM_TYPE eType) {
                                if (eType == fcE_MESSAGE_BOX_CONFIRM_TYPE.CONFIRM)
                                    AgainPlay();
                        });
                    }
                    else if (fcSingleton<fcUserConfig>.Instance._option_info._battle_end_alarm)
                        Handheld.Vibrate();
                }
            }

            // Any grade effect from an earlier result is destroyed first so effects do not stack
            // across shows.
            if (_eo_grade != null)
            {
                Destroy(_eo_grade.gameObject);
                _eo_grade = null;
            }

            // Normal missions show the battle's clear grade, or S in the main scene; other mission
            // types show a fixed finish sprite and hide the Clear object.
            if( fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.Normal)
            {
                fcE_MISSION_CLEAR_GRADE grade = fcE_MISSION_CLEAR_GRADE.S;
                if( _is_skip_result == false )
                    grade = fcSingleton<fcBattleManager>.Instance.p_clear_grade;

                sprite.spriteName = fcSingleton<fcUIManager>.Instance.GetGradeName(grade);
                _eo_grade = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.UIMissionGrade, sprite.gameObject, 1000);
            }
            else
            {
                sprite.spriteName = "GoblinFinish";
                _eo_grade = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.UIMissionFinish, sprite.gameObject, 1000);

                fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "Clear", false);
            }

            // The sprite name just changed, so the sprite is resized to the new image's native
            // size.
            sprite.MakePixelPerfect();

            if (fcSingleton<fcPlayerInfo>.Instance.p_drop_item_list.Count == 0)
            {
                // SetText writes into the shared static fcGameText.p_temp_text, which the next
                // call reads; the Replace calls below use the same buffer, so nothing may
                // overwrite it between writing and reading.
                fcGameText.SetText("GT_No_Have_Item");
                fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, _message_text, fcGameText.p_temp_text, false);
            }
            else
            {
                fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, _message_text, string.Empty, false);
            }
        }
        else
        {
            // Any non-clear result: the layout depends on the result type, the mission type and
            // whether the player may resurrect.
            bool b_resurrection = fcSingleton<fcPlayerInfo>.Instance.IsResurrection();
            string message = string.Empty;
            string reward_notice = string.Empty;

            // A timeout always gets the single-button layout, whatever the mission type.
            if (result_type == fcE_BATTLEROOM_STATE.TimeOver)
            {
                // 전장에서 타임오버
                ActiveButton(Result_Button_Type.One);

                if (fcSingleton<fcUserConfig>.Instance._option_info._battle_end_alarm)
                    Handheld.Vibrate();
            }
            else
            {
                // With resurrection available, Normal, Raid, TrainingZone and BattleZone use
                // layout Tree; without it Normal uses One and the other three use Two. Any other
                // mission type always uses One.
                if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.Normal)
                {
                    if (b_resurrection)
                        ActiveButton(Result_Button_Type.Tree);
                    else
                        ActiveButton(Result_Button_Type.One);
                }
                else if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.Raid)
                {
                    if (b_resurrection)
                        ActiveButton(Result_Button_Type.Tree);
                    else
                        ActiveButton(Result_Button_Type.Two);
                }
                else if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.TrainingZone)
                {
                    if (b_resurrection)
                        ActiveButton(Result_Button_Type.Tree);
                    else
                        ActiveButton(Result_Button_Type.Two);
                }
                else if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.BattleZone)
                {
                    if (b_resurrection)
                        ActiveButton(Result_Button_Type.Tree);
                    else
                        ActiveButton(Result_Button_Type.Two);
                }
                else
                {
                    ActiveButton(Result_Button_Type.One);
                }
            }

            // Prepares the resurrection button text and icon; the button itself lives in the Tree
            // failed layout.
            if (b_resurrection)
            {
                // Icon_04에서 ReviveTicket으로 바꿈
                UISprite sprite_revive_icon = null;
                GameObject go = fcGameObject.FindChild(_go_button_type_failed[(int)Result_Button_Type.Tree], "Icon");
                if( go != null )
                    sprite_revive_icon = go.GetComponent<UISprite>();

                // Outside BattleZone, owned resurrection tickets take priority: the text shows the
                // ticket count and the icon becomes the ticket. Note this reads the battle
                // manager's mission data, not p_select_mission_data.
                if( fcSingleton<fcBattleManager>.Instance._mission_data._mission_type != fcE_MISSION_TYPE.BattleZone
                    && fcSingleton<fcPlayerInfo>.Instance.FindItemCount(fcE_ITEM_GAMEPOINT_TYPE.NormalResurrection) > 0)
                {
                    fcGameText.Replace("GT_Faild_Revive_Vip", "{Value}", fcSingleton<fcPlayerInfo>.Instance.FindItemCount(fcE_ITEM_GAMEPOINT_TYPE.NormalResurrection).ToString());

                    if( sprite_revive_icon != null)
                    {
                        sprite_revive_icon.spriteName = "ReviveTicket";
                        sprite_revive_icon.MakePixelPerfect();
                    }
                }
                else
                {
                    // Without tickets the text shows the carat cost. BattleZone and
                    // GuildBattleZone use their own cost, but owned BattleZone tickets replace it,
                    // e.g. 2 tickets give the ticket text with value 2 and the second ticket icon.
                    string text_string = "GT_Faild_Revive";
                    string icon_str = "Icon_04";
                    int resurrection_cost = fcSingleton<fcDataManager>.Instance._other_data._resurrection_cost;
                    if (fcSingleton<fcBattleManager>.Instance._mission_data._sub_mission_type == fcE_SUB_MISSION_TYPE.BattleZone || fcSingleton<fcBattleManager>.Instance._mission_data._sub_mission_type == fcE_SUB_MISSION_TYPE.GuildBattleZone)
                    {
                        resurrection_cost = fcSingleton<fcDataManager>.Instance._other_data._resurrection_cost_in_battlezone;
                        int v = fcSingleton<fcPlayerInfo>.Instance.FindItemCount(fcE_ITEM_GAMEPOINT_TYPE.BattlezoneResurrection);
                        if (v > 0)
                        {
                            icon_str = "ReviveTicket2";
                            text_string = "GT_Faild_Revive_Vip";
                            resurrection_cost = v;
                        }
                    }

                    // The resulting text stays in fcGameText.p_temp_text and is applied to the
                    // resurrection button at the end of this method.
                    fcGameText.Replace(text_string, "{Value}", resurrection_cost.ToString());
                    if (sprite_revive_icon != null)
                    {
                        sprite_revive_icon.spriteName = icon_str;
                        sprite_revive_icon.MakePixelPerfect();
                    }
                }

                // Mission types not listed here get no extra message or reward notice.
                switch (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type)            
                {
                    case fcE_MISSION_TYPE.Normal:
                    case fcE_MISSION_TYPE.Raid:
                        if (b_resurrection)
                            message += fcSingleton<fcGameText>.Instance.GetText("GT_Failed_Desc_Resurrection", true);
                        else
                            message += fcSingleton<fcGameText>.Instance.GetText("GT_Failed_Desc", true);
                        reward_notice += fcSingleton<fcGameText>.Instance.GetText("GT_Mission_Reward_Notice", true);
                        break;
                    case fcE_MISSION_TYPE.BattleZone:
                        message += fcSingleton<fcGameText>.Instance.GetText("GT_Is_Resurrection", true);

                        // The countdown starts from a value preset through p_continue_count when
                        // there is one, otherwise from the data default; the preset is used once.
                        if (!_is_set_continue)
                            _continue_count = fcSingleton<fcDataManager>.Instance._other_data._battlezone_resurrection_time;
                        else
                            _is_set_continue = false;
                        
                        _continue_label.gameObject.SetActive(true);
                        _is_continue_count = true;
                        
                        // With auto-resurrection enabled for this sub-mission type, a coroutine
                        // presses the resurrection button after 0.3 seconds instead of vibrating.
                        if (fcSingleton<fcUserConfig>.Instance.GetAutoResurrection(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._sub_mission_type))
                            StartCoroutine(_auto_resurrection_update());
                        else if (fcSingleton<fcUserConfig>.Instance._option_info._battle_end_alarm)
                            Handheld.Vibrate();
                        break;
                }

                // BattleZone handles its own vibration in the switch above, so it is excluded
                // here.
                if ((fcSingleton<fcUserConfig>.Instance._option_info._battle_end_alarm) && fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type != fcE_MISSION_TYPE.BattleZone)
                    Handheld.Vibrate();
            }
            else
            {
                // Without resurrection only the failure message is shown and the reward notice
                // stays empty.
                message = fcSingleton<fcGameText>.Instance.GetText("GT_No_Have_Item_Mission_Failed", true);
            }

            // A GuildBattleZone timeout always ends without a countdown and with the failure
            // message, overriding what the branches above set.
            if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._sub_mission_type == fcE_SUB_MISSION_TYPE.GuildBattleZone && result_type == fcE_BATTLEROOM_STATE.TimeOver)
            {
                _continue_label.gameObject.SetActive(false);
                _is_continue_count = false;

                message = fcSingleton<fcGameText>.Instance.GetText("GT_No_Have_Item_Mission_Failed", true);
            }
            fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, _message_text, message, false);
            fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, _reward_notice, reward_notice, false);
            // Labels the resurrection button with whatever text fcGameText.p_temp_text holds at
            // this point.
            fcSingleton<fcUIManager>.Instance.SetUILabelButton(_go_failed_buttons, _btn_resurrection, fcGameText.p_temp_text, false);  
        }

        return result;
    }

    // 사용하는 막대만 보여주자.
    public void ActiveButton(Result_Button_Type button_type)
    {
        // Shows the clear group on a clear and the failed group otherwise, then activates only the
        // requested Type inside it.
        bool is_clear = (_result_type == fcE_BATTLEROOM_STATE.GameClear);

        _go_clear_buttons.SetActive(is_clear);
        _go_failed_buttons.SetActive((is_clear == false));

        GameObject[] button_array = (is_clear == true) ? _go_button_type_clear : _go_button_type_failed;
        // Enum.GetValues includes count, which is skipped because it only sizes the arrays;
        // layouts missing a Type node have null slots and are skipped too.
        foreach (Result_Button_Type type in System.Enum.GetValues(typeof(Result_Button_Type)))
        {
            if (type == Result_Button_Type.count || button_array[(int)type] == null)
                continue;

            if (type == button_type)
                button_array[(int)type].SetActive(true);
            else
                button_array[(int)type].SetActive(false);
        }

        // Failed layouts Two and Tree contain observer buttons, so their visibility is refreshed
        // after the layout changes.
        if( !is_clear )
        {
            if (button_type == Result_Button_Type.Two || button_type == Result_Button_Type.Tree)
            {
                UpdateObserverButtonUI();
            }
        }
    }

    /// <summary>
    /// Tick stamp of the last accepted click, used for the one-second debounce.
    /// </summary>
    long _click_time = 0;
    /// <summary>
    /// Handles every button on the screen; the name is one of the button constants registered in
    /// Awake.
    /// </summary>
    void Event_Click(string name)
    {
        // 연출이 끝나지 전에는 넘어가질 않는다.
        if (_show_item.p_is_end == false)
            return;

        // 버튼 연타 체크.
        if ((System.DateTime.Now.Ticks - _click_time) < 10000000L)
            return;
        // Ticks are 100-nanosecond units, so the check just above rejects a second click within
        // 10,000,000 ticks, one second; the stamp is only updated once a click passes both gates.
        _click_time = System.DateTime.Now.Ticks;

        // Saves the replay checkbox only when it is visible and differs from the stored setting,
        // before any button action runs.
        if(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data != null && _replay_checkbox.value != fcSingleton<fcUserConfig>.Instance.GetMissionAutoRestart(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._sub_mission_type) && _replay_checkbox.gameObject.activeSelf)
            fcSingleton<fcUserConfig>.Instance.SaveMissionAutoRestart(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._sub_mission_type, _replay_checkbox.value);

        // OK, main and give-up ask the server to finish the battle in the battle scene, then fall
        // through to close the screen.
        if( name == _btn_ok || name == _btn_main || name == _btn_giveup)
        {
            if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.BattleScene)
                fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_FinishBattleReq();
        }
        else if( name == _btn_again )
        {
            // Again closes the screen only when AgainPlay accepted the restart; failed checks
            // leave it open behind their message box.
            if (AgainPlay() == false)
                return;
        }
        else if( name == _btn_next)
        {
            // Next never closes the screen here; NextMission either sends the start request or
            // shows an error.
            NextMission();
            return;
        }        
        else if( name == _btn_resurrection )
        {
            // The cost rules mirror the text built in _ShowUI: BattleZone tickets make a
            // BattleZone resurrection free, and outside BattleZone normal tickets make it free.
            if (fcSingleton<fcPlayerInfo>.Instance.IsResurrection())
            {
                int resurrection_cost = fcSingleton<fcDataManager>.Instance._other_data._resurrection_cost;

                if (fcSingleton<fcBattleManager>.Instance._mission_data._sub_mission_type == fcE_SUB_MISSION_TYPE.BattleZone || fcSingleton<fcBattleManager>.Instance._mission_data._sub_mission_type == fcE_SUB_MISSION_TYPE.GuildBattleZone)
                {
                    resurrection_cost = fcSingleton<fcDataManager>.Instance._other_data._resurrection_cost_in_battlezone;
                    int v = fcSingleton<fcPlayerInfo>.Instance.FindItemCount(fcE_ITEM_GAMEPOINT_TYPE.BattlezoneResurrection);
                    if (v > 0)
                    {
                        resurrection_cost = 0;
                    }
                }

                if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type != fcE_MISSION_TYPE.BattleZone)
                {
                    if (0 < fcSingleton<fcPlayerInfo>.Instance.FindItemCount(fcE_ITEM_GAMEPOINT_TYPE.NormalResurrection))
                        resurrection_cost = 0;
                }

                // Too few carats shows a message and keeps the screen open, so the player can
                // choose another button.
                if (fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_carat < resurrection_cost )
                {
                    fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Resurrection_Empty_Cash", fcE_MESSAGE_BOX_TYPE.OK);
                    return;
                }

                // After the request is sent, control falls through and the screen closes.
                fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_ResurrectionReq();                
            }
        }
        else if( name == _btn_observer_2 || name == _btn_observer_3)
        {
            // 부활하기 취소 후 관전자 모드로 돌입
            if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null)
            {
                // Clearing the observer party and hiding the score widgets switches to observer
                // mode; the screen itself stays open.
                fcSingleton<fcUIManager>.Instance.p_battle_ui.SetObserverParty(null);
                _ShowObserverUI(false);
            }
            return;
        }

        // The closing tween only runs while the object is active; if it is already inactive,
        // EndAni is not called at all.
        if( _ts != null )
        {
            if( gameObject.activeSelf )
                _ts.Reverse(EndAni);            
        }
        else
            EndAni();
    }

    /// <summary>
    /// Schedules AgainPlay after the given delay through the coroutine helper.
    /// </summary>
    public void AgainPlayDealy(float time)
    {
        fcCoroutineUtilities.SetCoroutine(time, _AgainPlayDelay);
    }

    void _AgainPlayDelay()
    {
        AgainPlay();
    }

    /// <summary>
    /// Checks whether the same mission can start again and, when is_send is true, sends the start
    /// request. Returns true only when every check passes; each failing check shows a message whose
    /// confirm finishes the battle.
    /// </summary>
    public bool AgainPlay(bool is_send = true)
    {
        // In the main scene there is no battle to restart, so the items are cleared, mission skip
        // is turned off and false is returned.
        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene)
        {
            // 메인에서는 상위로 돌아간다.
            _show_item.Clear();
            fcSingleton<fcUIManager>.Instance.p_stage_ui.p_skip.UseMissionSkip(false);
            return false;
        }

        fcDataInfoMission data = fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data;
        if (data == null)
            return false;

        // A mission that checks inventory refuses to restart when the hero's inventory is full.
        if (data._is_check_inventory && fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.IsInvneFull())
        {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Slot_Full", fcE_MESSAGE_BOX_TYPE.OK, delegate(fcE_MESSAGE_BOX_CONFIRM_TYPE type) {
                fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_FinishBattleReq();
            });
            return false;
        }

        // 비밀호의 방, 도전의 방 예외 처리
        bool HadItem = true;
        string itemAlarm = string.Empty;
        // Treasure missions with a key item in _param need at least one of that item in the
        // warehouse.
        if (data._mission_type == fcE_MISSION_TYPE.Treasure && data._param > 0)
        {
            fcItemInfo treasureKey = fcSingleton<fcPlayerInfo>.Instance.p_warehouse_item_manamger.FindItem(data._param);
            if (treasureKey == null || treasureKey._stack_count <= 0)
            {
                HadItem = false;
                itemAlarm = "GT_Start_Mission_Error_2";
            }
        }

        // Stamina is checked only when the key check passed, so a missing key reports its own
        // error first.
        if (HadItem && data._stamina_value > 0 && fcSingleton<fcPlayerInfo>.Instance.p_base_info._stamina[(int)data._stamina_type] < data._stamina_value)
        {
            HadItem = false;
            itemAlarm = "GT_Start_Mission_Error_1";
        }

        if (!HadItem)
        {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText(itemAlarm, fcE_MESSAGE_BOX_TYPE.OK, delegate(fcE_MESSAGE_BOX_CONFIRM_TYPE type) {
                fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_FinishBattleReq();
            });
            return false;
        }
        // BattleZone restarts skip the play-count limit and send the start request with the battle
        // manager's mission key.
        if (data._mission_type == fcE_MISSION_TYPE.BattleZone)
        {
            if (is_send)
                fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_StartBattleReq( fcSingleton<fcBattleManager>.Instance._mission_data._key );
        }
        else
        {
            // A _max_clear_count of 0 means no limit; otherwise zero or fewer remaining plays
            // blocks the restart.
            if (fcSingleton<fcBattleRecordManager>.Instance.GetMissionPlayableCount(data._key) <= 0 && data._max_clear_count > 0 )
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Max_Over_Play_Count", fcE_MESSAGE_BOX_TYPE.OK, delegate(fcE_MESSAGE_BOX_CONFIRM_TYPE type) {
                    fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_FinishBattleReq();
                });
                return false;
            }

            if (is_send)
                fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_StartBattleReq(fcSingleton<fcBattleManager>.Instance._mission_data._key, true );
        }
        return true;
    }

    /// <summary>
    /// Waits one second, then steps the level and exp bar every frame until it reaches the current
    /// values, playing the progress sound meanwhile.
    /// </summary>
    IEnumerator _update()
    {
        // 바가 다 연장되는 시간을 기다린다.
        yield return new WaitForSeconds(1.0f);

        fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.Exp_Progressbar, false, 0f);
        while (true)
        {
            ComputeValue(ref _prev_level, ref _cur_level, ref _prev_exp, ref _cur_exp);
            SetValue(_hero_level, _prev_level, _hero_exp, _prev_exp);

            // The exact float comparison works because ComputeValue assigns cur_exp exactly once
            // the bar reaches the current level.
            if ((_prev_level == _cur_level) && (_prev_exp == _cur_exp))
                break;
            yield return null;
        }
        fcSingleton<fcSoundManager>.Instance.RemoveSound(fcE_SOUND_TYPE.Exp_Progressbar, 0f);
    }

    /// <summary>
    /// Advances the bar by half a bar per second, so a full bar takes two seconds. Example: level 5
    /// at 0.9 moving to level 6 at 0.3 with 0.1 s frames goes 0.95, then 1.0 wraps to level 6 at
    /// 0.0, then it rises until it is clamped at 0.3.
    /// </summary>
    void ComputeValue(ref int prev_level, ref int cur_level, ref float prev_exp, ref float cur_exp)
    {
        if (prev_level <= cur_level)
        {
            prev_exp = prev_exp + (0.5f * Time.deltaTime);
            if (prev_exp >= 1.0f)
            {
                prev_level = prev_level + 1;
                prev_exp = prev_exp - 1.0f;
            }
            // Clamping on the final level makes the shown value land exactly on cur_exp instead of
            // overshooting; if the previous fraction was already above it, the bar snaps down on
            // the first step.
            if (prev_level == cur_level && prev_exp > cur_exp)
                prev_exp = cur_exp;
        }
        else
        {
            // If the shown level is above the current one, the bar jumps straight to the current
            // values.
            prev_level = cur_level;
            prev_exp = cur_exp;
        }
    }

    /// <summary>
    /// Writes the level number, the bar value and a one-decimal percentage, e.g. 0.4567 shows
    /// "45.7%".
    /// </summary>
    void SetValue(UILabel level, int level_value, UIProgressBar exp, float exp_value)
    {
        level.text = level_value.ToString();
        exp.value = exp_value;

        string text = string.Format("{0:F1}%", exp_value * 100.0f);
        fcSingleton<fcUIManager>.Instance.SetUILabel(exp.gameObject, "Label", text, false);
    }

    /// <summary>
    /// After a one-second wait, each positive exp bonus is shown in turn in the same popup: slide
    /// in, hold one second, slide out, then wait for the tween to finish before the next.
    /// </summary>
    IEnumerator _exp_update()
    {
        yield return new WaitForSeconds(1.0f);

        if (fcSingleton<fcPlayerInfo>.Instance.p_bonus_exp_mission_add > 0)
        {
            // Replace fills fcGameText.p_temp_text, which the next call reads, so the two calls
            // must stay together.
            fcGameText.Replace("GT_Exp_Bonus_MissionAdd", "{n}", fcSingleton<fcGameText>.Instance.GetNumberComma(fcSingleton<fcPlayerInfo>.Instance.p_bonus_exp_mission_add));
            fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Value_ExpBonus", fcGameText.p_temp_text, false);

            _tp_bonus_exp.Forward();
            yield return new WaitForSeconds(1.0f);
            _tp_bonus_exp.Reverse();
            yield return new WaitForSeconds(_tp_bonus_exp.p_duration);
        }
        
        if (fcSingleton<fcPlayerInfo>.Instance.p_bonus_exp_guild_skill > 0)
        {
            fcGameText.Replace("GT_Exp_Bonus_GuildSkill", "{n}", fcSingleton<fcGameText>.Instance.GetNumberComma(fcSingleton<fcPlayerInfo>.Instance.p_bonus_exp_guild_skill));
            fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Value_ExpBonus", fcGameText.p_temp_text, false);

            _tp_bonus_exp.Forward();
            yield return new WaitForSeconds(1.0f);
            _tp_bonus_exp.Reverse();
            yield return new WaitForSeconds(_tp_bonus_exp.p_duration);
        }
        
        if (fcSingleton<fcPlayerInfo>.Instance.p_bonus_exp_player_skill > 0)
        {
            fcGameText.Replace("GT_Exp_Bonus_PlayerSkill", "{n}", fcSingleton<fcGameText>.Instance.GetNumberComma(fcSingleton<fcPlayerInfo>.Instance.p_bonus_exp_player_skill));
            fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Value_ExpBonus", fcGameText.p_temp_text, false);

            _tp_bonus_exp.Forward();
            yield return new WaitForSeconds(1.0f);
            _tp_bonus_exp.Reverse();
            yield return new WaitForSeconds(_tp_bonus_exp.p_duration);
        }

        if (fcSingleton<fcPlayerInfo>.Instance.p_bonus_exp_event > 0)
        {
            fcGameText.Replace("GT_Exp_Bonus_Event", "{n}", fcSingleton<fcGameText>.Instance.GetNumberComma(fcSingleton<fcPlayerInfo>.Instance.p_bonus_exp_event));
            fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Value_ExpBonus", fcGameText.p_temp_text, false);

            _tp_bonus_exp.Forward();
            yield return new WaitForSeconds(1.0f);
            _tp_bonus_exp.Reverse();
            yield return new WaitForSeconds(_tp_bonus_exp.p_duration);
        }
    }

    /// <summary>
    /// Counts the gold label up through each gold source in a fixed order: drop gold, mission
    /// bonus, grade bonus, event bonus and guild skill bonus. Bonuses with zero are skipped, and
    /// each bonus is announced by the popup before its amount is added.
    /// </summary>
    IEnumerator _gold_update()
    {
        yield return new WaitForSeconds(1.0f);

        // Running total of the sources already counted, passed to _add_gold so each count starts
        // where the last one ended.
        int total = 0;

        // 몬스터가 드랍한 골드
        if (fcSingleton<fcPlayerInfo>.Instance.p_drop_gold > 0)
        {
            // Yielding on StartCoroutine waits until the counting coroutine finishes before the
            // next source starts.
            yield return StartCoroutine(_add_gold(fcSingleton<fcPlayerInfo>.Instance.p_drop_gold, total));
            total += fcSingleton<fcPlayerInfo>.Instance.p_drop_gold;
        }

        // Mission Reward Add Gold
        if (fcSingleton<fcPlayerInfo>.Instance.p_mission_add_gold > 0)
        {
            fcGameText.Replace("GT_Gold_Bonus_MissionAdd", "{n}", fcSingleton<fcGameText>.Instance.GetNumberComma(fcSingleton<fcPlayerInfo>.Instance.p_mission_add_gold));
            fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Value_GoldBonus", fcGameText.p_temp_text, false);

            // The bonus sound plays from the tween's completion callback, and the loop waits the
            // tween duration before counting.
            _tp_bonus_gold.Forward(() =>
            {
                fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.ResultBonusGold, true);
            });
            yield return new WaitForSeconds(_tp_bonus_gold.p_duration);

            yield return StartCoroutine(_add_gold(fcSingleton<fcPlayerInfo>.Instance.p_mission_add_gold, total));
            total += fcSingleton<fcPlayerInfo>.Instance.p_mission_add_gold;

            _tp_bonus_gold.Reverse();
            yield return new WaitForSeconds(_tp_bonus_gold.p_duration);
        }

        // Grade Add Gold
        if (fcSingleton<fcPlayerInfo>.Instance.p_grade_gold > 0)
        {
            fcGameText.Replace("GT_Gold_Bonus_Grade", "{n}", fcSingleton<fcGameText>.Instance.GetNumberComma(fcSingleton<fcPlayerInfo>.Instance.p_grade_gold));
            fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Value_GoldBonus", fcGameText.p_temp_text, false);

            _tp_bonus_gold.Forward(() =>
            {
                fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.ResultBonusGold, true);
            });
            yield return new WaitForSeconds(_tp_bonus_gold.p_duration);

            yield return StartCoroutine(_add_gold(fcSingleton<fcPlayerInfo>.Instance.p_grade_gold, total));
            total += fcSingleton<fcPlayerInfo>.Instance.p_grade_gold;

            _tp_bonus_gold.Reverse();
            yield return new WaitForSeconds(_tp_bonus_gold.p_duration);
        }

        // Event Add Gold
        if (fcSingleton<fcPlayerInfo>.Instance.p_event_gold > 0)
        {
            fcGameText.Replace("GT_Gold_Bonus_Event", "{n}", fcSingleton<fcGameText>.Instance.GetNumberComma(fcSingleton<fcPlayerInfo>.Instance.p_event_gold));
            fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Value_GoldBonus", fcGameText.p_temp_text, false);

            _tp_bonus_gold.Forward(() =>
            {
                fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.ResultBonusGold, true);
            });
            yield return new WaitForSeconds(_tp_bonus_gold.p_duration);

            yield return StartCoroutine(_add_gold(fcSingleton<fcPlayerInfo>.Instance.p_event_gold, total));
            total += fcSingleton<fcPlayerInfo>.Instance.p_event_gold;

            // The event and guild skill steps start the next step without waiting for the reverse
            // tween.
            _tp_bonus_gold.Reverse();
        }

        // Guild Skill Add Gold
        if (fcSingleton<fcPlayerInfo>.Instance.p_guild_skill_gold > 0)
        {
            fcGameText.Replace("GT_Gold_Bouus_GuildSkill", "{n}", fcSingleton<fcGameText>.Instance.GetNumberComma(fcSingleton<fcPlayerInfo>.Instance.p_guild_skill_gold));
            fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Value_GoldBonus", fcGameText.p_temp_text, false);

            _tp_bonus_gold.Forward(() =>
            {
                fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.ResultBonusGold, true);
            });
            yield return new WaitForSeconds(_tp_bonus_gold.p_duration);

            yield return StartCoroutine(_add_gold(fcSingleton<fcPlayerInfo>.Instance.p_guild_skill_gold, total));
            total += fcSingleton<fcPlayerInfo>.Instance.p_guild_skill_gold;

            _tp_bonus_gold.Reverse();
        }

        // The final label is written from the accumulated total so it matches the sum of the
        // counted sources.
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Value_Gold", fcSingleton<fcGameText>.Instance.GetNumberComma(total), false);
    }

    /// <summary>
    /// Counts from total up to total + gold in about one second whatever the amount: each frame
    /// adds gold * deltaTime, at least 1. Example: 300 gold at 0.016 s frames adds 4 per frame and
    /// ends after 75 frames; 20 gold adds 1 per frame.
    /// </summary>
    IEnumerator _add_gold(int gold, int total)
    {
        int sum = 0;
        int add = 0;
        int delta = gold;

        while (true)
        {
            add = (int)(delta * Time.deltaTime);
            if (add < 1)
                add = 1;

            sum += add;
            // The last step writes exactly total + gold, so the truncated per-frame steps never
            // leave the label short or over.
            if (sum >= gold)
            {
                fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Value_Gold", fcSingleton<fcGameText>.Instance.GetNumberComma(total + gold), false);
                yield break;
            }

            fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Value_Gold", fcSingleton<fcGameText>.Instance.GetNumberComma(total + sum), false);
            yield return null;
        }
    }

    /// <summary>
    /// The delayed press still passes through Event_Click's gates, so it does nothing if the item
    /// display has not ended or another click happened within one second.
    /// </summary>
    IEnumerator _auto_resurrection_update()
    {
        yield return new WaitForSeconds(0.3f);
        Event_Click(_btn_resurrection);
    }

    public void Close()
    {
        // Closing from code behaves like the OK button, including the battle finish request in the
        // battle scene and the click gates.
        Event_Click(_btn_ok);
    }

    /// <summary>
    /// Counts the BattleZone resurrection timer down to 0 while enabled and shows whole seconds,
    /// e.g. 4.7 shows "4"; reaching 0 triggers nothing by itself.
    /// </summary>
    void Update()
    {
        if (_is_continue_count)
        {
            _continue_count -= Time.deltaTime;
            if (_continue_count < 0.0f)
                _continue_count = 0.0f;

            if (_continue_label != null)
            {
                int count = (int)_continue_count;
                _continue_label.text = count.ToString();
            }
        }
    }

    /// <summary>
    /// Observer buttons are shown only in a Raid where another character of the player's team is in
    /// the battle's character list; in every other mission type they are hidden.
    /// </summary>
    public void UpdateObserverButtonUI()
    {
        bool find_party = false;
        if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.Raid)
        {
            foreach (fcCharacter v in fcSingleton<fcBattleManager>.Instance.p_character_list.Values)
            {
                // Characters of other teams and the player's own hero are skipped; the first
                // remaining one is enough.
                if (v.p_team_id != fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id)
                    continue;

                if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_Uid == v.p_Uid)
                    continue;

                // 자신과 일치하는 파티가 존재함.
                find_party = true;
                break;
            }
        }

        // 관전자 버튼
        for (int i = 0; i < (int)Result_Button_Type.count; ++i)
        {
            // Only buttons whose parent layout is visible are changed, so hidden layouts stay hidden.
            if (_go_observer_buttns[i] != null && _go_observer_buttns[i].transform.parent.gameObject.activeInHierarchy)
                _go_observer_buttns[i].SetActive(find_party);
        }
    }

    public void DeadObserverPlayer(GameObject dead_observer)
    {
        // In a Raid, if the camera was following the observed character that just died, it goes
        // back to the player's own hero.
        if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.Raid && _battle_camera != null && _battle_camera.p_player == dead_observer)
        {
            _battle_camera.SetPlayer(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.m_GameObject);
        }
    }

    /// <summary>
    /// Hides or shows the score parts of the screen together; false is used when switching to
    /// observer mode and true when a new result is shown.
    /// </summary>
    void _ShowObserverUI(bool is_show)
    {
        _rank_object.SetActive(is_show);
        _message_object.SetActive(is_show);
        _back_bg_object.SetActive(is_show);
        _label_hero_level.SetActive(is_show);
        _hero_exp.gameObject.SetActive(is_show);
        _hero_level.gameObject.SetActive(is_show);
        _bg.SetActive(is_show);
    }

    /// <summary>
    /// Shows the endless dungeon first-clear reward popup; the reward is looked up by the hero's
    /// character type and the mission key as stage.
    /// </summary>
    void FirstClearEndlessDungeonReward()
    {
        // 무한던전 최초 보상
        if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.EndlessDungeon && _is_endlessdungeon_first_clear)
        {
            // 보상 데이터 얻어오기
            fcRewardData reward = new fcRewardData(fcE_REWARD_TYPE.None, 0, 0);
            int stage = fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._key;
            fcE_CHARACTER_TYPE char_type = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_data_character._character_type;
            if (fcSingleton<fcDataManager>.Instance._other_data.GetEndlessDungeonClearReward(char_type, stage, ref reward))
            {
                // 아이템 보상의 경우 보상 아이템 키 설정
                if (reward.type == fcE_REWARD_TYPE.Item && fcSingleton<fcPlayerInfo>.Instance.p_endless_dungeon_reward_item_key != 0)
                {
                    // For item rewards a nonzero item key stored on the player replaces the reward
                    // value and is reset to 0, so it is used for one popup only.
                    reward.value = fcSingleton<fcPlayerInfo>.Instance.p_endless_dungeon_reward_item_key;
                    fcSingleton<fcPlayerInfo>.Instance.p_endless_dungeon_reward_item_key = 0;
                }

                fcSingleton<fcUIManager>.Instance.p_reward_popup.Show(reward, null);
            }

        }
    }

    /// <summary>
    /// True when a next mission may follow: Normal missions below index 10, endless dungeon steps
    /// below the max step, and only while the battle UI exists.
    /// </summary>
    private bool IsNextMission()
    {
        // 트레이닝 or 무한 던전
        if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type != fcE_MISSION_TYPE.Normal && 
            fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type != fcE_MISSION_TYPE.EndlessDungeon)
            return false;

        // 일반 스테이지의 경우, 마지막(10) 이면 안됨.
        if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.Normal && fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_index >= 10)
            return false;

        // 무한 던전의 경우 최대 스테프 넘어가면 안됨.
        if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.EndlessDungeon && fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_index >= fcSingleton<fcDataManager>.Instance._other_data._max_endless_dungeon_step)
            return false;

        // UI Battle이 있어야 체크크 가능
        if (fcSingleton<fcUIManager>.Instance.p_battle_ui == null || fcSingleton<fcUIManager>.Instance.p_battle_ui.p_battle_ui == null)
            return false;

        return true;
    }

    /// <summary>
    /// Looks up the mission at index + 1 of the same stage and difficulty (Normal) or of the
    /// endless dungeon, runs the start checks in order and sends the start request only when all
    /// pass.
    /// </summary>
    void NextMission()
    {
        fcDataInfoMission mission = null;
        if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._sub_mission_type == fcE_SUB_MISSION_TYPE.Normal)
            mission = fcSingleton<fcDataManager>.Instance.GetNormalMissionData(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._stage_level, fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_index + 1, fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._difficulty_type);
        else if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._sub_mission_type == fcE_SUB_MISSION_TYPE.EndlessDungeon)
            mission = fcSingleton<fcDataManager>.Instance.GetMissionByIndex(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._sub_mission_type, fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_index + 1);

        // No following mission shows an error and falls back to layout Two, which removes the Next
        // button.
        if(mission == null)
        {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Next_Mission_Error", fcE_MESSAGE_BOX_TYPE.OK);
            ActiveButton(Result_Button_Type.Two);
            return;
        }

        // A full inventory finishes the battle straight away, without a message from this method.
        if (mission._is_check_inventory && !fcSingleton<fcPlayerInfo>.Instance.CheckItemSlot())
        {
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_FinishBattleReq();
            return;
        }

        // The condition-key and battle-point checks return without any further action here when
        // they fail.
        if (!fcSingleton<fcBattleRecordManager>.Instance.GetMissionConditionKey(mission, true))
        {
            return;
        }

        if (!fcSingleton<fcPlayerInfo>.Instance.CheckBattlePoint(mission))
        {
            return;
        }
        if (fcSingleton<fcPlayerInfo>.Instance.p_base_info._stamina[(int)mission._stamina_type] < mission._stamina_value)
        {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Start_Mission_Error_1", fcE_MESSAGE_BOX_TYPE.OK, delegate(fcE_MESSAGE_BOX_CONFIRM_TYPE type) {
                fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_FinishBattleReq();
            });
            return;
        }
        // As in AgainPlay, a _max_clear_count of 0 means the play count is not limited.
        if (fcSingleton<fcBattleRecordManager>.Instance.GetMissionPlayableCount(mission._key) <= 0 && mission._max_clear_count > 0)
        {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Max_Over_Play_Count", fcE_MESSAGE_BOX_TYPE.OK, delegate(fcE_MESSAGE_BOX_CONFIRM_TYPE type) {
                fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_FinishBattleReq();
            });
            return;
        }

        fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_StartBattleReq(mission._key, true);
    }
}
