/*
 * Runs the quest screen, which has Daily, Weekly and Achievement tabs over one shared quest scroll
 * view. Opening the scene clears the achievement list, asks the server for the quest list and
 * shows the Daily tab. A tab click or Reflesh goes through SetUI, which updates the new-reward
 * badges, moves the selection markers and rebuilds the scroll view for that type. _now_type
 * remembers the last type shown so Reflesh can rebuild it, and _check_time lets OnBack tell
 * whether the scene opened less than a second ago.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class fcUIM_Quest : fcUIScene
{
    //------------------------------------------
    private const string _tab_daily = "Daily";
    private const string _tab_achievements = "Achievement";
    private const string _tab_weekly = "Weekly";
    //------------------------------------------
    private fcUIM_Quest_ScrollView _scr = null;
    public fcUIM_Quest_ScrollView p_scr
    {
        get { return _scr; }
        set { _scr = value; }
    }

    //------------------------------------------
    private fcE_SUB_QUEST_TYPE _now_type;
    /// <summary>
    /// Selection marker objects named "Select". SetUI shows only the one whose parent's name equals
    /// the quest type's enum name, so those parents must be named exactly like the enum values.
    /// </summary>
    private List<GameObject> _select = new List<GameObject>();

    //------------------------------------------
    //------------------------------------------
    private void Awake()
    {
        // tab
        fcUIEventButton.EventClick(gameObject, _tab_daily, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _tab_weekly, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _tab_achievements, fcE_SOUND_TYPE.Button);

        // scrollview
        fcGameObject.FindComponent<fcUIM_Quest_ScrollView>(gameObject, "ScrollView", ref _scr);
        // ãã°ë©
        fcGameObject.FindChilds(gameObject, "Select", ref _select);

        // Labels are set once here; ResetUILabel is public so the tab texts can be set again
        // later.
        ResetUILabel();
    }

    //------------------------------------------
    /// <summary>
    /// ìì´íì ì¸ì´ ì¤ì  í ë¤ê° ë¤ì ì¤ì í  ì
    /// </summary>
    public void ResetUILabel()
    {
        // tab
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _tab_daily, "GT_Quest_Daily", true);
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _tab_weekly, "GT_Quest_Weekly", true);
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _tab_achievements, "GT_Quest_Achievement", true);
    }

    //------------------------------------------
    private DateTime _check_time;
    public override void _ChangeScene(int iPartType)
    {
        // ë¤íí¸ìí¬ ê°ì  ì ë³´ ìë²ì ìì²­íë¤ 
        fcSingleton<fcQuestManager>.Instance.AchievenmentListClear();
        fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_GetQuestListReq();
        SetUI(fcE_SUB_QUEST_TYPE.Daily);
        // Stamped after the list is rebuilt; OnBack measures elapsed time from this moment.
        _check_time = DateTime.Now;
    }

    //------------------------------------------
    public override void _CloseScene()
    {
    }

    //------------------------------------------
    private void Event_Click(string strName)
    {
        if (strName == _tab_daily)
        {
            SetUI(fcE_SUB_QUEST_TYPE.Daily);
        }
        else if (strName == _tab_weekly)
        {
            SetUI(fcE_SUB_QUEST_TYPE.Weekly);
        }
        else if(strName == _tab_achievements)
        {
            SetUI(fcE_SUB_QUEST_TYPE.Achievement);
        }
    }

    /// <summary>
    /// Badges are refreshed before the list is rebuilt, on every tab switch and on every Reflesh.
    /// Example: with type Weekly, a marker under a parent named "Weekly" turns on and every other
    /// marker turns off.
    /// </summary>
    public void SetUI(fcE_SUB_QUEST_TYPE type)
    {
        SetNotify();

        foreach (var go in _select)
        {
            go.SetActive(go.transform.parent.name == type.ToString() ? true : false);
        }

        // ê±°íë í¬ê¸°ê° ì ì©ë ì ìë¬¸ì ì§ìë²ë¦¼
        _now_type = type;
        _scr.CreateItem(type);
    }

    public void Reflesh()
    {
        SetUI(_now_type);
    }

    public override bool OnBack()
    {
        // True for the first second after _ChangeScene and false afterwards. Before the first
        // _ChangeScene, _check_time holds its default value, so the result is false.
        if(DateTime.Now.Subtract(_check_time).TotalSeconds < 1.0f)
        {
            return true;
        }

        return false;
    }

    public void SetNotify()
    {
        // The Daily badge lights for either a daily quest notice or the daily stamina notice.
        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "NewDailyReward", fcSingleton<fcQuestManager>.Instance.GetNoticeActive(fcE_SUB_QUEST_TYPE.Daily) || fcSingleton<fcQuestManager>.Instance.GetDailyStamainaNotice());
        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "NewWeeklyReward", fcSingleton<fcQuestManager>.Instance.GetNoticeActive(fcE_SUB_QUEST_TYPE.Weekly));
        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "NewAchievementReward", fcSingleton<fcQuestManager>.Instance.GetNoticeActive(fcE_SUB_QUEST_TYPE.Achievement));
    }
}
