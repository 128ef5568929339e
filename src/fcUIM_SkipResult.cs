/*
 * Runs the result popup for a chain of mission skips. It animates a level and experience bar, a
 * gold total, a guild point total and one list row per skip. Show(true) records the starting level
 * and experience and clears the totals. Each SetSkip call reads the new level, adds guild points
 * and appends a row. It then starts _update, which animates the bar and gold and sends the next
 * skip request until the requested count is reached or stamina or inventory stops the chain. The
 * close button appears only when the chain has ended. Closing calls p_on_close once and then
 * clears it.
 */
using System.Collections;
using UnityEngine;

public class fcUIM_SkipResult : MonoBehaviour
{
    private const string _btn_close = "Btn_Close";
    private const string _bg = "BackBG";

    private GameObject _go_btn_close = null;
    private UILabel _label_gold_value = null;
    private UILabel _label_guild_value = null;
    private UILabel _label_level_value = null;
    private UILabel _label_title = null;
    private UILabel _label_level_text = null;

    private UISlider _hero_exp = null;
    private fcUIM_SkipResult_ScrollView _sv = null;

    /// <summary>
    /// _skip_cnt is the number of skips requested, and _cur_skip_cnt is the number of the latest
    /// skip reported to SetSkip.
    /// </summary>
    private int _skip_cnt = 0;
    private int _cur_skip_cnt = 0;
    private int _gold = 0;
    private int _gp = 0;

    /// <summary>
    /// The _prev_* values are what the bar currently shows, and the animation moves them toward the
    /// _cur_* targets. Experience is stored as a fraction from 0 to 1 of the level's maximum.
    /// </summary>
    private int _prev_level = 0;
    private int _cur_level = 0;
    private float _prev_exp = 0.0f;
    private float _cur_exp = 0.0f;

    /// <summary>
    /// _is_end gates closing: clicks on the close button or background are ignored until SkipEnd
    /// sets it.
    /// </summary>
    private bool _is_end = false;
    private fcUIB_Result_LevelUp _level_up_ui = null;

    private Callback _on_close = null;

    public bool p_is_end
    {
        get
        {
            return _is_end;
        }
    }

    public Callback p_on_close
    {
        get
        {
            return _on_close;
        }
        set
        {
            _on_close = value;
        }
    }
    void Awake()
    {
        // The close button and the background both report clicks by name to Event_Click. Only the
        // button's object is kept, so it can be hidden until the end.
        _go_btn_close = fcUIEventButton.EventClick(gameObject, _btn_close, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _bg, fcE_SOUND_TYPE.Button);

        fcGameObject.FindComponent<UILabel>(gameObject, "Value_Gold", ref _label_gold_value);
        fcGameObject.FindComponent<UILabel>(gameObject, "Value_Guild", ref _label_guild_value);
        fcGameObject.FindComponent<UILabel>(gameObject, "Value_HeroLevel", ref _label_level_value);
        fcGameObject.FindComponent<UILabel>(gameObject, "TitleLabel", ref _label_title);
        fcGameObject.FindComponent<UILabel>(gameObject, "Label_HeroLevel", ref _label_level_text);

        fcGameObject.FindComponent<UISlider>(gameObject, "Hero_Progress", ref _hero_exp);
        fcGameObject.FindComponent<fcUIM_SkipResult_ScrollView>(gameObject, "ScrollView", ref _sv);

        fcGameObject.FindComponent<fcUIB_Result_LevelUp>(gameObject, "LevelupNotify", ref _level_up_ui);

        ResetUILabel();
    }

    public void ResetUILabel()
    {
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Gold", "GT_Get_Gold");
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Guild", "GT_Guild_GuildPoint");
    }

