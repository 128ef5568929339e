/*
 * Holds the state and logic shared by quest rows: the quest data, the reward for the current step,
 * whether the row's UI parts are disabled, and whether the reward can be claimed. Reflesh reads
 * the player's progress from the quest manager and passes a step, count and reward step to the
 * virtual _SetInfo. _SetInfo fills the reward display, the Complete mark and the get and move
 * buttons, and sets _get_reward. GetReward is the check subclasses run on a click; for the move
 * button it also changes scene. SetData must come before Reflesh, because every path reads _data.
 */
using System;
using System.Linq;
using UnityEngine;

public class fcUIM_Quest_ItemBase : MonoBehaviour
{
    //------------------------------------------
    // button
    protected const string _btn_reward = "Btn_GetReward";
    protected const string _btn_move_scene = @"Btn_MoveScene";

    protected fcDataInfoQuest _data;
    protected fcRewardData _reward_data;
    protected bool _ui_disble = false;
    /// <summary>
    /// Set by _SetInfo or by a subclass, and checked first in GetReward.
    /// </summary>
    protected bool _get_reward = false;
    /// <summary>
    /// The get-reward button returned by EventClick; it is kept so the button can be dimmed.
    /// </summary>
    protected GameObject _go_btn_get;

    //------------------------------------------
    public fcDataInfoQuest p_data
    {
        get { return _data; }
    }

