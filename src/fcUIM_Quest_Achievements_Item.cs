/*
 * Shows a popup for a completed achievement step. SetData fills the title, description and step
 * text, plays the background tween forward and plays a reward sound. Close plays the tween back
 * and then destroys the popup. The exit and background buttons dismiss it and notify the quest
 * manager; the go-quest button opens the quest scene on the Achievement tab.
 */
using UnityEngine;

public class fcUIM_Quest_Achievements_Item : MonoBehaviour
{
    //------------------------------------------
    // button
    private const string _btn_exit = "Btn_EXIT";
    private const string _btn_go_quest = "Btn_GoQuest";
    private const string _bg = @"FullBG";
    // prg
    protected fcUITween _ts;

    //------------------------------------------

    void Awake()
    {
        fcUIEventButton.EventClick(gameObject, _btn_exit, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _btn_go_quest, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _bg, fcE_SOUND_TYPE.Button);

        // The tween on "BackGround" drives both the opening and the closing animation; SetData
        // skips it when it is not found.
        _ts = fcGameObject.FindComponent<fcUITween>(gameObject, "BackGround", ref _ts, true);

        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Title_Label", "GT_Quest_AchievementComplete_Title");
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "RewardName_Label", "GT_Quest_Complete_Reward_Name");
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Btn_GoQuest_Label", "GT_Quest_Complete_GoQuest");
    }

    void Event_Click(string strName)
    {
        if (strName == _btn_exit || _bg == strName)
        {
            // Clears the main UI's popup reference before QuestCompleteEvent runs, then closes.
            fcSingleton<fcUIManager>.Instance.p_main_ui.p_popup_item = null;
            fcSingleton<fcQuestManager>.Instance.QuestCompleteEvent();
            Close();
        }
        else if (strName == _btn_go_quest)
        {
            fcSingleton<fcQuestManager>.Instance.AchievenmentListClear();
            fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Quest);
            // Runs after the scene change, so the Achievement tab is the last choice applied.
            fcSingleton<fcUIManager>.Instance.p_quest_ui.SetUI(fcE_SUB_QUEST_TYPE.Achievement);
            Close();
        }
    }

    public void SetData(fcDataInfoQuest data, int step)
    {
        // Returns with nothing changed when step is greater than the number of group keys; a step
        // equal to the count goes on. Example: with 3 keys, step 4 returns and step 3 shows "3/3".
        if(data.groupkey_list.Count < step)
        {
            return;
        }

        if (_ts != null)
        {
            _ts.Forward();
        }

        fcGameText.Reset();
        fcGameText.Append(data.title);
        // {Value} is this step's target from value_list, with comma grouping; {Point} comes from
        // _helper_battle_point.
        fcGameText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma(data.value_list[step]));
        fcGameText.Replace("{Point}", fcSingleton<fcDataManager>.Instance._other_data._helper_battle_point.ToString());
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Contents_Title_Label", fcGameText.p_temp_text, false);

        if (data.contents.Length > 0)
        {
            fcGameText.Reset();
            // The description is placed on a new line, behind an orange color tag.
            fcGameText.Append("\n[ff9f00]" + data.contents);
            fcGameText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma(data.value_list[step]));
            fcGameText.Replace("{Point}", fcSingleton<fcDataManager>.Instance._other_data._helper_battle_point.ToString());
        }
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Contents_Label", fcGameText.p_temp_text, false);

        fcGameText.SetText("GT_Complete_Step");
        fcGameText.Append(" : ");
        fcGameText.Append(step + "/" + data.groupkey_list.Count);

        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Complete_Label", fcGameText.p_temp_text, false);

        fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.RewardPopup, true);
    }

    public void Close()
    {
        // Destroy runs in the callback, after the reverse tween ends.
        _ts.Reverse(delegate 
        {
            Destroy(gameObject);
        });
    }
}
