/*
 * Shows one row of the endless dungeon step reward list. SetData writes the step label and looks
 * up the reward for the hero's character type and the row's group key. It also marks the row
 * complete when its step is at or below the player's endless dungeon step. If the reward lookup
 * fails, the row destroys its GameObject. The Reward click is registered, but its handler does
 * nothing.
 */
using UnityEngine;
using System;
using Con = System.Convert;

public class fcUIM_EndlessDungeon_RewardItem : MonoBehaviour
{
    const string _btn_reward = "Reward";
    fcOtherData.fcEndlessDungeonRewardInfo _data;
    GameObject _complete;
    fcRewardData _re;

    void Awake()
    {
        fcUIEventButton.EventClick(gameObject, _btn_reward, fcE_SOUND_TYPE.Button);

        _complete = fcGameObject.FindChild(gameObject, "ItemComplete");
    }

    void Event_Click(string strName)
    {
        if (strName == _btn_reward)
        {

        }
    }

    public void SetData(fcOtherData.fcEndlessDungeonRewardInfo data)
    {
        _data = data;
        fcGameText.SetText("GT_Shop_Step");
        fcGameText.Replace("{Value}", data._step.ToString());
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "ItemStep_Label", fcGameText.p_temp_text, false);

        fcE_CHARACTER_TYPE character_type_ = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_character_type;
        if (!fcSingleton<fcDataManager>.Instance._other_data.GetGroupKeyRewardOne(character_type_, data._group_key, ref _re))
        {
            // Unity's Destroy takes effect at frame end, so execution carries on; the null check
            // below stops it when no reward was set.
            Destroy(gameObject);
        }

        if (_re == null)
        {
            return;
        }

        // "step < current + 1" means step <= current; e.g. at step 5, rows 1 to 5 show complete
        // and row 6 does not.
        _complete.SetActive(_data._step < fcSingleton<fcPlayerInfo>.Instance.p_endless_dungeon_step + 1);
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Itme_Value", fcSingleton<fcUIManager>.Instance.SetRewardItemUI(_re, fcGameObject.FindChild(gameObject, _btn_reward), true), false);
    }
}
