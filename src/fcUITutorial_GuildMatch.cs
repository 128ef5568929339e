/*
 * Shows three tutorial messages in a row, each callback adding the next, and then requests the
 * tutorial end.
 */
using UnityEngine;

public class fcUITutorial_GuildMatch : fcUITutorial
{
    void Awake()
    {
        SetStartFunc(Start_Talk);
    }
    void Event_Click(string name)
    {

    }
    // 진행 스크립트
    void Start_Talk()
    {
        _go_step.SetActive(false);
        p_full_bg.SetActive(false);
        AddMessage("GT_Tutorial_14_1", () => { AddMessage("GT_Tutorial_14_2", () => { AddMessage("GT_Tutorial_14_3", () => { EndTutorialReq(); }); }); });
    }
}
