/*
 * Displays one quest row, or the special daily stamina row, on top of fcUIM_Quest_ItemBase. For a
 * quest, SetData sets the icon, the progress bar and the level restriction note. Reflesh then
 * calls back into the overridden _SetInfo, which writes the title, step text, progress label and
 * bar. For stamina, the other SetData builds a time-window title and enables claiming only inside
 * that window. A reward click must first pass the base class checks, then sends either the stamina
 * request or the quest reward request.
 */
using System;
using System.Linq;
using UnityEngine;

public class fcUIM_Quest_Item : fcUIM_Quest_ItemBase
{
    /// <summary>
    /// Non-null only after the stamina SetData; it decides which request a reward click sends.
    /// </summary>
    private fcOtherData.fcDailyStaminaTime _daily_stamina_data = null;
    /// <summary>
    /// Looked up only when the UI is not disabled; the code that uses it checks _ui_disble first.
    /// </summary>
    private UISlider _pro;

    //------------------------------------------
    //------------------------------------------

    private void Event_Click(string strName)
    {
        // The base check returns false to stop the click, for example when the reward cannot be
        // taken yet or a prerequisite check fails.
        if (GetReward(strName) == false)
        {
            return;
        }

        if (strName == _btn_reward)  // ë³´ìíë¤.
        {
            if (_daily_stamina_data != null)
            {
                // Stops the request when the counting box's max stamina check fails for
                // _add_stamina.
                if (fcSingleton<fcUIManager>.Instance.p_counting_box.MaxStaminaCheck(fcE_STAMINA_TYPE.Normal, _daily_stamina_data._add_stamina) == false)
                {
                    return;
                }

                fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_ReceiveStaminaReq();
            }
            else
            {
                fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_RewardQuestReq(_data.type);
            }
        }
    }