    //------------------------------------------
    //------------------------------------------
    private void Awake()
    {
        _go_btn_get = fcUIEventButton.EventClick(gameObject, _btn_reward, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _btn_move_scene, fcE_SOUND_TYPE.Button);

        fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_move_scene, "GT_SceneMove", true);
    }

    protected bool GetReward(string strName)
    {
        // ë³´ìíë¤.
        if (strName == _btn_reward)
        {
            if (_get_reward == false)
            {
                return false;
            }

            if (_data != null)
            {
                // A split quest needs existing progress info, and its steps must be claimed in
                // order: set_step may be at most one past reward_step. Example: reward_step 1
                // allows set_step 2, but set_step 3 shows a message instead.
                if (_data.split == true)
                {
                    QuestInfo info = null;
                    if (fcSingleton<fcQuestManager>.Instance.p_quest_list.TryGetValue(_data.type, out info) == false)
                    {
                        return false;
                    }

                    // ì°ì ì¸ ê³¼ì ê²ì¬íì¸
                    if (_data.set_step > info.reward_step + 1)
                    {
                        fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_PlayTime_Attendance_Message", fcE_MESSAGE_BOX_TYPE.OK);
                        return false;
                    }
                }

                // íë¹ì ì¼ ê²½ì° ì¶ê° ê²ì¬
                if (_data.condition_key > 0)
                {
                    // í´ë¦¬ì ìí¸ì¼ê²½ì° í¨ì¤íë¤
                    if (fcSingleton<fcQuestManager>.Instance.IsFinishQuest(fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoQuest>(_data.condition_key, fcE_DATAINFO_TYPE.Quest)) == false)
                    {
                        return false;
                    }
                }
            }

            // GetRewardItem is the last check; if it returns false, the click stops.
            if (_reward_data != null && fcSingleton<fcPlayerInfo>.Instance.GetRewardItem(_reward_data) == false)
            {
                return false;
            }
        }
        else if (strName == _btn_move_scene)
        {
            // The move button changes scene only when ch_scene is set, and the click still counts
            // as passed.
            if (_data.ch_scene.Length > 0)
            {
                fcSingleton<fcUIManager>.Instance.MoveScene(_data.ch_scene, _data.ch_part, _data.ch_mapkey);
            }
        }

        return true;
    }

    public virtual void SetData(fcDataInfoQuest data, bool ui_disble = false)
    {
        _data = data;
        _ui_disble = ui_disble;
    }

    public virtual void Reflesh()
    {
        if (_data.split == false)
        {
            // A non-split quest shows its next unclaimed step; a split row shows its own fixed
            // set_step.
            _SetInfo(fcSingleton<fcQuestManager>.Instance.p_quest_list.ContainsKey(_data.type) ? fcSingleton<fcQuestManager>.Instance.p_quest_list[_data.type] : null);
        }
        else
        {
            _SetInfo();
        }
    }

    private void _SetInfo()
    {
        QuestInfo info = fcSingleton<fcQuestManager>.Instance.p_quest_list.ContainsKey(_data.type) ? fcSingleton<fcQuestManager>.Instance.p_quest_list[_data.type] : null;
        // Without progress info, count and reward_step are both 0.
        int count = info == null ? 0 : info.count;
        int reward_step = info == null ? 0 : info.reward_step;
        _SetInfo(_data.set_step, count, reward_step);
    }

    private void _SetInfo(QuestInfo info)
    {
        int reward_step = info == null ? 0 : info.reward_step;
        int count = info == null ? 0 : info.count;
        // The next step is one past the claimed one, capped at the number of group keys. Example:
        // 3 keys with reward_step 3 give step 3, which is at or below reward_step and so shows as
        // complete.
        int step = reward_step + 1;

        if (step >= _data.groupkey_list.Count)
        {
            step = _data.groupkey_list.Count;
        }

        _SetInfo(step, count, reward_step);
    }

    protected virtual void _SetInfo(int step, int count, int reward_step)
    {
        int value = _data.value_list[step];

        // reward
        int _reward_key = _data.groupkey_list[step];
        // Key 0 means no reward, so the reward area is hidden; it is also hidden when no reward is
        // found for the hero's character type.
        if (_reward_key != 0)
        {
            _reward_data = new fcRewardData(fcE_REWARD_TYPE.None, 0, 0);

            if(fcSingleton<fcDataManager>.Instance._other_data.GetGroupKeyRewardOne(
                fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_data_character._character_type, _reward_key, ref _reward_data))
            {
                fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Reward_Label",
                    fcSingleton<fcUIManager>.Instance.SetRewardItemUI(_reward_data, fcGameObject.FindChild(gameObject, "Reward")), false);
            }
            else
            {
                fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "Reward", false);
            }
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "Reward", false);
        }

        // ë¦¬ì¤í¸ì °ì´í°ê° ìê³  íì¬ ìíê° -1ì´ë©´ ìë£
        bool receive = false;

        // ë°ìì ì¼
        if (_data.split == true)
        {
            // A split row is claimable when its step is still unclaimed and count has reached the
            // target; a non-split row asks the quest manager.
            if (reward_step < step)
            {
                receive = count >= value ? true : false;
            }
        }
        else
        {
            receive = fcSingleton<fcQuestManager>.Instance.GetIsGetRewardQuest(_data.type);
        }

        // íì¬ ìíê° ì í¸ë¦¬í¸ë¨ê³ë³´ë¤ ìì¼ë©´ ìë£ì²ë¦¬íë¤
        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "Complete", step <= reward_step);
        if (step <= reward_step)
        {
            fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_btn_get, false, true);
        }

        // A claimable row shows only the get button. Otherwise, a row with a target scene and an
        // unclaimed step shows the move button instead, and every other row shows a get button
        // labeled as done or in progress.
        if (receive)
        {
            _get_reward = true;
            fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, _btn_move_scene, false);
            fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, _btn_reward, true);
            fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_reward, "GT_Get", true);
        }
        else
        {
            _get_reward = false;

            // ì¬íìê° íì¬ ìºë¦­í¸ë¦¬í¸ë¨ê³ ë³´ë¤ ìë ì´íì¼ê²½ì° ì´ë ë²í¼ì íì±íë¤
            if (_data.ch_scene.Length > 0 && step > reward_step)
            {
                fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, _btn_reward, false);
                fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, _btn_move_scene, true);
            }
            else
            {
                fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, _btn_move_scene, false);

                fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, _btn_reward, true);
                fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_reward, step <= reward_step ? "GT_Get" : "GT_Playing", true);

                if (step <= reward_step)
                {
                    fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_reward, "GT_Get", true);
                }
                else
                {
                    fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_reward, "GT_Playing", true);
                    fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_btn_get, false, true);
                }
            }
        }
    }

    /// <summary>
    /// Toggles the row's "Select" child; the scroll view's SetSelect calls this for each tracked
    /// row.
    /// </summary>
    public virtual void Select(bool b)
    {
        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "Select", b);
    }
}
