/*
 * Drives a mission info popup: it shows the selected mission's remaining play count, its required
 * or recommended power next to the player's own, and its time window. Show picks which of the
 * three child panels apply to the current mission type and then calls UpdateLabel, which fills
 * each active panel and may hide panels again. The reset button opens a counting box whose chosen
 * count is sent to the server. Opening and closing run through a tween, and closing deactivates
 * the object only once the reverse animation has finished.
 */
using System;
using UnityEngine;


// Game_Stage 알림창 정보
public class fcUIM_Stage_Mission_Info : MonoBehaviour {

    private const string _btn_init = "Btn_Init";

    private GameObject _go_count_info = null;       // 플레이 가능 갯수 정보
    private GameObject _go_enter_info = null;
    private GameObject _go_endtime_info = null;
    private GameObject _go_init_button = null;

    private fcUITween _tw = null;

    private fcEffectObject _init_eo = null;
    private fcEffectObject _eo = null;

    private UISprite _bg = null;
    private UILabel _la = null;
    private int _old_height = 0;

    /// <summary>
    /// Looks up the child panels once. The object then starts hidden, so Show(true) must run before
    /// any panel is seen.
    /// </summary>
    void Awake()
    {
        _go_count_info = fcGameObject.FindChild(gameObject, "MissionCountInfo");
        _go_enter_info = fcGameObject.FindChild(gameObject, "MissionEnterInfo");
        _go_endtime_info = fcGameObject.FindChild(gameObject, "MissionEndTime");
        // The returned object is the reset button itself. Show hides it on every open, and only
        // UpdateLabel turns it back on.
        _go_init_button = fcUIEventButton.EventClick(gameObject, _btn_init, fcE_SOUND_TYPE.Button);

        fcGameObject.FindComponent<fcUITween>(gameObject, "Ani", ref _tw);

        // The background and label belong to the end-time panel and are used only by its height
        // adjustment.
        fcGameObject.FindComponent<UISprite>(_go_endtime_info, "BG", ref _bg, false);
        fcGameObject.FindComponent<UILabel>(_go_endtime_info, "EndTime_Label", ref _la, false);

        gameObject.SetActive(false);
        ResetUILabel();
    }

    public void ResetUILabel()
    {
    }

    public bool Onback()
    {
        // Always reports the back action as not handled.
        return false;
    }

