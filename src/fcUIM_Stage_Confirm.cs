/*
 * Shows the stage entry confirmation popup for the mission selected in fcPlayerInfo, and starts
 * that mission when its OK button is pressed. Show fills in the stamina cost, the icon and the
 * message from the mission data. It also places the OK button at the right or centre anchor and
 * shows or hides the child skip panel; the tween then calls OnFinish to set the final active
 * state. Event_Click runs the entry checks, handles raid and endless dungeon entries separately,
 * and otherwise opens skill selection with StartBattle as the callback, which sends the start
 * request. CheckStartSingle holds an ordered list of entry checks, each returning false on
 * failure.
 */
using UnityEngine;

public class fcUIM_Stage_Confirm : MonoBehaviour {

    /// <summary>
    /// Name of the OK child; Awake registers it as a click target and Event_Click compares incoming
    /// names against it.
    /// </summary>
    const string _btn_ok = "OKButton";

    GameObject _go_ok_button;
    /// <summary>
    /// Anchors whose local positions are copied onto the OK button: the right one when the skip
    /// panel sits beside it, the centre one when it does not.
    /// </summary>
    GameObject _go_center_pos;
    GameObject _go_right_pos;

    /// <summary>
    /// Popup tween: Forward on show and Reverse on hide, both finishing with OnFinish.
    /// </summary>
    fcUITween _tp;
    /// <summary>
    /// Target visibility, read by OnFinish once the tween ends, so it decides whether the object
    /// stays active.
    /// </summary>
    bool _show;

    UISprite _icon;

    fcUIM_Stage_Confirm_Skip _skip;

    /// <summary>
    /// Cached by Show from the selected mission so Event_Click branches on the sub type the popup
    /// was opened with.
    /// </summary>
    fcE_SUB_MISSION_TYPE _sub_mission_type = fcE_SUB_MISSION_TYPE.Normal;
    GameObject _go_sale;

    public bool p_show {
        get { return _show; }
    }

    public fcUIM_Stage_Confirm_Skip p_skip {
        get{ return _skip; }
    }

    public bool p_skip_show {
        // False when no skip panel was found in Awake.
        get { return _skip == null ? false : _skip.p_show; }
    }

    /// <summary>
    /// Resolves child objects once; the Skip lookup may leave _skip null, which p_skip_show and
    /// OnBack allow for.
    /// </summary>
    void Awake() {
        fcGameObject.FindComponent(gameObject, "PopupAni", ref _tp, true);
        fcGameObject.FindComponent(gameObject, "Icon", ref _icon, false);
        fcGameObject.FindComponent(gameObject, "Skip", ref _skip, false);
        _go_center_pos = fcGameObject.FindChild(gameObject, "CenterPos");
        _go_right_pos = fcGameObject.FindChild(gameObject, "RightPos");
        _go_sale = fcGameObject.FindChild(gameObject, "Sale");
        _go_sale.SetActive(false);
        _go_ok_button = fcUIEventButton.EventClick(gameObject, _btn_ok, fcE_SOUND_TYPE.Button);
        ResetUILabel();
    }

