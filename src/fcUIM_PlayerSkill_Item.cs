/*
 * Shows one skill row and turns plus, minus, max and press-and-hold input into calls to the parent
 * screen's PlusPoint and MinusPoint. Each row keeps its saved point count and the pending count it
 * has added, and checks every change against the skill's maximum and the tab's free points held by
 * the parent. SetData must run first, since almost every method reads _data and _title.
 */
using UnityEngine;
using System;

public class fcUIM_PlayerSkill_Item : MonoBehaviour
{
    private const string _btn_plus = "Btn_Plus";
    private const string _btn_minus = "Btn_Minus";
    private const string _btn_max = "Btn_Max";

    private UITexture _tex;
    private UISprite _btn_bg;
    private fcDataInfoPlayerSkill _data;
    /// <summary>
    /// Saved points from the player info.
    /// </summary>
    private int _point;
    /// <summary>
    /// Points added on this row and not yet saved; never below 0, since minus is refused at 0.
    /// </summary>
    private int _change_point;
    
    public fcDataInfoPlayerSkill p_data { get { return _data; } }
    /// <summary>
    /// Saved plus pending points, which is what the count label and the value preview show.
    /// </summary>
    private int _now_point { get { return _point + _change_point; } }

    private GameObject _disable_plus;
    private GameObject _disable_minus;
    private GameObject _disable_max;

    /// <summary>
    /// _update_time and _update_time_sum time how long plus or minus has been held.
    /// </summary>
    private DateTime _update_time;
    private double _update_time_sum;
    private bool _check_press;
    /// <summary>
    /// Count until SetData sets the row's title.
    /// </summary>
    private fcE_PLAYERSKILL_TITLE _title = fcE_PLAYERSKILL_TITLE.Count;

    private string _press_btn = string.Empty;