    public void UpdateLabel()
    {
        // 시작 횟수 제한
        _go_count_info.SetActive(false);
        fcDataInfoMission select_mission_data = fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data;
        if (select_mission_data == null)
        {
            return;
        }

        int blank_play_count = fcSingleton<fcBattleRecordManager>.Instance.GetMissionPlayableCount(select_mission_data._key);
        int max_play_count = select_mission_data._max_clear_count;
        // Treasure missions ignore the mission's own limit and take the maximum from the player's
        // VIP level instead.
        if (select_mission_data._sub_mission_type == fcE_SUB_MISSION_TYPE.Treasure)
        {
            max_play_count = fcSingleton<fcDataManager>.Instance.GetVipContentsValue(fcSingleton<fcPlayerInfo>.Instance.p_base_info._vip, fcE_VIP_CONTENTS_TYPE.GoblinDungeon);
        }
        string local_str = "GT_Mission_Count";
        if (max_play_count > 0)
        {
            _go_count_info.SetActive(true);
            if (select_mission_data._mission_type == fcE_MISSION_TYPE.DailyDungeon)
            {
                // 일일 던전일때 시간을 체크해 보고 현재 시간을 이용할수 없으면 카운트 표시 하면 안됨.
                bool time_check = fcSingleton<fcPlayerInfo>.Instance.IsActiveDailyDungeon(select_mission_data);
                // For daily dungeons the count is shown only while the dungeon is currently open,
                // and the later steps read activeSelf to pick this up.
                _go_count_info.SetActive(time_check);
            }

            if (_go_count_info.activeSelf)
            {
                // The reset button appears only if resetting one play has a positive cost.
                // Otherwise it stays hidden from Show.
                if (fcSingleton<fcDataManager>.Instance._other_data.GetMissionInitCost(
                    select_mission_data._sub_mission_type, select_mission_data._clear_count_group_key, 1) > 0)
                {
                    _go_init_button.SetActive(true);
                }

                // A daily dungeon with no plays left gets a highlight effect on the reset button.
                // The effect is created on first need and reused afterwards, so it is only toggled
                // later.
                if (blank_play_count <= 0 && select_mission_data._mission_type == fcE_MISSION_TYPE.DailyDungeon)
                {
                    if (_init_eo == null)
                    {
                        _init_eo = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.StaminaPurchase, _go_init_button, 50);
                    }
                    _init_eo.gameObject.SetActive(true);
                }
                else if (_init_eo != null)
                {
                    _init_eo.gameObject.SetActive(false);
                }
            }
            fcSingleton<fcUIManager>.Instance.SetSprite(_go_count_info, "SkipType", "StartCount");
        }
        if (_go_count_info.activeSelf)
        {
            string count_str = blank_play_count.ToString();
            // A zero or negative count is always displayed as a red 0 using NGUI color markup,
            // rather than as a negative number.
            if (blank_play_count <= 0)
            {
                count_str = "[ff0000]0[-]";
            }
            // The first Replace starts from the GT_Mission_Count text. The second one keeps
            // working on the same text buffer, which is then read back through p_temp_text. For
            // example, 2 plays left of 5 fills {c} with 2 and {m} with 5.
            fcGameText.Replace(local_str, "{c}", count_str);
            fcGameText.Replace("{m}", max_play_count.ToString());
            fcSingleton<fcUIManager>.Instance.SetUILabel(_go_count_info, "Count", fcGameText.p_temp_text);

            fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "InitTime_Label", fcSingleton<fcPlayerInfo>.Instance.GetInitTime());
        }

        if (_go_enter_info.activeSelf)
        {
            int point = fcSingleton<fcPlayerInfo>.Instance.GetBattlePoint(select_mission_data._deck_type);
            int battle_point = 0;
            fcGameText.SetText("GT_Power");
            // A positive entry requirement takes precedence and is labelled as required power.
            // Otherwise the recommended power is shown.
            if (select_mission_data._enter_battle_point > 0)
            {
                battle_point = select_mission_data._enter_battle_point;
                fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Recommend_Label", "GT_EnterBattlePoint", true);
            }
            else
            {
                battle_point = select_mission_data._recommend_battle_point;
                fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Recommend_Label", "GT_RecommendPoint", true);
            }
            string str_pow = fcSingleton<fcGameText>.Instance.GetNumberComma(battle_point);
            // The target value turns red when the player's power for this deck type is below it.
            // For example, 9,500 against 10,000 shows 10,000 in red.
            if (point < battle_point)
            {
                str_pow = "[ff0000]" + str_pow + "[-]";
            }
            fcGameText.Replace("{Value}", str_pow);
            fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Recommend_Value_Label", fcGameText.p_temp_text);

            fcGameText.SetText("GT_Power");
            fcGameText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma(point));
            fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "MyPoint_Value_Label", fcGameText.p_temp_text);
            fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "MyPoint_Label", "GT_MyPowerPoint", true);
        }

        // 시즌 마감 날짜
        if (_go_endtime_info.activeSelf)
        {
            fcE_RANKING_TYPE ranking_type = fcE_RANKING_TYPE.None;

            // The background's original height is cached on the first update and restored on every
            // later one. Without this, repeated updates would keep the height grown by earlier
            // calls.
            if (_old_height <= 0)
            {
                _old_height = _bg.height;
            }
            _bg.height = _old_height;
            _bg.transform.localPosition = new Vector3(_bg.transform.localPosition.x, 0f, 0f);


            // The BattleZone sub-type is checked before the mission types, so it wins if both
            // would match.
            if (select_mission_data._sub_mission_type == fcE_SUB_MISSION_TYPE.BattleZone)
            {
                ranking_type = fcE_RANKING_TYPE.BattlePointTotal;
            }
            else if (select_mission_data._mission_type == fcE_MISSION_TYPE.RankingMatch)
            {
                ranking_type = fcE_RANKING_TYPE.RankingMatchTotal;
            }
            else if (select_mission_data._mission_type == fcE_MISSION_TYPE.WorldBoss)
            {
                ranking_type = fcE_RANKING_TYPE.WorldBossTotal;
            }

            // 전투력 랭킹 오픈 일자 및 시간
            if (ranking_type != fcE_RANKING_TYPE.None)
            {
                int set_date_week = 0;
                int set_date_time_hour = 0;
                int set_date_time_min = 0;
                fcE_TIME_TYPE time_type = fcE_TIME_TYPE.None;
                // If no time information exists for the ranking, the code falls through to the
                // DeathMatch check and may end up hiding the panel.
                if (fcSingleton<fcDataManager>.Instance._other_data.GetTimeContentInfo(
                        ranking_type, ref time_type, ref set_date_week, ref set_date_time_hour, ref set_date_time_min))
                {
                    DateTime startTime = fcSingleton<fcPlayerInfo>.Instance.GetServerTime(set_date_week);
                    // The end is the start plus set_date_time_min, added as seconds.
                    DateTime endTime = startTime.AddSeconds(set_date_time_min);

                    string strState = "[ff0000]";
                    strState += fcSingleton<fcPlayerInfo>.Instance.GetTransLocalTime(startTime).ToString("HH:mm");
                    strState += " ~ ";
                    strState += fcSingleton<fcPlayerInfo>.Instance.GetTransLocalTime(endTime).ToString("HH:mm");
                    strState += "[-]";

                    fcGameText.SetText("GT_Calculation_End_Start");
                    fcGameText.Append("\n" + strState);
                    fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "EndTime_Label", fcGameText.p_temp_text);

                    _SetSpriteHeight();

                    // Returning here keeps the panel visible and skips the hide at the end of the
                    // method.
                    return;
                }
            }
            

            // This tests the sub-type, while Show enabled the panel by mission type. Missions that
            // don't match here lose the panel at the end of the method.
            if ((select_mission_data._sub_mission_type == fcE_SUB_MISSION_TYPE.DeathMatch))
            {
                fcGameText.Reset();
                fcGameText.Append("[000000][-]" + fcSingleton<fcGameText>.Instance.GetText("GT_Mission_StartTime", true));
                foreach (fcIntParams param in fcSingleton<fcDataManager>.Instance._other_data.p_deathmatch_open_time)
                {
                    // _param1 is given in hours and converted to seconds for GetServerTime.
                    // _param2 is the length of the window in hours, and each window adds one line
                    // to the label.
                    DateTime startTime = fcSingleton<fcPlayerInfo>.Instance.GetServerTime(param._param1 * 60 * 60);     //전투 시작 시간
                    DateTime endTime = startTime.AddHours(param._param2);                                       // 전투 종료 시간

                    string strState = fcSingleton<fcPlayerInfo>.Instance.GetTransLocalTime(startTime).ToString("HH:mm") + " ~ " + fcSingleton<fcPlayerInfo>.Instance.GetTransLocalTime(endTime).ToString("HH:mm");

                    fcGameText.Append("\n" + strState);
                }
                fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "EndTime_Label", fcGameText.p_temp_text);

                _SetSpriteHeight();

                return;
            }

            // Any mission type that reaches this point has nothing to show, so the panel is
            // hidden.
            _go_endtime_info.SetActive(false);
        }        
    }

    /// <summary>
    /// Grows the background to fit the label plus 50 units of padding, and never shrinks it. For
    /// example, with a 100-high background and an 80-high label the target is 130, so the
    /// background moves down by 15 and becomes 130 tall.
    /// </summary>
    void _SetSpriteHeight()
    {
        int height = _la.height + 50;
        if (_bg.height < height)
        {
            float posy = (height - _bg.height) / 2f;
            _bg.transform.localPosition = new Vector3(_bg.transform.localPosition.x, -posy, 0f);
            _bg.height = height;
        }
    }

    public void Show(bool show)
    {
        if (show)
        {
            _go_init_button.SetActive(false);
            gameObject.SetActive(true);

            fcDataInfoMission mission_data = fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data;
            if (mission_data != null)
            {
                // The enter panel shows for Normal, DailyDungeon and Raid missions, and for any
                // other mission that has a positive entry requirement.
                if (mission_data._mission_type == fcE_MISSION_TYPE.Normal ||
                    mission_data._mission_type == fcE_MISSION_TYPE.DailyDungeon ||
                    mission_data._mission_type == fcE_MISSION_TYPE.Raid)
                {
                    _go_enter_info.SetActive(true);
                }
                else if(mission_data._enter_battle_point > 0)
                {
                    _go_enter_info.SetActive(true);
                }
                else
                {
                    _go_enter_info.SetActive(false);
                }

                if (mission_data._mission_type == fcE_MISSION_TYPE.Normal ||
                    mission_data._mission_type == fcE_MISSION_TYPE.DailyDungeon)
                {
                    _go_count_info.SetActive(true);
                }
                else
                {
                    _go_count_info.SetActive(false);
                }

                if (mission_data._mission_type == fcE_MISSION_TYPE.WorldBoss ||
                    mission_data._mission_type == fcE_MISSION_TYPE.RankingMatch ||
                    mission_data._mission_type == fcE_MISSION_TYPE.DeathMatch ||
                    (mission_data._mission_type == fcE_MISSION_TYPE.BattleZone && mission_data._sub_mission_type == fcE_SUB_MISSION_TYPE.BattleZone))
                {
                    _go_endtime_info.SetActive(true);
                }
                else
                {
                    _go_endtime_info.SetActive(false);
                }
                // UpdateLabel runs only when a mission is selected. With no mission, the panels
                // keep whatever state the previous open left them in.
                UpdateLabel();
            }

            // Any effect still stored in _eo is destroyed on each open, which leaves ShowEffect
            // with nothing to toggle until it is set again.
            if (_eo != null)
            {
                GameObject.Destroy(_eo.gameObject);
                _eo = null;
            }

            _tw.Forward(null);
        }
        else
        {
            // Deactivation waits for the reverse tween's callback, and the tween is rewound first
            // so the next Forward starts from the beginning.
            _tw.Reverse(() =>
                {
                    _tw.ResetBeginnig();
                    gameObject.SetActive(false);
                });
        }
    }

    void Event_Click(string name)
    {
        if (name == _btn_init)
        {
            fcDataInfoMission mission_data = fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data;
            if (mission_data == null) return;

            // The highlight is hidden as soon as the button is pressed, whether or not a reset
            // follows.
            if (_init_eo != null)
            {
                _init_eo.gameObject.SetActive(false);
            }

            int init_count = fcSingleton<fcBattleRecordManager>.Instance.GetMissionInitCount(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._key);
            int init_max = fcSingleton<fcDataManager>.Instance.GetVipContentsValue(fcSingleton<fcPlayerInfo>.Instance.p_base_info._vip, fcE_VIP_CONTENTS_TYPE.NormalMissionInitRight);

            // Once the player has used every reset their VIP level allows, only an OK message is
            // shown and no counting box opens.
            if (init_count >= init_max)
            {
                fcGameText.SetText("GT_Max_Over_Play_Count_Init");
                fcGameText.Append("\n" + fcSingleton<fcGameText>.Instance.GetText("GT_Vip_Level_Up_Please", true));
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK);
                return;
            }

            fcGameText.SetText("GT_Mission_Init_Contents");
            fcGameText.Append("\n" + fcSingleton<fcGameText>.Instance.GetText("GT_Vip_PurchaseRight_Count", true));
            fcGameText.Replace("{Value}", init_count.ToString());
            fcGameText.Replace("{Max}", init_max.ToString());
            // The counting box is capped at the resets still left. For example, a VIP limit of 3
            // with 1 already used allows up to 2.
            fcSingleton<fcUIManager>.Instance.p_counting_box.Show(fcGameText.p_temp_text, fcE_VIP_CONTENTS_TYPE.NormalMissionInitRight, fcE_REWARD_TYPE.CaratReward, init_max - init_count, ct =>
                {
                    // A request is sent only for a positive count, so choosing zero or cancelling
                    // sends nothing.
                    if (ct > 0)
                    {
                        fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_BattleRecordInitReq(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._key, ct);
                    }
                });
        }
    }

    static fcUIG_CountingBox.Callback_Int ala;

    public void ShowEffect(bool show)
    {
        // Does nothing while no effect is stored, and it only calls SetActive when the active
        // state actually changes.
        if (_eo != null)
        {
            if (show)
            {
                if (!_eo.gameObject.activeSelf)
                {
                    _eo.gameObject.SetActive(true);
                }
            }
            else
            {
                if (_eo.gameObject.activeSelf)
                {
                    _eo.gameObject.SetActive(false);
                }
            }
        }
    }

}