    public void ResetUILabel() {
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "RewardLabel", "GT_Reward_Items", true);
    }

    /// <summary>
    /// Back is consumed only while one of the skip panel's popups is open; returning false lets the
    /// caller handle it.
    /// </summary>
    public bool OnBack() {
        if (_skip != null && _skip.p_show)
            return _skip.OnBack();
        return false;
    }
    
    public void Show(bool show) {
        // The do/while(false) lets the hide branch break out early while still reaching the _show
        // assignment below.
        do {
            if (show == true) {
                gameObject.SetActive(true);
                fcDataInfoMission mission_data = fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data;
                if (mission_data == null)
                    return;

                // OnFinish runs when the tween ends and applies _show, which this method sets to
                // true at its end.
                _tp.Forward(OnFinish);

                fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_ok, "StaminaLabel", mission_data._stamina_value.ToString(), false);

                // Stamina types map to icon sprites: BattleZone and DeathMatch share one,
                // NonePVPZone and GuildMatch share another, and any other type falls back to
                // Icon_06.
                if (mission_data._stamina_type == fcE_STAMINA_TYPE.Raid) _icon.spriteName = "RaidStamina";
                else if (mission_data._stamina_type == fcE_STAMINA_TYPE.BattleZone || mission_data._stamina_type == fcE_STAMINA_TYPE.DeathMatch) _icon.spriteName = "PvpStamina";
                else if (mission_data._stamina_type == fcE_STAMINA_TYPE.NonePVPZone) _icon.spriteName = "PvpStamina2";
                else if (mission_data._stamina_type == fcE_STAMINA_TYPE.EndlessDungeon) _icon.spriteName = "DungeonStamina";
                else if (mission_data._stamina_type == fcE_STAMINA_TYPE.GuildMatch) _icon.spriteName = "PvpStamina2";
                else _icon.spriteName = "Icon_06";

                _sub_mission_type = mission_data._sub_mission_type;

                // Normal and max-level missions show the entry message and put OK on the right
                // with the skip panel beside it.
                if (_sub_mission_type == fcE_SUB_MISSION_TYPE.Normal || _sub_mission_type == fcE_SUB_MISSION_TYPE.MaxLevelMission) {
                    fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Message", "GT_Enter_Mission_Message", true);
                    fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_ok, "GT_Enter", true);
                    _go_ok_button.transform.localPosition = _go_right_pos.transform.localPosition;
                    _skip.ShowUI(true);
                }
                else {
                    fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Message", string.Empty, false);
                    fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_ok, "GT_Enter", true);
                    // Other sub types hide the message; only endless and daily dungeon missions
                    // keep the skip panel, and the rest centre the OK button alone.
                    if (mission_data._mission_type == fcE_MISSION_TYPE.EndlessDungeon || mission_data._mission_type == fcE_MISSION_TYPE.DailyDungeon) {
                        _go_ok_button.transform.localPosition = _go_right_pos.transform.localPosition;
                        _skip.ShowUI(true);
                    }
                    else {
                        _go_ok_button.transform.localPosition = _go_center_pos.transform.localPosition;
                        _skip.ShowUI(false);
                    }
                }
            }
            else {
                // Hiding an already hidden popup skips the reverse tween.
                if (_show == show)
                    break;
                _tp.Reverse(OnFinish);
            }
        } while (false);
        _show = show;
    }

    /// <summary>
    /// Skips the tween; clearing _show means a later OnFinish call keeps the object inactive.
    /// </summary>
    public void ImmediatelyHide() {
        _show = false;
        gameObject.SetActive(false);
    }

    void OnEnable() {}

    /// <summary>
    /// Tween completion callback: the object stays active after Forward because _show is true, and
    /// goes inactive after Reverse because it is false.
    /// </summary>
    public void OnFinish() {
        gameObject.SetActive(_show);
    }

    void NormalStartBattle() {
        // Non-skip call to the normal mission starter; the skip panel calls the same method with
        // true and 0 or 1.
        fcSingleton<fcUIManager>.Instance.p_stage_ui.p_Normal_Mission.StartBattle(false, 0);
    }

    /// <summary>
    /// Each failed step breaks out of the do/while(false), leaving the popup open.
    /// </summary>
    public void Event_Click(string name) {
        do {
            if (_btn_ok == name) {
                // While the MatchGameMode content flag is on, only DeathMatch and TrainingZone
                // missions pass; every other type gets a not-public message.
                if (fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.MatchGameMode) && _sub_mission_type != fcE_SUB_MISSION_TYPE.DeathMatch && _sub_mission_type != fcE_SUB_MISSION_TYPE.TrainingZone) {
                    ((fcUIG_BoxBase)fcSingleton<fcUIManager>.Instance.p_message_box).ShowMessageFromGameText("GT_Not_Public_Contents_2");
                    break;
                }

                // 콘텐츠가 막힌 경우에는 들어가지 않습니다.
                if (fcPlayerInfo.CheckStartSingle(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data) == false)
                    break;

                // Raid entries switch to the raid scene instead of opening skill selection;
                // SetReservationScene is called before ChangeScene.
                if (_sub_mission_type == fcE_SUB_MISSION_TYPE.Raid) {
                    fcSingleton<fcUIManager>.Instance.SetReservationScene();
                    fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Raid);
                    fcSingleton<fcUIManager>.Instance.p_raid_ui.SetData(false);
                    break;
                }
                if (_sub_mission_type == fcE_SUB_MISSION_TYPE.EndlessDungeon) {
                    // Example: a score of 900 against a recommended 1000 asks OK/Cancel first, and
                    // only OK goes on to skill selection; a score of 1000 or more skips the
                    // prompt.
                    if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.GetAngleStoneScore() < fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._recommend_angelstone_point) {
                        fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Not_Recommend_AngelStone_Point", fcE_MESSAGE_BOX_TYPE.OK_CANCEL, (type) =>
                        {
                            if (type == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK) {
                                fcSingleton<fcUIManager>.Instance.p_select_skill.Show(true, fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._deck_type, StartBattle);
                            }
                        });
                    }
                    else {
                        fcSingleton<fcUIManager>.Instance.p_select_skill.Show(true, fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._deck_type, StartBattle);
                    }
                    break;
                }

                // Every other mission opens skill selection for its deck type, with StartBattle as
                // the callback.
                fcSingleton<fcUIManager>.Instance.p_select_skill.Show(true, fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._deck_type, StartBattle);
                break;
            }
        } while (false);
    }

    /// <summary>
    /// Lets other code trigger the OK flow without a button event.
    /// </summary>
    public void Click_OK() {
        Event_Click(_btn_ok);
    }

    /// <summary>
    /// 선택한 미션을 진행해도 좋은 것인지 살펴봅니다.
    /// </summary>
    public static bool CheckStartSingle(fcDataInfoMission data) {
        // Checks run in a fixed order and stop at the first failure.
        if (data == null)
            return false;

        // 진입 전 아이템 슬롯은 무조건 체크해야 합니다.
        if(data._is_check_inventory)
            if (!fcSingleton<fcPlayerInfo>.Instance.CheckItemSlot())
                return false;

        // Set for daily dungeons and treasure missions, which show their own prerequisite message
        // instead of the one GetMissionConditionKey is asked to show.
        bool use_other_message = false;

        // 분야 PVP 미션일 경우 진입 시간을 체크해줘야 됩니다.
        if (data._sub_mission_type == fcE_SUB_MISSION_TYPE.BattleZone) {
            // BattleZone missions are refused while the BattlePointTotal ranking is in its
            // calculation time.
            if (fcSingleton<fcPlayerInfo>.Instance.IsMissionCalculationTime(fcE_RANKING_TYPE.BattlePointTotal, false)) {
                ((fcUIG_BoxBase)fcSingleton<fcUIManager>.Instance.p_message_box).ShowMessageFromGameText("GT_Time_NoEnter");
                return false;
            }
        }
        else if (data._sub_mission_type == fcE_SUB_MISSION_TYPE.WorldBoss) {
            // WorldBoss uses the same time check with true passed, and shows no message here.
            if (fcSingleton<fcPlayerInfo>.Instance.IsMissionCalculationTime(fcE_RANKING_TYPE.WorldBossTotal, true))
                return false;
        }
        else if (data._mission_type == fcE_MISSION_TYPE.DailyDungeon) {
            // A closed daily dungeon shows the cannot-enter text followed, on a new line, by its
            // active time string.
            if (!fcSingleton<fcPlayerInfo>.Instance.IsActiveDailyDungeon(data)) {
                string text = fcSingleton<fcGameText>.Instance.GetText("GT_Daily_Dungeon_Cannot_Enter");
                text += "\n";
                text += fcSingleton<fcPlayerInfo>.Instance.GetActiveDailyDungeonTimeString(data);
                ((fcUIG_BoxBase)fcSingleton<fcUIManager>.Instance.p_message_box).ShowMessage(text);
                return false;
            }
            use_other_message = true;
        }
        else if (data._sub_mission_type == fcE_SUB_MISSION_TYPE.Treasure) {
            use_other_message = true;
        }

        // 선행 미션 검사를 합니다.
        if (fcSingleton<fcBattleRecordManager>.Instance.GetMissionConditionKey(data, !use_other_message) == false) {
            if (use_other_message)
                ((fcUIG_BoxBase)fcSingleton<fcUIManager>.Instance.p_message_box).ShowMessageFromGameText("GT_Enable_Mission_Other");
            return false;
        }

        // 전투력 검사를 합니다.
        if (fcSingleton<fcPlayerInfo>.Instance.CheckBattlePoint(data) == false)
            return false;

        if (fcSingleton<fcPlayerInfo>.Instance.CheckStaminaAndPurchase(data) == false)
            return false;

        // 현재 일반 미션일 경우, 회수체크를 해줍니다.
        if (data._clear_count_group_key > 0) {
            int init_count = fcSingleton<fcBattleRecordManager>.Instance.GetMissionInitCount(data._key);
            int playable_count = fcSingleton<fcBattleRecordManager>.Instance.GetMissionPlayableCount(data._key);
            // Example: with 0 playable runs, an init count of 2 and a VIP maximum of 3, the count
            // reset opens; with an init count of 3 the max-over message shows instead. Both cases
            // return false.
            if (playable_count <= 0)
            {
                int max_val = fcSingleton<fcDataManager>.Instance.GetVipContentsValue(fcSingleton<fcPlayerInfo>.Instance.p_base_info._vip, fcE_VIP_CONTENTS_TYPE.NormalMissionInitRight);
                if (init_count >= max_val) {
                    ((fcUIG_BoxBase)fcSingleton<fcUIManager>.Instance.p_message_box).ShowMessageFromGameText("GT_Max_Over_Play_Count");
                }
                else
                {
                    fcSingleton<fcUIManager>.Instance.p_stage_ui.InitMissionCount();
                }
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Reads the selection again at callback time and sends the start request with the mission key
    /// and false.
    /// </summary>
    void StartBattle() {
        var data = fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data;
        if (data == null)
            return;
        fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_StartBattleReq(data._key, false);
    }
}