    public override void SetData(fcDataInfoQuest data, bool ui_disble = false)
    {
        base.SetData(data, ui_disble);

        if(_ui_disble == false)
        {
            fcGameObject.FindComponent<UISlider>(gameObject, "ProgressBar", ref _pro);
            fcSingleton<fcUIManager>.Instance.SetSprite(gameObject, "Icon", data.icon);

            fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "Restriction_Label", false);
            // ì ì ë ë²¨ì´ ì í¸ë¦¬í¸ëë²¨ ë³´ë¤ ìì¼ë©´
            if (data.restriction_level > 0 && fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level < data.restriction_level)
            {
                fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "Restriction_Label", true);
                fcGameText.SetText("GT_Quest_Restriction");
                fcGameText.Replace("{Value}", data.restriction_level.ToString());
                fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Restriction_Label", fcGameText.p_temp_text, false);
            }
        }

        // Reflesh goes through the base class and ends in this class's _SetInfo override.
        Reflesh();
    }

    protected override void _SetInfo(int step, int count, int reward_step)
    {
        base._SetInfo(step, count, reward_step);

        int value = _data.value_list[step];

        fcGameText.Reset();
        fcGameText.Append(_data.title);
        fcGameText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma(value));
        fcGameText.Replace("{Point}", fcSingleton<fcDataManager>.Instance._other_data._helper_battle_point.ToString());

        if (_data.contents.Length > 0)
        {
            fcGameText.Append("\n[ff9f00]" + _data.contents);
            fcGameText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma(value));
            fcGameText.Replace("{Point}", fcSingleton<fcDataManager>.Instance._other_data._helper_battle_point.ToString());
        }

        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Title_Label", fcGameText.p_temp_text, false);
        
        // A split quest counts as one step per row; otherwise the total is the number of group
        // keys.
        int max = _data.split ? 1 : _data.groupkey_list.Count;

        fcGameText.SetText("GT_Complete_Step");
        fcGameText.Append(" : ");
        fcGameText.Append(reward_step + "/" + max);

        // With one step or fewer, the step text is cleared so Complete_Label ends up empty, and
        // the progress bar is moved to y 0 when it is present.
        if(max <= 1)
        {
            fcGameText.Reset();
            if (!_ui_disble)
            {
                _pro.transform.localPosition = new Vector3(_pro.transform.localPosition.x, 0.0f, 0.0f);
            }
        }

        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Complete_Label", fcGameText.p_temp_text, false);

        if (!_ui_disble)
        {
            int value_progress = count;
            // Progress is capped at the target. Example: count 7 with target 5 gives "5/5" and a
            // full bar; count 2 with target 5 gives "2/5" and 0.4.
            if (value_progress >= value)
            {
                value_progress = value;
                fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "ProgressLabel", fcSingleton<fcGameText>.Instance.GetNumberComma(value) + "/" + fcSingleton<fcGameText>.Instance.GetNumberComma(value), false);
                _pro.value = 1;
            }
            else
            {
                fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "ProgressLabel", fcSingleton<fcGameText>.Instance.GetNumberComma(value_progress) + "/" + fcSingleton<fcGameText>.Instance.GetNumberComma(value), false);
                _pro.value = (float)(value_progress) / (float)value;
            }
        }
    }

    public void SetData(fcOtherData.fcDailyStaminaTime data)
    {
        _daily_stamina_data = data;

        // Icon
        fcSingleton<fcUIManager>.Instance.SetSprite(gameObject, "Icon", "AchiveIcon2");

        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, fcUIM_Quest_ItemBase._btn_move_scene, false);

        fcGameText.SetText("GT_DailyStamina_Contents");
        string times = string.Empty;
        DateTime now = fcSingleton<fcPlayerInfo>.Instance.p_now_server_time;
        // Seconds since midnight on the server clock, compared with the receive hour in seconds.
        // Example: server time 09:30:00 with _receive_time 12 gives 34200 and 43200, a gap of 9000
        // seconds.
        int query_time = (now.Hour * 60 * 60) + (now.Minute * 60) + now.Second;
        int time = data._receive_time * 60 * 60;
        int time1 = time - query_time;
        // Adding that gap to the local clock gives the receive hour in local time. Continuing the
        // example with a local time of 09:30, time2 is 12:00.
        DateTime time2 = DateTime.Now.AddSeconds(time1);

        // start
        if (time2.Hour < 10)
        {
            times += "0";
        }
        times += time2.Hour + " : ";

        if (time2.Minute < 10)
        {
            times += "0";
        }
        times += time2.Minute + " ~ ";

        // end
        if ((time2.Hour + data._restrict_time) < 10)
        {
            times += "0";
        }
        times += (time2.Hour + data._restrict_time) + " : ";

        if (time2.Minute < 10)
        {
            times += "0";
        }
        times += time2.Minute;

        fcGameText.Replace("{Time}", times);

        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Title_Label", fcGameText.p_temp_text, false);

        fcRewardData rd = new fcRewardData(fcE_REWARD_TYPE.Stamina, 1, data._add_stamina);
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Reward_Label",
            fcSingleton<fcUIManager>.Instance.SetRewardItemUI(rd, fcGameObject.FindChild(gameObject, "Reward")), false);

        // Claimable when the server hour is at least _receive_time and below _receive_time +
        // _restrict_time. With 12 and 2, that is hours 12 and 13.
        bool b = now.Hour >= data._receive_time && data._receive_time + data._restrict_time > now.Hour;
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_reward, b ? "GT_Get" : "GT_Playing", true);
        if (!b)
        {
            fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_btn_get, false, true);
        }
        
        // Outside the window the button is dimmed, and _get_reward false makes the base click
        // check refuse it.
        _get_reward = b;

        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "Complete", false);

        if (!_ui_disble)
        {
            fcGameObject.FindComponent<UISlider>(gameObject, "ProgressBar", ref _pro);
            _pro.gameObject.SetActive(false);
        }
    }

    public void SetDailyStaminaComplete()
    {
        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "Complete", true);
        // Marks the row done, dims the get button and shows a reward popup for _add_stamina of
        // stamina.
        fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_btn_get, false, true);

        // íì¬ ê°ì ¸ì¬ ë³´ì ì ë³´ë¥¼ ì¤ì íë¤
        fcRewardData rd = new fcRewardData(fcE_REWARD_TYPE.None, 0, 0);
        rd.count = _daily_stamina_data._add_stamina;
        rd.type = fcE_REWARD_TYPE.Stamina;
        rd.value = 1;
        fcSingleton<fcUIManager>.Instance.p_reward_popup.Show(rd);
    }
}
