/*
 * Shows the continuity quest list as a scene of its own. Opening it requests the quest list from
 * the server and starts a coroutine. The coroutine records the quest manager's selected continuity
 * quest, then builds the Tutorial-type list in the scroll view, unsorted and pivoted left. Closing
 * deletes every item, and Reflesh updates the existing items without rebuilding them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class fcUIM_Quest_ContinuityQuest : fcUIScene
{

    private fcUIM_Quest_ScrollView _scr = null;
    public fcUIM_Quest_ScrollView p_scr
    {
        get { return _scr; }
        set { _scr = value; }
    }

    //------------------------------------------
    private fcDataInfoQuest _select = null;
    public fcDataInfoQuest p_select
    {
        get { return _select; }
    }

    //------------------------------------------
    //------------------------------------------
    private void Awake()
    {
        // scrollview
        fcGameObject.FindComponent<fcUIM_Quest_ScrollView>(gameObject, "ScrollView", ref _scr);

        ResetUILabel();
    }

    //------------------------------------------
    /// <summary>
    /// ìì´íì ì¸ì´ ì¤ì  í ë¤ê° ë¤ì ì¤ì í  ì
    /// </summary>
    public void ResetUILabel()
    {
    }

    //------------------------------------------
    private DateTime _check_time;
    public override void _ChangeScene(int iPartType)
    {
        // ë¤íí¸ìí¬ ê°ì  ì ë³´ ìë²ì ìì²­íë¤ 
        fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_GetQuestListReq();
        CreateItem();
        _check_time = DateTime.Now;
    }

    public void CreateItem()
    {
        StartCoroutine(UpdateUI());
    }

    IEnumerator UpdateUI()
    {
        _select = fcSingleton<fcQuestManager>.Instance.GetSelectContinuityQuest();
        
        _scr.CreateItem(fcE_SUB_QUEST_TYPE.Tutorial, false, UIWidget.Pivot.Left);

        // Yields one frame after the list is built, then ends.
        yield return null;
    }

    //------------------------------------------
    public override void _CloseScene()
    {
        _scr.DeleteItemAll();
    }

    public override bool OnBack()
    {
        // True only within one second of the last _ChangeScene.
        if (DateTime.Now.Subtract(_check_time).TotalSeconds < 1.0f)
        {
            return true;
        }

        return false;
    }

    public void Reflesh()
    {
        _scr.RefleshInfo();
    }
}
