/*
 * Popup listing endless dungeon step rewards. Show activates it, sets the title, rebuilds the
 * scroll view and plays the BG tween forward. The back button and the black background both call
 * Close, which plays the tween in reverse. The object is deactivated only when the reverse tween
 * finishes.
 */
using UnityEngine;
using System;
using Con = System.Convert;

public class fcUIM_EndlessDungeon_RewardWindow : MonoBehaviour {
    const string _btn_back = "Btn_back";
    const string _back_bg = "BlackBG";
    fcUIM_EndlessDungeon_Reward_ScrollView _scr;
    protected fcUITween _ts;

    void Awake()
    {
        fcGameObject.FindComponent<fcUIM_EndlessDungeon_Reward_ScrollView>(gameObject, "ScrollView", ref _scr, Define.NotContainInactive);
        // The tween is stored both through the ref argument and the return value.
        _ts = fcGameObject.FindComponent<fcUITween>(gameObject, "BG", ref _ts, Define.ContainInactive);

        fcUIEventButton.EventClick(gameObject, _btn_back, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _back_bg, fcE_SOUND_TYPE.Button);
    }

    void Event_Click(string strName)
    {
        if (strName == _btn_back || _back_bg == strName)
        {
            Close();
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "RewardTitle_Label", "GT_StepClearReward", true);
        _scr.Create();
        if (_ts != null)
        {
            _ts.Forward();
        }
    }

    public void Close()
    {
        // Deactivation waits for the reverse tween's callback so the closing animation is seen.
        _ts.Reverse(() => 
            {
                gameObject.SetActive(false);
            }
            );
    }
}