    public void Show(bool is_show, int skip_cnt = 0)
    {
        if (is_show)
        {
            // Hides the close button and clears the end flag so a new chain cannot be closed
            // early.
            _go_btn_close.SetActive(false);
            _is_end = false;

            _skip_cnt = skip_cnt;
            _gold = 0;
            _gp = 0;

            _level_up_ui.Show(false);

            // Below the maximum hero level, or with PlayerSkill content off, the bar tracks the
            // hero. Otherwise it tracks the player level from base info. Example: hero exp 30 of
            // max 120 gives 0.25.
            if (!IsEndLevel())
            {
                _prev_level = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level;

                if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_max_exp > 0)
                    _prev_exp = (float)fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_exp / (float)fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_max_exp;
                else
                    _prev_exp = 0;
            }
            else
            {
                if (fcSingleton<fcPlayerInfo>.Instance.p_base_info.p_level < fcSingleton<fcDataManager>.Instance._other_data._max_player_level)
                {
                    _prev_level = fcSingleton<fcPlayerInfo>.Instance.p_base_info.p_level;
                    if (fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_max_exp > 0)
                        _prev_exp = (float)fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_exp / (float)fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_max_exp;
                    else
                        _prev_exp = 0;
                }
                else
                {
                    // At or above the maximum player level, the bar is pinned to that level and
                    // shown full.
                    _prev_level = fcSingleton<fcDataManager>.Instance._other_data._max_player_level;
                    _prev_exp = 1;
                }
            }

            SetValue(_prev_level, _prev_exp);

            _label_title.text = fcSingleton<fcGameText>.Instance.GetText("GT_Skip_Mission_10_Result").Replace("{0}", skip_cnt.ToString());
            _sv.DeleteItemAll();

            gameObject.SetActive(true);
        }
        else
        {
            // The callback is cleared after it runs, so a later close does not call it again.
            if (p_on_close != null)
            {
                p_on_close();
                p_on_close = null;
            }

            gameObject.SetActive(false);
        }
    }
    public void SetSkip(int cur_cnt)
    {
        _cur_skip_cnt = cur_cnt;

        // Uses the same hero or player branch as Show, but also sets the level caption. The player
        // branch compares the stored _prev_level, not the live level, against the cap.
        if (!IsEndLevel())
        {
            _label_level_text.text = fcSingleton<fcGameText>.Instance.GetText("GT_Clear_Level");
            _cur_level = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level;

            if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_max_exp > 0)
                _cur_exp = (float)fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_exp / (float)fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_max_exp;
            else
                _cur_exp = 0;
        }
        else
        {
            _label_level_text.text = fcSingleton<fcGameText>.Instance.GetText("GT_Clear_Player_Level");

            if (_prev_level < fcSingleton<fcDataManager>.Instance._other_data._max_player_level)
            {
                _cur_level = fcSingleton<fcPlayerInfo>.Instance.p_base_info.p_level;
                if (fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_max_exp > 0)
                    _cur_exp = (float)fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_exp / (float)fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_max_exp;
                else
                    _cur_exp = 0;
            }
            else
            {
                _cur_level = fcSingleton<fcDataManager>.Instance._other_data._max_player_level;
                _cur_exp = 1;
            }
        }

        if (_cur_level > _prev_level)
        {
            // Hiding before showing restarts the level-up notice even if it is already visible.
            _level_up_ui.Show(false);
            _level_up_ui.Show(true);
        }

        // Guild points are added for each skip only when the player belongs to a guild (guild
        // number above 0). The amount is the selected mission's _guild_point.
        _gp += fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no > 0 ? fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._guild_point : 0;

        _label_guild_value.text = fcSingleton<fcGameText>.Instance.GetNumberComma(_gp);
        _sv.AddItem(cur_cnt);

        // One _update coroutine is started per SetSkip call. It animates this skip and then
        // decides whether to request the next one.
        StartCoroutine(_update());

        // Reaching the requested count ends the chain right away. The bar and gold animation keep
        // running in the coroutine.
        if (cur_cnt >= _skip_cnt)
        {
            SkipEnd();
        }
    }

    private void SkipEnd()
    {
        _go_btn_close.SetActive(true);
        _is_end = true;
    }

    private void Event_Click(string name)
    {
        if (name == _btn_close || name == _bg)
        {
            if (_is_end)
            {
                Show(false);
            }
        }
    }

    /// <summary>
    /// Waits 0.1 s, then steps ComputeValue once per frame with the progress sound playing, until
    /// the shown level and experience exactly equal the targets. It then waits for the gold
    /// animation and refreshes the stage experience bar before checking whether to continue.
    /// </summary>
    private IEnumerator _update()
    {
        yield return new WaitForSeconds(0.1f);
        fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.Exp_Progressbar);
        while (true)
        {
            ComputeValue(ref _prev_level, _cur_level, ref _prev_exp, _cur_exp);
            SetValue(_prev_level, _prev_exp);
            if (_prev_level == _cur_level && _prev_exp == _cur_exp)
                break;
            yield return null;
        }
        fcSingleton<fcSoundManager>.Instance.RemoveSound(fcE_SOUND_TYPE.Exp_Progressbar);
        yield return StartCoroutine(_gold_update());

        fcSingleton<fcUIManager>.Instance.p_stage_ui.UpdateEXPBar();

        if (_cur_skip_cnt < _skip_cnt)
        {
            // The chain stops early when the mission checks inventory and CheckItemSlot fails, or
            // when the mission's stamina cost exceeds the player's stamina of that type. Otherwise
            // the next skip number is requested from the server.
            if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._is_check_inventory && !fcSingleton<fcPlayerInfo>.Instance.CheckItemSlot())
                SkipEnd();
            else if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._stamina_value > fcSingleton<fcPlayerInfo>.Instance.p_base_info._stamina[(int)fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._stamina_type])
                SkipEnd();
            else
                fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_SkipMissionReq(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._key, _cur_skip_cnt + 1);
        }
    }
    /// <summary>
    /// Raises the shown experience by the frame time, so one full bar takes one second, and wraps
    /// past 1 into the next level. Example: shown level 3 at 0.9, target level 4 at 0.2, frame 0.2
    /// s gives 1.1, which becomes level 4 at 0.1. The next frame gives 0.3, which is clamped to
    /// 0.2. The clamp makes the exact equality test in _update succeed. A shown level above the
    /// target snaps straight to the target.
    /// </summary>
    private void ComputeValue(ref int prev_level, int cur_level, ref float prev_exp, float cur_exp)
    {
        if (prev_level <= cur_level)
        {
            prev_exp += Time.deltaTime;
            if (prev_exp >= 1)
            {
                ++prev_level;
                prev_exp -= 1;
            }
            if (prev_level == cur_level && prev_exp > cur_exp)
                prev_exp = cur_exp;
        }
        //레벨이 크면
        else
        {
            prev_level = cur_level;
            prev_exp = cur_exp;
        }
    }
    private void SetValue(int level_value, float exp_value)
    {
        _label_level_value.text = level_value.ToString();

        _hero_exp.value = exp_value;
        string exp = string.Format("{0:F1}%", exp_value * 100); ;
        // The bar label shows the fraction as a percent with one decimal, for example 0.25 becomes
        // 25.0%.
        fcSingleton<fcUIManager>.Instance.SetUILabel(_hero_exp.gameObject, "Label", exp, false);
    }

    /// <summary>
    /// Adds up the positive gold sources of the last result and ignores zero or negative ones. It
    /// animates from _gold to _gold plus that sum, then stores the new running total.
    /// </summary>
    private IEnumerator _gold_update()
    {
        yield return new WaitForSeconds(0.1f);
        int total = 0;

        if (fcSingleton<fcPlayerInfo>.Instance.p_drop_gold > 0)
            total += fcSingleton<fcPlayerInfo>.Instance.p_drop_gold;

        if (fcSingleton<fcPlayerInfo>.Instance.p_mission_add_gold > 0)
            total += fcSingleton<fcPlayerInfo>.Instance.p_mission_add_gold;

        if (fcSingleton<fcPlayerInfo>.Instance.p_grade_gold > 0)
            total += fcSingleton<fcPlayerInfo>.Instance.p_grade_gold;

        if (fcSingleton<fcPlayerInfo>.Instance.p_event_gold > 0)
            total += fcSingleton<fcPlayerInfo>.Instance.p_event_gold;

        if (fcSingleton<fcPlayerInfo>.Instance.p_guild_skill_gold > 0)
            total += fcSingleton<fcPlayerInfo>.Instance.p_guild_skill_gold;

        yield return StartCoroutine(_add_gold(total, _gold));
        _gold += total;
        _label_gold_value.text = fcSingleton<fcGameText>.Instance.GetNumberComma(_gold);
    }

    /// <summary>
    /// Here gold is the amount being added and total is the starting amount. Each frame adds gold
    /// times frame time times 10, at least 1, so the count finishes in about 0.1 s. Example: 500
    /// gold at 0.02 s frames adds 100 per frame and finishes in 5 frames. A gold of 0 ends on the
    /// first frame.
    /// </summary>
    private IEnumerator _add_gold(int gold, int total)
    {
        int sum = 0;
        int add = 0;
        while (true)
        {
            add = (int)(gold * Time.deltaTime * 10f);
            if (add < 1)
            {
                add = 1;
            }
            sum += add;

            if (sum >= gold)
            {
                _label_gold_value.text = fcSingleton<fcGameText>.Instance.GetNumberComma(total + gold);
                yield break;
            }

            _label_gold_value.text = fcSingleton<fcGameText>.Instance.GetNumberComma(total + sum);
            yield return null;
        }
    }

    /// <summary>
    /// Returns true only when the hero has reached the maximum hero level and PlayerSkill content
    /// is on. In that case the popup tracks the player level instead of the hero level.
    /// </summary>
    private bool IsEndLevel()
    {
        if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level < fcSingleton<fcDataManager>.Instance._other_data._max_hero_level
            || !fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.PlayerSkill))
            return false;

        return true;
    }
}
