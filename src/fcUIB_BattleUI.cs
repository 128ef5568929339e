/*
 * Runs the in-battle HUD: skill buttons, normal attack and retarget buttons, the auto toggles, the
 * potion button, the reward box and the return gauge. Awake finds the child widgets and registers
 * click handlers by child name. Init then receives the owning fcUIB_Battle, chooses which widgets
 * the current mission type shows, and fills skills, labels, drop totals and party entries. Clicks
 * arrive in Event_Click keyed by those same name strings, and most of them become requests on the
 * battle packet handler. Update polls each frame for the potion cooldown and, in BattleZone and
 * GuildMatch, for the return button state and the return progress gauge.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class fcUIB_BattleUI : MonoBehaviour
{
    /// <summary>
    /// Pairs one skill button with the effects drawn on it. eo marks the skill picked by
    /// SkillButtonEffect, and condition_eo marks a condition skill that ConditionSkillEffect finds
    /// usable on the target. Both start null.
    /// </summary>
    private class fcSkilButtonInfo
    {
        public fcUIB_SkillButton info;
        public fcEffectObject eo;
        public fcEffectObject condition_eo;

        public fcSkilButtonInfo(fcUIB_SkillButton i, fcEffectObject e)
        {
            info = i;
            eo = e;
        }
    }

    /// <summary>
    /// Number of skill buttons. Awake looks for children named Skill1 through Skill5, and the other
    /// loops index _skill_Buttons from 0 to this count minus one.
    /// </summary>
    const int _SKILL_COUNT = 5;
    /// <summary>
    /// Depth passed to fcEffectManager.CreateUIEffect for the button effects here. The return alarm
    /// and the combo effect pass 20 instead.
    /// </summary>
    const int _EFFECT_DEPTH = 30;

    /// <summary>
    /// Child object names. Awake registers handlers under these names and Event_Click compares the
    /// incoming name with the same constants, so a renamed child needs its constant changed in
    /// step.
    /// </summary>
    const string _BTN_norma_attack = "NormalAttack";

    public fcUIB_BattleZone p_battle_zone { get { return _battle_zone; } }

    fcUIB_PartyPlayerInfo_ScrollView _party_player_info;

    public fcUIB_PartyPlayerInfo_ScrollView p_party_player_info { get { return _party_player_info; } }

    fcUIB_GuildMatch_Progress   _tower_info;
    public fcUIB_GuildMatch_Progress p_tower_info { get { return _tower_info; } }

    public fcE_ITEM_GRADE p_max_grade { get { return _max_grade; } }

    const string _BTN_DropItem = "BTN_DropItemBox";
    const string _BTN_Return = "BTN_Return";
    const string _btn_potion = "BTN_Buff";
    const string _btn_auto = "BTN_Auto";
    const string _btn_battle_state = "BattleStateInfo";
    const string _btn_auto_skill = "BTN_SkillAuto";
    const string _btn_invite = "BTN_Invite";
    const string _reselect_target = "BTN_ReSelect";
    const string _btn_auto_replay = "BTN_Replay";
    const string _btn_auto_resurrection = "BTN_Resurrection";

    GameObject _go_normal_attack;
    GameObject _go_target_change;
    GameObject _max_icon;
    GameObject _reward_box;
    GameObject _reward_box_dp;
    GameObject _return_button;
    GameObject _go_potion;
    GameObject _go_battle_state;
    GameObject _go_round;
    UILabel _return_label;
    UISprite _return_sprite;
    UILabel _lbl_potion_cooltime;
    UISprite _potion_cooltime;
    /// <summary>
    /// Set once the potion cooldown has ended and the ready effect has played, and cleared while
    /// time remains, so the ready effect plays once per cooldown.
    /// </summary>
    bool _cooltime_done;

    UISlider _return_slider;
    UILabel _return_slider_label;
    GameObject _return_slider_obj;

    UILabel _item_count;
    UILabel _gold_mount;
    UIToggle _toggle_auto;
    UIToggle _toggle_auto_skill;

    UISprite _drop_box;
    TweenScale _drop_box_scale;

    fcEffectObject _eo_drop_box_aura;
    fcEffectObject _eo_potion_alarm;
    /// <summary>
    /// Highest item grade in the current drop list, or the highest grade passed to DropBoxAni since
    /// the last recount. It picks the reward box sprite.
    /// </summary>
    fcE_ITEM_GRADE _max_grade;

    /// <summary>
    /// True while the return gauge is following a return in progress. On the first Update frame of
    /// a return it is set, and the starting p_ai_param1 is stored in _return_total_value as the
    /// 100% mark.
    /// </summary>
    bool _is_return_progress;
    float _return_total_value;

    fcUIB_Battle _parent;

    /// <summary>
    /// Non-null while the return alarm is shown, so Update creates it at most once and destroys it
    /// through fcEffectManager when the alarm condition ends.
    /// </summary>
    fcEffectObject _return_alarm_effect;

    /// <summary>
    /// Combo-complete animation. Init finds it if the prefab is already placed, and
    /// ConditionSkillComplete creates it on first use otherwise.
    /// </summary>
    Animator _complete_condition_skill;
    GameObject _complete_condition_skill_position;
    public const string _complete_condition_skill_prefab = "SkillCombo_Ani";
   
    GameObject _invite_object;
    /// <summary>
    /// Copied at the end of Init from whether the replay checkbox ended up active for this mission.
    /// </summary>
    public bool p_is_replay_active;
    UIToggle _replay_checkbox;
    UIToggle _resurrection_checkbox;

    /// <summary>
    /// Indexed 0 to 4, while each button's own _index runs 1 to 5. RunSkill and GetSkill match on
    /// _index, and InitPlayerHeroData uses the list index.
    /// </summary>
    List<fcSkilButtonInfo> _skill_Buttons = new List<fcSkilButtonInfo>();
    fcUIB_BattleZone _battle_zone = new fcUIB_BattleZone();

    /// <summary>
    /// Init, Update and the click handlers read the fields filled here, so this has to run first.
    /// </summary>
    void Awake()
    {
        // Skill1 gets _index 1 and sits at _skill_Buttons[0], and so on up to Skill5 at [4].
        for (int i = 1; i <= _SKILL_COUNT; i++)
        {
            GameObject obj = fcGameObject.FindChild(gameObject, "Skill" + i);
            fcUIB_SkillButton skill_info = obj.AddComponent<fcUIB_SkillButton>();
            skill_info._index = i;

            _skill_Buttons.Add(new fcSkilButtonInfo(skill_info, null));
        }

        fcGameObject.FindComponent<fcUIB_PartyPlayerInfo_ScrollView>(gameObject, "PartyPlayerInfo_ScrollView", ref _party_player_info, false);

        _go_normal_attack = fcUIEventButton.EventClick(gameObject, _BTN_norma_attack, fcE_SOUND_TYPE.Button);
        _reward_box = fcUIEventButton.EventClick(gameObject, _BTN_DropItem, fcE_SOUND_TYPE.Button);
        _return_button = fcUIEventButton.EventClick(gameObject, _BTN_Return, fcE_SOUND_TYPE.Button);
        _go_potion = fcUIEventButton.EventClick(gameObject, _btn_potion, fcE_SOUND_TYPE.Button);
        // The battle state button reacts to press and release, not to click. Event_Press and
        // Event_Up show the battle score while it is held.
        _go_battle_state = fcUIEventButton.EventPressUp(gameObject, _btn_battle_state, fcE_SOUND_TYPE.Button);

        GameObject obj_auto = fcUIEventButton.EventClick(gameObject, _btn_auto, fcE_SOUND_TYPE.Button);
        _toggle_auto = obj_auto.GetComponent<UIToggle>();

        // A fcUIButtonDelay with p_delay 0.5 goes on the auto toggle, the auto skill toggle and
        // the retarget button. What the delay does is defined in that component.
        fcUIButtonDelay delay = obj_auto.AddComponent<fcUIButtonDelay>();
        delay.p_delay = 0.5f;

        GameObject obj_auto_skill = fcUIEventButton.EventClick(gameObject, _btn_auto_skill, fcE_SOUND_TYPE.Button);
        _toggle_auto_skill = obj_auto_skill.GetComponent<UIToggle>();

        delay = obj_auto_skill.AddComponent<fcUIButtonDelay>();
        delay.p_delay = 0.5f;

        _go_target_change = fcUIEventButton.EventClick(gameObject, _reselect_target, fcE_SOUND_TYPE.Button);
        delay = _go_target_change.AddComponent<fcUIButtonDelay>();
        if (delay != null)
        {
            delay.p_delay = 0.5f;
        }
        // Stays hidden until DropItemUpdateList sees 15 or more drop entries.
        _max_icon = fcGameObject.FindChild(gameObject, "MaxIcon");
        _max_icon.SetActive(false);

        _reward_box_dp = fcGameObject.FindChild(gameObject, "DropItemInfoDP");

        fcGameObject.FindComponent<UILabel>(_return_button, "LabelReturn", ref _return_label, false);
        fcGameObject.FindComponent<UISprite>(_return_button, "Background", ref _return_sprite, false);
        fcGameObject.FindComponent<UILabel>(_reward_box_dp.transform.parent.gameObject, "ItemCount", ref _item_count, false);
        fcGameObject.FindComponent<UILabel>(_reward_box_dp.transform.parent.gameObject, "GoldMount", ref _gold_mount, false);

        // Bounces the box from 110% down to 100% scale over half a second, once per play.
        // DropBoxAni rewinds and replays it on each drop. A TweenScale already on the object is
        // reused and reconfigured rather than added again.
        GameObject drop_item_box = fcGameObject.FindChild(gameObject, "DropItemBox");
        _drop_box_scale = drop_item_box.GetComponent<TweenScale>();
        if (_drop_box_scale == null)
        {
            _drop_box_scale = drop_item_box.AddComponent<TweenScale>();
        }
        _drop_box_scale.from = new Vector3(1.1f, 1.1f, 1);
        _drop_box_scale.to = new Vector3(1f, 1f, 1);
        _drop_box_scale.duration = 0.5f;
        _drop_box_scale.method = UITweener.Method.BounceIn;
        _drop_box_scale.style = UITweener.Style.Once;

        GameObject item_button = fcGameObject.FindChild(drop_item_box, _BTN_DropItem);
        fcGameObject.FindComponent<UISprite>(item_button, "Background", ref _drop_box, false);

        _return_slider_obj = fcGameObject.FindChild(gameObject, "ReturnGaugeInfo");
        fcGameObject.FindComponent<UILabel>(_return_slider_obj, "ReturnLabel", ref _return_slider_label, false);
        fcGameObject.FindComponent<UISlider>(_return_slider_obj, "ReturnBar", ref _return_slider, false);
        // Hidden until Update finds the hero in the Return AI state.
        _return_slider_obj.SetActive(false);

        fcGameObject.FindComponent<UISprite>(_go_potion, "Cooltime", ref _potion_cooltime, false);
        fcGameObject.FindComponent<UILabel>(_go_potion, "LabelCooltime", ref _lbl_potion_cooltime, false);

        _go_round = fcGameObject.FindChild(gameObject, "Round");
        // Hidden until ShowInviteButton turns it on.
        _invite_object = fcUIEventButton.EventClick(gameObject, _btn_invite, fcE_SOUND_TYPE.Button);
        if (_invite_object != null)
        {
            _invite_object.SetActive(false);
        }

        fcGameObject.FindComponent<UIToggle>(gameObject, _btn_auto_replay, ref _replay_checkbox, false);
        // The replay checkbox starts from the saved auto restart choice for the selected mission's
        // sub mission type. It stays hidden unless Init shows it for a mission type that allows
        // it.
        bool is_restart = fcSingleton<fcUserConfig>.Instance.GetMissionAutoRestart(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._sub_mission_type);
        _replay_checkbox.value = is_restart;
        _replay_checkbox.gameObject.SetActive(false);

        fcGameObject.FindComponent<UIToggle>(gameObject, _btn_auto_resurrection, ref _resurrection_checkbox, false);
        // Registered for clicks so that Event_Click handles the resurrection request. Its checked
        // state is written by AutoSkillAndResurrection and _AutoMove.
        fcUIEventButton.EventClick(gameObject, _btn_auto_resurrection, fcE_SOUND_TYPE.Button);
        _resurrection_checkbox.gameObject.SetActive(false);

        // Runs last because it reads _go_potion, _go_normal_attack, _go_target_change,
        // _go_battle_state and _return_button, which the lookups above assign.
        UpdateHotKey();
    }

    /// <summary>
    /// Called after Awake with the owning battle screen, which is stored for Event_Click and the
    /// WorldBoss layout. With mission data present, it first hides the mission-specific widgets and
    /// then turns back on those the mission type uses. Without mission data, the visibility from
    /// Awake stays and only the shared refreshes run.
    /// </summary>
    public void Init(fcUIB_Battle parant)
    {
        _parent = parant;

        if (fcSingleton<fcBattleManager>.Instance._mission_data != null)
        {
            // UpdateRound writes only for EndlessDungeon missions and returns for every other
            // type.
            UpdateRound();
        }

        _battle_zone.Init(parant.gameObject);

        if (_return_slider_obj != null)
        {
            _return_slider_obj.SetActive(false);
        }

        if (fcSingleton<fcBattleManager>.Instance._mission_data != null)
        {
            if (_return_button != null)
            {
                _return_button.SetActive(false);
            }

            // These widgets are hidden first. The switch below turns them on again only for the
            // mission types that use them.
            _go_potion.SetActive(false);
            _go_battle_state.SetActive(false);
            _drop_box_scale.gameObject.SetActive(false);
            _go_round.SetActive(false);

            // The auto target toggle mirrors the saved p_auto_target_battle setting.
            _toggle_auto.value = fcSingleton<fcUserConfig>.Instance.p_auto_target_battle;
            _toggle_auto_skill.gameObject.SetActive(false);

            // The auto skill toggle is shown only when IsUseAutoSkill passes. Its value comes from
            // the saved per-sub-mission setting only if CheckAutoSkill also passes; otherwise it
            // is shown off.
            if (fcSingleton<fcPlayerInfo>.Instance.IsUseAutoSkill())
            {
                _toggle_auto_skill.gameObject.SetActive(true);
                if (fcSingleton<fcPlayerInfo>.Instance.CheckAutoSkill())
                {
                    _toggle_auto_skill.value = fcSingleton<fcUserConfig>.Instance.GetAutoSkill(fcSingleton<fcBattleManager>.Instance._mission_data._sub_mission_type);
                }
                else
                {
                    _toggle_auto_skill.value = false;
                }                
            }

            switch (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type)
            {
                // Normal, Treasure and DailyDungeon show the reward box and potion button. The
                // replay checkbox appears only when the mission allows auto restart and the
                // tutorial keyed by _auto_replay_open_tutorial_key is complete. BattleZone and
                // EndlessDungeon use the same check.
                case fcE_MISSION_TYPE.Normal:
                case fcE_MISSION_TYPE.Treasure:
                case fcE_MISSION_TYPE.DailyDungeon:
                    {
                        _drop_box_scale.gameObject.SetActive(true);
                        _go_potion.SetActive(true);

                        if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data.IsMissionAutoRestart() &&
                            fcSingleton<fcTutorialManager>.Instance.IsComplete(fcSingleton<fcDataManager>.Instance._other_data._auto_replay_open_tutorial_key))
                        {
                            _replay_checkbox.gameObject.SetActive(true);
                        }

                        break;
                    }

                // Raid adds the battle state score button but never the replay checkbox.
                case fcE_MISSION_TYPE.Raid:
                    {
                        _drop_box_scale.gameObject.SetActive(true);
                        _go_potion.SetActive(true);
                        _go_battle_state.SetActive(true);
                        break;
                    }


                // BattleZone shows the return button but not the potion button, and Event_Click
                // also ignores potion clicks in this mode. The resurrection checkbox appears only
                // when the mission reports MissionAutoResurrection.
                case fcE_MISSION_TYPE.BattleZone:
                    {
                        _return_sprite.color = Color.white;
						_return_button.SetActive(true);
                        _go_battle_state.SetActive(true);

						_drop_box_scale.gameObject.SetActive(true);
                       
						_is_return_progress = false;

                        if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data.IsMissionAutoRestart() &&
                            fcSingleton<fcTutorialManager>.Instance.IsComplete(fcSingleton<fcDataManager>.Instance._other_data._auto_replay_open_tutorial_key))
                        {
                            _replay_checkbox.gameObject.SetActive(true);
                        }

                        if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data.MissionAutoResurrection())
                        {
                            _resurrection_checkbox.gameObject.SetActive(true);
                        }

                        break;
                    }

                // Hides the drop info and moves the parent's world boss UI to the local position
                // of the WorldbossUIPos marker. This relies on _parent, which was set at the start
                // of Init.
                case fcE_MISSION_TYPE.WorldBoss:
                    {
                        _reward_box_dp.SetActive(false);

                        GameObject world_boss_ui_pos = fcGameObject.FindChild(gameObject, "WorldbossUIPos");
                        _parent.p_go_worldboss_ui.transform.localPosition = world_boss_ui_pos.transform.localPosition;

                        break;
                    }

                case fcE_MISSION_TYPE.DeathMatch:
                    {
                        _reward_box_dp.SetActive(false);
                        _go_battle_state.SetActive(true);
                        break;
                    }

                // Besides showing the score button, it enters the player's hero into the training
                // zone manager.
                case fcE_MISSION_TYPE.TrainingZone:
                    {
                        _reward_box_dp.SetActive(false);
                        _go_battle_state.SetActive(true);

                        fcSingleton<fcTrainingzoneManager>.Instance.EnterHero(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero);

                        break;
                    }

                // EndlessDungeon shows the round label and the reward box, but not the potion
                // button.
                case fcE_MISSION_TYPE.EndlessDungeon:
                    {
                        _go_round.SetActive(true);
                        _drop_box_scale.gameObject.SetActive(true);

                        if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data.IsMissionAutoRestart() &&
                            fcSingleton<fcTutorialManager>.Instance.IsComplete(fcSingleton<fcDataManager>.Instance._other_data._auto_replay_open_tutorial_key))
                        {
                            _replay_checkbox.gameObject.SetActive(true);
                        }

                        break;
                    }
                // The tower scroll view is looked up only here, so p_tower_info stays null for
                // other mission types. Towers are created first, and then SetTowerInfo is called
                // once per value in the guild's tower info dictionary.
                case fcE_MISSION_TYPE.GuildMatch:
                    {
                        _return_sprite.color = Color.white;
						_return_button.SetActive(true);
						_go_battle_state.SetActive(true);

						_is_return_progress = false;

						fcGameObject.FindComponent<fcUIB_GuildMatch_Progress>(gameObject, "TowerInfo_ScrollView", ref _tower_info, false);
						_tower_info.CreateTower();

                        foreach(int name in fcSingleton<fcPlayerInfo>.Instance.p_guild_info._tower_info.Values)
                        {
                            _tower_info.SetTowerInfo(name);
                        }
						break;
					}
                // RankingMatch removes every manual control: normal attack, retarget, both auto
                // toggles and the DeathMatch child.
                case fcE_MISSION_TYPE.RankingMatch:
                    {
                        _reward_box_dp.SetActive(false);
                        _go_battle_state.SetActive(true);
                        _go_normal_attack.SetActive(false);
                        _go_target_change.SetActive(false);
                        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, _btn_auto, false);
                        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, _btn_auto_skill, false);
                        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "DeathMatch", false);
                    }
                    break;
            }
        }

        // Read after the switch so that it reflects the checkbox visibility chosen for this
        // mission type.
        p_is_replay_active = _replay_checkbox.gameObject.activeSelf;

        // Fills localized labels, skill slots, the drop count and gold, the potion count, and a
        // delayed reward box refresh.
        ResetUILabel();
        InitPlayerHeroData();
        UpdateList();
        UpdatePotion();
        UpdateDropBox();

        // If the combo prefab is already under SkillCombo_Position, its Animator is kept and
        // hidden until ConditionSkillComplete shows it.
        _complete_condition_skill_position = fcGameObject.FindChild(parant.gameObject, "SkillCombo_Position");
        if (_complete_condition_skill_position != null)
        {
            GameObject complete_condition_skill_obj = fcGameObject.FindChild(_complete_condition_skill_position, _complete_condition_skill_prefab);

            if (complete_condition_skill_obj != null)
            {
                _complete_condition_skill = complete_condition_skill_obj.GetComponentInChildren<Animator>();
                _complete_condition_skill.gameObject.SetActive(false);
            }
        }

        // Adds one party info entry per member in the battle UI's p_party_member dictionary.
        foreach (fcCharacter data in fcSingleton<fcUIManager>.Instance.p_battle_ui.p_party_member.Values)
        {
            _party_player_info.CreatePartyPlayerInfo(data);
        }
    }

    /// <summary>
    /// Clears all five buttons and destroys any selection effect, then refills the buttons from the
    /// player hero's battle skill list.
    /// </summary>
    public void InitPlayerHeroData()
    {
        fcCharacter character = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero;

        for (int k = 0; k < _SKILL_COUNT; k++)
        {
            _skill_Buttons[k].info.SetData(null);

            if (_skill_Buttons[k].eo != null)
            {
                UnityEngine.Object.Destroy(_skill_Buttons[k].eo.gameObject);
                _skill_Buttons[k].eo = null;
            }
        }

        foreach (fcSkill skill in character.p_battle_skill_list.Values)
        {
            // A skill at position 8 goes to the fifth button, [4]. Other non-passive skills with a
            // position below 5 go to the list index equal to their position. For example, position
            // 2 lands on [2], the child Skill3 with _index 3. Passive skills, and skills at
            // positions 5 to 7 or above 8, get no button.
            if (skill.skill_position == 8)
            {
                _skill_Buttons[4].info.SetData(skill);
            }
            else if (skill.p_skill_type != fcE_SKILL_TYPE.Passive && skill.skill_position < 5)
            {
                _skill_Buttons[skill.skill_position].info.SetData(skill);
            }
        }

        // Schedules a recount of the reward box grade.
        UpdateDropBox();
    }

    /// <summary>
    /// Shows or hides the Direction hint child on each control. In a Tutorial mission the potion
    /// and normal attack hints are always hidden. Every other hint follows p_enable_hot_key, and
    /// each skill button refreshes its own.
    /// </summary>
    public void UpdateHotKey()
    {
        GameObject obj = null;
        if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type != fcE_MISSION_TYPE.Tutorial)
        {
            obj = fcGameObject.FindChild(_go_potion, "Direction");
            obj.SetActive(fcSingleton<fcUserConfig>.Instance.p_enable_hot_key);

            obj = fcGameObject.FindChild(_go_normal_attack, "Direction");
            obj.SetActive(fcSingleton<fcUserConfig>.Instance.p_enable_hot_key);
        }
        else
        {
            obj = fcGameObject.FindChild(_go_potion, "Direction");
            obj.SetActive(false);

            obj = fcGameObject.FindChild(_go_normal_attack, "Direction");
            obj.SetActive(false);
        }

        obj = fcGameObject.FindChild(_go_target_change, "Direction");
        obj.SetActive(fcSingleton<fcUserConfig>.Instance.p_enable_hot_key);

        obj = fcGameObject.FindChild(_go_battle_state, "Direction");
        obj.SetActive(fcSingleton<fcUserConfig>.Instance.p_enable_hot_key);

        obj = fcGameObject.FindChild(_return_button, "Direction");
        obj.SetActive(fcSingleton<fcUserConfig>.Instance.p_enable_hot_key);

        for (int k = 0; k < _SKILL_COUNT; k++)
        {
            _skill_Buttons[k].info.UpdateHotKey();
        }
    }

    /// <summary>
    /// Acts only when the update is about the player's own hero.
    /// </summary>
    public void UpdatePlayerInfo(fcCharacter info)
    {
        if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_Uid == info.p_Uid)
        {
            // The alarm threshold is 20% of max HP, so with a max of 1000 it shows below 200 while
            // the hero is alive. It is created only if none exists and at least one potion
            // remains.
            if (info.p_hp < info.p_max_hp * 0.2f && info.p_live)
            {
                if (_eo_potion_alarm == null && fcSingleton<fcBattleManager>.Instance.p_potion_count > 0)
                {
                    _eo_potion_alarm = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.PotionAlarm, _go_potion, _EFFECT_DEPTH);                    
                }
            }
            else
            {
                if (_eo_potion_alarm != null)
                {
                    UnityEngine.Object.Destroy(_eo_potion_alarm.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Hides every battle control and destroys the button effects. It also persists the replay
    /// choice before hiding the checkbox.
    /// </summary>
    public void HideUI()
    {
        foreach (fcSkilButtonInfo info in _skill_Buttons)
        {
            info.info.gameObject.SetActive(false);

            if (info.eo != null)
            {
                UnityEngine.Object.Destroy(info.eo.gameObject);
            }

            if (info.condition_eo != null)
            {
                UnityEngine.Object.Destroy(info.condition_eo.gameObject);
            }
        }

        _go_normal_attack.SetActive(false);

        _reward_box_dp.SetActive(false);
        _drop_box_scale.gameObject.SetActive(false);

        _return_button.SetActive(false);

        _go_potion.SetActive(false);
        _go_battle_state.SetActive(false);
        _toggle_auto.gameObject.SetActive(false);
        _toggle_auto_skill.gameObject.SetActive(false);
        
        _go_target_change.SetActive(false);

        // Saves only when the checkbox was visible, mission data exists, and the value differs
        // from what is stored for this sub mission type.
        if (_replay_checkbox.gameObject.activeSelf && fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data != null && 
            _replay_checkbox.value != fcSingleton<fcUserConfig>.Instance.GetMissionAutoRestart(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._sub_mission_type))
        {
            fcSingleton<fcUserConfig>.Instance.SaveMissionAutoRestart(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._sub_mission_type, _replay_checkbox.value);
        }
        _replay_checkbox.gameObject.SetActive(false);

        _resurrection_checkbox.gameObject.SetActive(false);
    }

    /// <summary>
    /// Clears the selection effect from every button, then puts one on each button whose skill is
    /// this same object. Passing null just clears them all.
    /// </summary>
    public void SkillButtonEffect(fcSkill skill)
    {
        foreach (fcSkilButtonInfo info in _skill_Buttons)
        {
            if (info.eo != null)
            {
                UnityEngine.Object.Destroy(info.eo.gameObject);
                info.eo = null;
            }

            if (skill != null && info.info.p_skill_info == skill)
            {
                info.eo = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.UISkillButton, info.info.gameObject, _EFFECT_DEPTH);
            }
        }
    }

    /// <summary>
    /// Keeps a condition effect on exactly the buttons that hold a condition skill usable on the
    /// current target. It creates an effect only where none exists, so repeated calls do not stack
    /// effects.
    /// </summary>
    public void ConditionSkillEffect()
    {
        foreach (fcSkilButtonInfo info in _skill_Buttons)
        {
            if (info.info.p_skill_info != null && info.info.p_is_condition_skill &&
                info.info.p_skill_info.IsUsefulSkillToTarget())
            {
                if (info.condition_eo == null)
                {
                    info.condition_eo = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.ConditionSkill, info.info.gameObject, _EFFECT_DEPTH);
                }
            }
            else
            {
                if (info.condition_eo != null)
                {
                    UnityEngine.Object.Destroy(info.condition_eo.gameObject);
                    info.condition_eo = null;
                }
            }
        }
    }

    /// <summary>
    /// For each button holding used_skill, shows the combo-complete animation. The animation is
    /// created under SkillCombo_Position on first use if Init did not find it.
    /// </summary>
    public void ConditionSkillComplete(fcSkill used_skill)
    {
        foreach(fcSkilButtonInfo info in _skill_Buttons)
        {
            if(info.info.p_skill_info == used_skill)
            {
                if (_complete_condition_skill == null && _complete_condition_skill_position != null)
                {
                    GameObject obj = fcSingleton<fcUIManager>.Instance.CreateUI(_complete_condition_skill_position.transform, _complete_condition_skill_prefab);

                    fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.ComboSkill, obj, 20);

                    _complete_condition_skill = obj.GetComponentInChildren<Animator>();
                }

                if (_complete_condition_skill != null)
                {
                    // Sets the title text and rewinds the animator to time 0 before activating it,
                    // so every completion plays from the start.
                    fcSingleton<fcUIManager>.Instance.SetUILabel(_complete_condition_skill.gameObject, "Title", "GT_Complete_Condition_Skill", true);

                    _complete_condition_skill.SetTime(0);
                    _complete_condition_skill.gameObject.SetActive(true);
                }
            } 
        }
    }

    /// <summary>
    /// index is the 1-based button _index, not the list position. An index with no matching button
    /// does nothing.
    /// </summary>
    public void RunSkill(int index)
    {
        fcSkilButtonInfo info = _skill_Buttons.Find((fcSkilButtonInfo item) => { return item.info._index == index; });
        if (info == null || info.info == null)
        {
            return;
        }

        info.info.Run();
    }

    /// <summary>
    /// Returns null for an unknown index and for a button that has no skill assigned.
    /// </summary>
    public fcSkill GetSkill(int index)
    {
        fcSkilButtonInfo info = _skill_Buttons.Find((fcSkilButtonInfo item) => { return item.info._index == index; });
        if (info == null)
        {
            return null;
        }

        return info.info.p_skill_info;
    }

    /// <summary>
    /// Dispatches on the child name of the control that was clicked, matched against the constants
    /// registered in Awake.
    /// </summary>
    void Event_Click(string strName)
    {
        if (strName == _BTN_norma_attack)
        {
            NormalAttack();
        }
        else if (strName == _BTN_DropItem)
        {
            // Opens the parent's drop item info panel.
            _parent.p_drop_item_info.Show(true, true);
        }
        else if (strName == _BTN_Return)
        {
            // Sends the return request only while the hero reports return as enabled. ReturnHome
            // also comes through here.
            if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.IsReturnEnable())
            {
                fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_BattleZoneReturnReq();
            }
        }
        else if (strName == _btn_potion)
        {
            // Potion clicks do nothing in BattleZone. Elsewhere the press effect plays even with
            // no potions, and an empty stock shows a five-second notice instead of sending a
            // request.
            if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.BattleZone)
            {
                return;
            }

            fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.NormalAttackButton, _go_potion, _EFFECT_DEPTH);

            if (fcSingleton<fcBattleManager>.Instance.p_potion_count == 0)
            {
                fcGameText.SetText("GT_Empty_Potion");
                fcSingleton<fcUIManager>.Instance.p_Notify.AddMessage(fcGameText.p_temp_text, fcColor._color_Battle_message, 5f, 0);
            }
            else
            {
                fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_UsePotionReq();
            }
        }
        else if (strName == _btn_auto)
        {
            // Flips the local auto target setting, and clears auto skill and resurrection, before
            // sending the new value.
            _AutoMove();
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_AutoTargetReq(fcSingleton<fcUserConfig>.Instance.p_auto_target_battle);
        }
        else if (strName == _btn_auto_skill)
        {
            // Auto skill is gated in order by availability, VIP level, hero level and battle
            // point. Each failure sets the toggle back to off and shows a message with its
            // placeholder filled in.
            if (!fcSingleton<fcPlayerInfo>.Instance.IsUseAutoSkill())
            {
                return;
            }

            int min_vip_level = fcSingleton<fcDataManager>.Instance.GetTrueVIPLevel(fcE_VIP_CONTENTS_TYPE.AutoSkill);
            // A minimum VIP level of 0 or less means no VIP requirement applies.
            if (min_vip_level > 0)
            {
                if (fcSingleton<fcPlayerInfo>.Instance.p_base_info._vip < min_vip_level)
                {
                    _toggle_auto_skill.value = false;
                    String text = fcSingleton<fcGameText>.Instance.GetText("GT_Not_Use_Auto_Skill_VIP_Level");
                    text = text.Replace("{Level}", min_vip_level.ToString());
                    fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(text, fcE_MESSAGE_BOX_TYPE.OK);
                    return;
                }
            }

            if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level < fcSingleton<fcDataManager>.Instance._other_data._use_auto_skill_level)
            {
                _toggle_auto_skill.value = false;
                String text = fcSingleton<fcGameText>.Instance.GetText("GT_Not_Use_Auto_Skill_Level");
                text = text.Replace("{Level}", fcSingleton<fcDataManager>.Instance._other_data._use_auto_skill_level.ToString());
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(text, fcE_MESSAGE_BOX_TYPE.OK);
                return;
            }

            // 자동전투 전투력
            int battlePoint = fcSingleton<fcPlayerInfo>.Instance.GetBattlePoint(fcSingleton<fcBattleManager>.Instance._mission_data._deck_type);
            // An _auto_battle_point of 1 skips the battle point check. Otherwise, for example,
            // with a requirement of 50000 and a player battle point of 42000, the message shows
            // both values comma-formatted and auto skill stays off.
            if (fcSingleton<fcBattleManager>.Instance._mission_data._auto_battle_point != 1 && battlePoint < fcSingleton<fcBattleManager>.Instance._mission_data._auto_battle_point)
            {
                _toggle_auto_skill.value = false;

                String text = fcSingleton<fcGameText>.Instance.GetText("GT_Not_Use_Auto_Skill");
                text += "\n(" + fcSingleton<fcGameText>.Instance.GetText("GT_MyBattlePoint") + ")";
                text = text.Replace("{Point}", fcSingleton<fcGameText>.Instance.GetNumberComma(fcSingleton<fcBattleManager>.Instance._mission_data._auto_battle_point));
                text = text.Replace("{MyPoint}", fcSingleton<fcGameText>.Instance.GetNumberComma(battlePoint));

                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(text, fcE_MESSAGE_BOX_TYPE.OK);
                return;
            }

            if (fcSingleton<fcPlayerInfo>.Instance.CheckAutoSkill())
            {
                // Requests the opposite of the saved auto skill setting for this sub mission type.
                // The saved setting itself is not changed here.
                fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_AutoSkillReq(!fcSingleton<fcUserConfig>.Instance.GetAutoSkill(fcSingleton<fcBattleManager>.Instance._mission_data._sub_mission_type), false);
            }
        }
        else if (strName == _btn_invite)
        {
            _parent.ShowTrainingZoneInvite();
        }
        else if (strName == _reselect_target)
        {
            ChangeTarget();
        }
        else if (strName == _btn_auto_resurrection)
        {
            // restart is the opposite of the saved resurrection setting. Turning resurrection on
            // also requests auto skill on. Turning it off leaves the requested auto skill at its
            // saved value.
            bool restart = !fcSingleton<fcUserConfig>.Instance.GetAutoResurrection(fcSingleton<fcBattleManager>.Instance._mission_data._sub_mission_type);
            bool is_auto_skill = fcSingleton<fcUserConfig>.Instance.GetAutoSkill(fcSingleton<fcBattleManager>.Instance._mission_data._sub_mission_type);
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_AutoSkillReq(restart ? restart : is_auto_skill, restart);
        }
    }

    /// <summary>
    /// Applies an auto skill and resurrection pair to the toggles and saved config. Resurrection on
    /// forces auto skill on, and auto skill on forces auto target on and saves it. Turning auto
    /// skill off leaves auto target as it was.
    /// </summary>
    public void AutoSkillAndResurrection(bool is_auto_skill, bool is_auto_resurrection)
    {

        _resurrection_checkbox.value = is_auto_resurrection;
        fcSingleton<fcUserConfig>.Instance.SaveAutoResurrection(fcSingleton<fcBattleManager>.Instance._mission_data._sub_mission_type, is_auto_resurrection);
        if (is_auto_resurrection)
        {
            _toggle_auto_skill.value = true;
            is_auto_skill = true;
        }
       
        fcSingleton<fcUserConfig>.Instance.SaveAutoSkill(fcSingleton<fcBattleManager>.Instance._mission_data._sub_mission_type, is_auto_skill);

        if (is_auto_skill)
        {
            fcSingleton<fcUserConfig>.Instance.p_auto_target_battle = true;
            _toggle_auto.value = true;
            fcSingleton<fcUserConfig>.Instance.SaveAutoTargetBattle();
        }
    }

    /// <summary>
    /// Flips the saved auto target flag. In either direction it also switches off any saved auto
    /// skill and auto resurrection for this sub mission type, together with their toggles.
    /// </summary>
    void _AutoMove()
    {
        fcSingleton<fcUserConfig>.Instance.p_auto_target_battle = !fcSingleton<fcUserConfig>.Instance.p_auto_target_battle;

        if (fcSingleton<fcUserConfig>.Instance.GetAutoSkill(fcSingleton<fcBattleManager>.Instance._mission_data._sub_mission_type))
        {
            fcSingleton<fcUserConfig>.Instance.SaveAutoSkill(fcSingleton<fcBattleManager>.Instance._mission_data._sub_mission_type, false);
            _toggle_auto_skill.value = false;
        }

        if(fcSingleton<fcUserConfig>.Instance.GetAutoResurrection(fcSingleton<fcBattleManager>.Instance._mission_data._sub_mission_type))
        {
            fcSingleton<fcUserConfig>.Instance.SaveAutoResurrection(fcSingleton<fcBattleManager>.Instance._mission_data._sub_mission_type, false);
            _resurrection_checkbox.value = false;
        }

        fcSingleton<fcUserConfig>.Instance.SaveAutoTargetBattle();
    }

    /// <summary>
    /// The score stays visible only while the battle state button is held down.
    /// </summary>
    void Event_Press(string name)
    {
        _parent.ShowBattleScore(true);
    }

    void Event_Up(string name)
    {
        _parent.ShowBattleScore(false);
    }

    /// <summary>
    /// Cancels any readied skill: it clears selection effects, p_ready_skill and the guide line.
    /// The press effect plays on every press, but the attack request is sent at most once per 0.3
    /// seconds.
    /// </summary>
    public void NormalAttack()
    {
        SkillButtonEffect(null);
        fcSingleton<fcPlayerInfo>.Instance.p_ready_skill = null;
        fcSingleton<fcSkillGuideLine>.Instance.Hide(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero);

        fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.NormalAttackButton, _go_normal_attack, _EFFECT_DEPTH);

        if (_enable_normal_attack)
        {
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_NormalAttackTargetReq();
            // Invoke calls by method name, so this string has to match EnableNormalAttack exactly.
            base.Invoke("EnableNormalAttack", 0.3f);
            _enable_normal_attack = false;
        }
    }

    bool _enable_normal_attack = true;

    void EnableNormalAttack()
    {
        _enable_normal_attack = true;
    }

    bool _enable_change_target = true;

    /// <summary>
    /// Same 0.3-second throttle as NormalAttack. The request carries whether virtual movement is in
    /// use.
    /// </summary>
    public void ChangeTarget()
    {
        fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.NormalAttackButton, _go_target_change, _EFFECT_DEPTH);

        if (_enable_change_target)
        {
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_SetNextTargetReq(fcSingleton<fcUIManager>.Instance.IsVirtualMove());
            // The string must match the method name EanbleChangeTarget exactly for the flag to be
            // reset.
            base.Invoke("EanbleChangeTarget", 0.3f);
            _enable_change_target = false;
        }
    }

    void EanbleChangeTarget()
    {
        _enable_change_target = true;
    }

    /// <summary>
    /// Flips the toggle first so the checkbox agrees with the setting, then takes the same path as
    /// a click on it.
    /// </summary>
    public void AutoMove()
    {
        _toggle_auto.value = !_toggle_auto.value;
        Event_Click(_btn_auto);
    }

    public void DropItemUpdateList()
    {
        UpdateList();
        // Compares the number of entries, not the summed item counts, with 15.
        _max_icon.SetActive(fcSingleton<fcPlayerInfo>.Instance.p_drop_item_list.Count >= 15);
    }

    /// <summary>
    /// Replays the bounce on every drop. The sprite, hit effect and aura change only when the grade
    /// is higher than _max_grade.
    /// </summary>
    public void DropBoxAni(fcE_ITEM_GRADE grade)
    {
        _drop_box_scale.ResetToBeginning();
        _drop_box_scale.Play(true);

        if (_max_grade < grade)
        {
            _max_grade = grade;

            int index = 1;
            // Grade_R or higher uses RewardBox4. Lower grades use their enum value plus one, so a
            // grade whose value is 1 gives RewardBox2.
            if (grade >= fcE_ITEM_GRADE.Grade_R)
            {
                index = 4;
            }
            else
            {
                index = (int)grade + 1;
            }

            _drop_box.spriteName = "RewardBox" + index;
            // The grade sprite name is kept for the battle zone logic even when the box below
            // shows BoxDisable.
            p_battle_zone.p_backup_box_sprite = "RewardBox" + index;


            // In BattleZone, when no reward is currently available, the box shows BoxDisable in
            // place of the grade sprite.
            if (fcSingleton<fcBattleManager>.Instance._mission_data != null && fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.BattleZone)
            {
                if (!fcSingleton<fcBattleManager>.Instance.p_is_able_reward_battle_zone)
                {
                    _drop_box.spriteName = "BoxDisable";
                }
            }

            fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.UIGetItemHit, _reward_box, _EFFECT_DEPTH);

            // 에고 이상
            if (grade >= fcE_ITEM_GRADE.Grade_R)
            {
                if (_eo_drop_box_aura != null)
                {
                    UnityEngine.Object.Destroy(_eo_drop_box_aura.gameObject);
                }
                _eo_drop_box_aura = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.UIGetItemAura, _reward_box, _EFFECT_DEPTH);
            }
        }
    }

    /// <summary>
    /// Defers the recount by 0.2 seconds. Each call schedules its own run.
    /// </summary>
    public void UpdateDropBox()
    {
        base.Invoke("Delay_UpdateDropBox", 0.2f);
    }

    /// <summary>
    /// Recounts the best grade from the whole drop list, starting from Grade_C. Only entries of
    /// type Item take part.
    /// </summary>
    void Delay_UpdateDropBox()
    {
        _max_grade = fcE_ITEM_GRADE.Grade_C;
        foreach (fcRewardData data in fcSingleton<fcPlayerInfo>.Instance.p_drop_item_list)
        {
            if (data.type == fcE_REWARD_TYPE.Item)
            {
                fcDataInfoItem item_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(data.value, fcE_DATAINFO_TYPE.Item);
                // If an item's data info is missing, the method stops before touching the sprite.
                // _max_grade then keeps the grade reached so far.
                if (item_data == null)
                {
                    return;
                }

                if (item_data.p_item_grade > _max_grade)
                {
                    _max_grade = item_data.p_item_grade;
                }
            }
        }

        // Uses the same grade-to-sprite mapping as DropBoxAni but does not write
        // p_backup_box_sprite.
        int index = 1;
        if (_max_grade >= fcE_ITEM_GRADE.Grade_R)
        {
            index = 4;
        }
        else
        {
            index = (int)_max_grade + 1;
        }

        _drop_box.spriteName = "RewardBox" + index;
        if (fcSingleton<fcBattleManager>.Instance._mission_data != null && fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.BattleZone)
        {
            if (!fcSingleton<fcBattleManager>.Instance.p_is_able_reward_battle_zone)
            {
                _drop_box.spriteName = "BoxDisable";
            }
        }

        // 에고 이상
        if (_max_grade >= fcE_ITEM_GRADE.Grade_R)
        {
            if (_eo_drop_box_aura != null)
            {
                UnityEngine.Object.Destroy(_eo_drop_box_aura.gameObject);
            }
            _eo_drop_box_aura = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.UIGetItemAura, _reward_box, _EFFECT_DEPTH);
        }
    }

    /// <summary>
    /// Runs only while mission data exists. The potion cooldown updates only while the potion
    /// button is active.
    /// </summary>
    void Update()
    {
        if (fcSingleton<fcBattleManager>.Instance._mission_data != null)
        {
            if (_go_potion != null && _go_potion.activeSelf)
            {
                UpdatePotionCooltime();
            }

            switch (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type)
            {
                case fcE_MISSION_TYPE.BattleZone:
                case fcE_MISSION_TYPE.GuildMatch:
                    {
                        // The battle zone helper updates every frame in these modes, even before a
                        // player hero exists.
                        _battle_zone.Update();
                        if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero == null)
                        {
                            break;
                        }

                        // The gauge is hidden each frame and shown again only by the Return branch
                        // below.
                        _return_slider_obj.SetActive(false);

                        // There are three states. When return is available, the button is white
                        // and may flash an alarm. During a return, the gauge shows progress.
                        // Otherwise the button is greyed out.
                        if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.IsReturnEnable())
                        {
                            _return_sprite.color = Color.white;
                            _return_label.color = Color.white;
                            _is_return_progress = false;

                            // The alarm threshold is 25% of max HP, so with a max of 800 it is
                            // 200. It stays 0 when max HP is not positive, and then only the
                            // reward condition can trigger the alarm.
                            int alarm_hp = 0;
                            if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_max_hp > 0)
                            {
                                alarm_hp = (int)(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_max_hp * 0.25f);
                            }                        

                            if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_hp < alarm_hp ||
                                !fcSingleton<fcBattleManager>.Instance.p_is_able_reward_battle_zone)
                            {
                                // GuildMatch never shows the return alarm. The break leaves the
                                // switch for this frame.
                                if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.GuildMatch)
                                {
                                    break;
                                }

                                if (_return_alarm_effect == null)
                                {
                                    _return_alarm_effect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.ReturnAlarm, _return_button, 20);
                                }
                            }
                            else
                            {
                                if (_return_alarm_effect != null)
                                {
                                    fcSingleton<fcEffectManager>.Instance.DestroyEffect(_return_alarm_effect);
                                    _return_alarm_effect = null;
                                }
                            }
                        }
                        else if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_current_ai_state == fcE_AI_STATE.Return)
                        {
                            // The first frame of a return stores the remaining value as the total.
                            // Later frames measure progress against it.
                            if (!_is_return_progress)
                            {
                                _is_return_progress = true;
                                _return_total_value = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_ai_param1;
                            }

                            _return_slider_obj.SetActive(true);
                            // For a total of 5 with 2 remaining, the value is (5 - 2) / 5 = 0.6,
                            // shown as "60 %".
                            _return_slider.value = (_return_total_value - fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_ai_param1) / _return_total_value;
                            _return_slider_label.text = ((int)(_return_slider.value * 100)).ToString() + " %";

                            if (_return_alarm_effect != null)
                            {
                                fcSingleton<fcEffectManager>.Instance.DestroyEffect(_return_alarm_effect);
                                _return_alarm_effect = null;
                            }
                        }
                        else
                        {
                            if (_return_alarm_effect != null)
                            {
                                fcSingleton<fcEffectManager>.Instance.DestroyEffect(_return_alarm_effect);
                                _return_alarm_effect = null;
                            }

                            // Any other state greys out the return button and ends any tracked
                            // return progress.
                            _return_label.color = Color.gray;
                            _return_sprite.color = Color.gray;
                            _is_return_progress = false;
                        }

                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Writes each fixed label from its game text key. This covers the return, score, invite,
    /// replay and resurrection labels and the labels on the auto, retarget and normal attack
    /// buttons.
    /// </summary>
    public void ResetUILabel()
    {
        if (_return_label != null)
        {
            _return_label.text = fcSingleton<fcGameText>.Instance.GetText("GT_Battle_Return");
        }

        fcSingleton<fcUIManager>.Instance.SetUILabel(_go_battle_state, "LabelReturn", "GT_Battle_Zone_Score_Title", true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(_invite_object, "InviteLabel", "GT_TrainingZone_Management", true);

        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Replay", "GT_Mission_Restart", true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Resurrection", "GT_Mission_Resurrection", true);


        fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_auto_skill, "GT_Battle_UI_AutoSkill", true);
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_auto, "GT_Battle_UI_AutoMove", true);
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _reselect_target, "GT_Battle_UI_ReSelect", true);
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _BTN_norma_attack, "GT_Battle_UI_NormalAttack", true);

        fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_auto_replay, "GT_Mission_Restart", true);
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_auto_resurrection, "GT_Mission_Resurrection", true);
    }

    /// <summary>
    /// Shows the summed count of all non-null drop entries, not the number of entries. For example,
    /// entries with counts 2 and 3 display "5". Gold is shown comma-formatted.
    /// </summary>
    public void UpdateList()
    {
        int count = 0;
        foreach (fcRewardData info in fcSingleton<fcPlayerInfo>.Instance.p_drop_item_list)
        {
            if (info != null)
            {
                count += info.count;
            }
        }

        _item_count.text = count.ToString();
        _gold_mount.text = fcSingleton<fcGameText>.Instance.GetNumberComma(fcSingleton<fcPlayerInfo>.Instance.p_drop_gold);
    }

    /// <summary>
    /// Writes the remaining potion count into the potion button's LabelReturn child.
    /// </summary>
    public void UpdatePotion()
    {
        fcSingleton<fcUIManager>.Instance.SetUILabel(_go_potion, "LabelReturn", fcSingleton<fcBattleManager>.Instance.p_potion_count.ToString());
    }

    /// <summary>
    /// Goes through the same checks as a click on the potion button.
    /// </summary>
    public void UsePotion()
    {
        Event_Click(_btn_potion);
    }

    // 포션 쿨타임 UI 업데이트
    void UpdatePotionCooltime()
    {
        // The cooldown display updates only while the battle room is in the Run state.
        if (fcSingleton<fcBattleManager>.Instance.p_battle_room_state != fcE_BATTLEROOM_STATE.Run)
        {
            return;
        }

        int cool_time = 0;

        fcCharacter player_hero = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero;
        bool isUsePotionTime = player_hero.IsUsePotionTime();

        if (!isUsePotionTime)
        {
            // The remaining time is rounded up. With a max of 10 and a current value of 7.3, the
            // label shows 3 and the fill is 1 - 0.73 = 0.27.
            cool_time = (int) Mathf.Ceil(player_hero.p_max_potion_cooltime - player_hero.p_current_potion_cooltime);
        }

        if (cool_time > 0)
        {
            _potion_cooltime.fillAmount = 1 - ((player_hero.p_current_potion_cooltime / player_hero.p_max_potion_cooltime));
            _lbl_potion_cooltime.text = cool_time.ToString();

            _cooltime_done = false;
        }
        else
        {
            _potion_cooltime.fillAmount = 0;
            _lbl_potion_cooltime.text = string.Empty;
        }

        // The ready effect plays once, on the first frame potions are usable again after a
        // cooldown.
        if(isUsePotionTime && !_cooltime_done)
        {
            _cooltime_done = true;

            fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.UISkillMaxCooltime, _go_potion, _EFFECT_DEPTH);
        }
    }

    /// <summary>
    /// Clears the skill selection effects and re-evaluates the condition effects. It also destroys
    /// the low-HP potion alarm if one exists.
    /// </summary>
    public void OnGameResultShow()
    {
        SkillButtonEffect(null);
        ConditionSkillEffect();

        if (_eo_potion_alarm != null)
        {
            UnityEngine.Object.Destroy(_eo_potion_alarm.gameObject);
        }
    }

    /// <summary>
    /// In BattleZone and GuildMatch this takes the same path as clicking the return button. With no
    /// mission data, or in other modes, it does nothing.
    /// </summary>
    public void ReturnHome()
    {
        if (fcSingleton<fcBattleManager>.Instance._mission_data == null)
        {
            return;
        }

        if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.BattleZone ||
            fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.GuildMatch)
        {
            Event_Click(_BTN_Return);
        }
    }

    /// <summary>
    /// Does nothing when Awake found no invite button.
    /// </summary>
    public void ShowInviteButton(bool is_show)
    {
        if (_invite_object != null)
        {
            _invite_object.SetActive(is_show);
        }
    }

    /// <summary>
    /// Expects mission data to be non-null. It shows the sector index minus one followed by the
    /// localized round word, so index 4 shows "3" plus that word.
    /// </summary>
    public void UpdateRound()
    {
        if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type != fcE_MISSION_TYPE.EndlessDungeon)
        {
            return;
        }
        fcSingleton<fcUIManager>.Instance.SetUILabel(_go_round, "RoundLabel", (fcSingleton<fcBattleManager>.Instance.p_current_sector_index - 1).ToString() + " " + fcSingleton<fcGameText>.Instance.GetText("GT_Round"));
    }
}