    void Awake()
    {
        _disable_plus = fcGameObject.FindChild(gameObject, "BtnDisable_Plus");
        _disable_minus = fcGameObject.FindChild(gameObject, "BtnDisable_Minus");
        _disable_max = fcGameObject.FindChild(gameObject, "BtnDisable_Max");

        fcUIEventButton.EventPressUp(gameObject, _btn_plus, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventPressUp(gameObject, _btn_minus, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventPressUp(gameObject, _btn_max, fcE_SOUND_TYPE.Button);

        fcGameObject.FindComponent(gameObject, "Image", ref _tex, false);
        fcGameObject.FindComponent(gameObject, _btn_plus, ref _btn_bg, false);
    }

    public void Update()
    {
        // The timestamp is refreshed even while nothing is held, so the first frame after a press
        // adds only one frame's time, not the whole idle gap.
        TimeSpan diff = DateTime.Now - _update_time;
        _update_time = DateTime.Now;

        if (_check_press == false)
        {
            return;
        }

        _update_time_sum += diff.TotalSeconds;

        // After 0.8 seconds of holding, the held button fires up to _max_point times in one frame.
        // The loop stops early once ClickButton clears _check_press because the change was
        // refused.
        if (_update_time_sum >= 0.8)
        {
            for (int i = 0; i < _data._max_point; i++)
            {
                if (_check_press == false)
                {
                    break;
                }

                ClickButton(_press_btn);
            }
            // A hold fires its burst once; holding longer does nothing more until the next press.
            _check_press = false;
            _update_time_sum = 0;
        }
    }

    /// <summary>
    /// A press only arms the hold timer; the first change happens on release or after the hold
    /// delay.
    /// </summary>
    private void Event_Press(string strName)
    {
        if (strName == _btn_plus)
        {
            _press_btn = _btn_plus;
            _check_press = true;
        }
        else if (strName == _btn_minus)
        {
            _press_btn = _btn_minus;
            _check_press = true;
        }
    }

    /// <summary>
    /// Release cancels the hold and applies one click. After a hold burst, this click is usually
    /// refused, for example plus at the maximum.
    /// </summary>
    private void Event_Up(string strName)
    {
        _check_press = false;
        _press_btn = string.Empty;
        _update_time_sum = 0;

        ClickButton(strName);
    }

    private void ClickButton(string strName)
    {
        if (strName == _btn_plus)
        {
            // Plus is refused once saved plus pending would pass the maximum, or when the tab has
            // no free points. Refusal clears _check_press, which ends hold and max loops.
            if (_now_point + 1 > _data._max_point
             || fcSingleton<fcUIManager>.Instance.p_playerskill_ui.p_title_info[_title]._point == 0)
            {
                _check_press = false;
                return;
            }

            _change_point++;
            fcSingleton<fcUIManager>.Instance.p_playerskill_ui.PlusPoint(_title, _data._key);
            _SetCountLabel();
            return;
        }

        if (strName == _btn_minus)
        {
            // Only points added in this session can be removed; saved points cannot go below their
            // saved value here.
            if (_change_point - 1 < 0)
            {
                _check_press = false;
                return;
            }

            _change_point--;
            fcSingleton<fcUIManager>.Instance.p_playerskill_ui.MinusPoint(_title, _data._key);
            _SetCountLabel();
            return;
        }

        if (strName == _btn_max)
        {
            // _check_press keeps the loop going until a plus click is refused. _max_point attempts
            // are enough to go from 0 to the maximum.
            _check_press = true;
            for (int i = 0; i < _data._max_point; i++)
            {
                if (_check_press == false)
                {
                    break;
                }

                ClickButton(_btn_plus);
            }
            return;
        }
    }

    /// <summary>
    /// Binds the row to a data entry, shows its texture and texts, and restores any pending count
    /// from the parent so unsaved changes show again after a tab switch.
    /// </summary>
    public void SetData(fcDataInfoPlayerSkill data)
    {
        _data = data;
        // Saved points are looked up by skill type, so the player info must hold an entry for
        // every type in the data table.
        _point = fcSingleton<fcPlayerInfo>.Instance.p_player_skill[_data._player_skill_type]._point;
        _title = data._player_skill_title;
        fcGameText.Reset();
        fcGameText.Append(_data._contents);
        // The description first shows a zero value; _SetCountLabel below replaces it with the real
        // one.
        if (_data._percent)
        {
            fcGameText.Replace("{Value}", "0%");
        }
        else
        {
            fcGameText.Replace("{Value}", "0");
        }
        fcUIManager.Instance.SetUILabel(gameObject, "SkillContents_Label", fcGameText.p_temp_text, false);
        fcUIManager.Instance.SetUILabel(gameObject, "Title", _data.p_name, false);

        _tex.mainTexture = fcSingleton<fcResourceManager>.Instance.Load(_data._texture_name + ".png") as Texture2D;

        if (fcUIManager.Instance.p_playerskill_ui.p_change_skills_info.ContainsKey(data._player_skill_title) == true
         && fcUIManager.Instance.p_playerskill_ui.p_change_skills_info[data._player_skill_title].ContainsKey(data._key) == true)
        {
            _change_point = fcUIManager.Instance.p_playerskill_ui.p_change_skills_info[data._player_skill_title][data._key];
        }

        _SetCountLabel();

        DisableCheck();
    }

    /// <summary>
    /// Shows freshly saved points and drops the pending count.
    /// </summary>
    public void ChangeCountLabel()
    {
        _point = fcSingleton<fcPlayerInfo>.Instance.p_player_skill[_data._player_skill_type]._point;
        _change_point = 0;
        _SetCountLabel();

        DisableCheck();
    }

    private void _SetCountLabel()
    {
        fcGameText.Reset();
        fcGameText.Append(_data._contents);
        // The preview is the per-point value times saved plus pending points: a value of 1.5 with
        // 2 saved and 1 pending shows 4.5, with a green "3/max" count.
        float _expect_value = _data._value * _now_point;
        string _value = string.Empty;
        if (_change_point == 0)
        {
            fcUIManager.Instance.SetUILabel(gameObject, "Count_Label", "[ffffff]" + _point.ToString() + "/" + _data._max_point.ToString(), false);
            // With no pending change and nothing earned, the per-point value is shown in grey as a
            // hint of what one point gives.
            if (_expect_value == 0) _value = "[666666]" + _data._value + "[ffffff]";
            else _value = "[ffffff]" + _expect_value.ToString("F1");
        }
        else
        {
            fcUIManager.Instance.SetUILabel(gameObject, "Count_Label", "[00ff00]" + _now_point.ToString() + "/" + _data._max_point.ToString(), false);
            _value = "[00ff00]" + _expect_value.ToString("F1") + "[ffffff]";
        }

        // Percent skills get a trailing "%", both here and in the initial description.
        if (_data._percent)
        {
            _value += "%";
        }
        fcGameObject.FindChild(gameObject, "Not_Apply_Label").SetActive(false);
        fcGameText.Replace("{Value}", _value);
        fcUIManager.Instance.SetUILabel(gameObject, "SkillContents_Label", fcGameText.p_temp_text, false);
    }

    public void DisableCheck()
    {
        // Minus is disabled when there is nothing pending to take back.
        if (_change_point <= 0)
        {
            _disable_minus.SetActive(true);
        }
        else
        {
            _disable_minus.SetActive(false);
        }

        // Plus and max are disabled when the tab has no free points or the saved points alone have
        // reached the maximum.
        if (fcSingleton<fcUIManager>.Instance.p_playerskill_ui.p_title_info[_title]._point <= 0
            || _point >= _data._max_point)
        {
            _disable_plus.SetActive(true);
            _disable_max.SetActive(true);
        }
        else
        {
            _disable_plus.SetActive(false);
            _disable_max.SetActive(false);
        }
    }
}
