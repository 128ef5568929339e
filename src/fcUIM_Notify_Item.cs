/*
 * Represents one row in the event notice list. SetData takes an event record, turns its
 * server-time start and end into local dates, picks a start or end countdown, builds the title and
 * icon from the event's compositions and first reward, and keeps title and contents for the notice
 * screen. Clicking the row's BG child, or being the first row filled while the screen has no
 * selection, hands the row to fcUIM_Notify.SetData, which reads p_title, p_contents and p_select.
 */
using System;
using UnityEngine;

public class fcUIM_Notify_Item : MonoBehaviour
{
    /// <summary>
    /// Child name of the clickable area; Event_Click compares against it again.
    /// </summary>
    const string _click = "BG";
    string _title = string.Empty;
    string _contents = string.Empty;
    /// <summary>
    /// Highlight child; hidden in Awake and then switched on and off by the notice screen.
    /// </summary>
    GameObject _select;
    RelayGetEventsComing.Event _data;
    UITexture _icon;

    public GameObject p_select
    {
        set { _select = value; }
        get { return _select; }
    }

    public RelayGetEventsComing.Event p_data
    {
        get { return _data; }
    }

    public string p_title
    {
        set { _title = value; }
        get { return _title; }
    }

    public string p_contents
    {
        set { _contents = value; }
        get { return _contents; }
    }
    //------------------------------------------------------------------------------
    void Awake()
    {
        fcGameObject.FindComponent<UITexture>(base.gameObject, "Icon", ref _icon);
        // Registers the BG child for clicks, whose name then arrives in Event_Click.
        fcUIEventButton.EventClick(base.gameObject, _click);
        _select = fcGameObject.FindChild(base.gameObject, "Select");
        _select.SetActive(false);
    }

    void Event_Click( string strName )
    {
        // Only the BG child selects the row.
        if( strName == _click )
        {
            fcSingleton<fcUIManager>.Instance.p_notify_ui.SetData(this);
        }
    }
    //------------------------------------------------------------------------------
    public void SetData( RelayGetEventsComing.Event data )
    {
        _data = data;

        TimeSpan RemainTime;
        // Server "now": device UTC shifted by the stored offset in seconds. This is the clock the
        // event period is compared with below.
        DateTime CurrentTime = DateTime.UtcNow.AddSeconds(fcSingleton<fcPlayerInfo>.Instance.p_relay_server_utc);
        // Each local display date is local now plus the gap between the period bound and server
        // now. For example, a start two hours after server now shows as local now plus two hours,
        // whatever the device time zone.
        DateTime NewStartTime = DateTime.Now.AddSeconds((data.PeriodStartTime - CurrentTime).TotalSeconds);
        DateTime NewEndTime = DateTime.Now.AddSeconds((data.PeriodEndTime - CurrentTime).TotalSeconds);
        // A started event counts down to its end; one not yet started counts down to its start. At
        // exactly the start time the first branch is taken.
        if( CurrentTime >= data.PeriodStartTime)
        {
            RemainTime = data.PeriodEndTime - CurrentTime;
            fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Active_Label", "GT_Event_EndTime");
            // SetText loads a template into fcGameText's shared temp text, which Replace fills and
            // p_temp_text later reads, so these calls must stay in this order.
            fcGameText.SetText("GT_Event_End_Contents");
        }
        else
        {
            RemainTime = data.PeriodStartTime - CurrentTime;
            fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Active_Label", "GT_Event_StartTime");
            fcGameText.SetText("GT_Event_wait_Contents");
        }
        
        fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Time_Label", "(" + NewStartTime.ToString("yyyy.MM.dd")
            + " ~ " + NewEndTime.ToString("yyyy.MM.dd") + ")", false);

        // The remaining time as a one-part string, put in place of {Time} in the template chosen
        // above.
        string sRemainTime = fcSingleton<fcGameText>.Instance.GetOnePartTimeString(RemainTime.TotalSeconds);
        fcGameText.Replace("{Time}", sRemainTime);
        fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Date_Label", fcGameText.p_temp_text, false);

        _contents = fcSingleton<fcEventManager>.Instance.GetEventContentsString(_data);

        // Any condition of calendar type in any composition other than NoCondition marks the event
        // as a calendar event. NoCondition compositions are skipped without their conditions being
        // read.
        bool bCalender = false;
        foreach (RelayGetEventsComing.Event.Composition vComp in data.Compositions)
        {
            var vCompType = (fcE_EVENT_TYPE)vComp.Type;
            if (vCompType == fcE_EVENT_TYPE.NoCondition)
                continue;

            foreach (RelayGetEventsComing.Event.Composition.Condition vCond in vComp.Conditions)
            {
                var vCondType = (fcE_EVENT_CONDITION_TYPE)vCond.Type;
                if (vCondType == fcE_EVENT_CONDITION_TYPE.CalendarType)
                    bCalender = true;
            }
        }

        // The reward type comes from the first reward of the first composition, so both lists must
        // be non-empty.
        var rewardType = (fcE_EVENT_REWARD_TYPE)data.Compositions[0].Rewards[0].Type;
        string strmage = string.Empty;
        // Calendar events use a fixed title key and icon. Others take both from the reward enum
        // name: the title key is "GT_Event_Title_" plus that name, and the texture uses the name
        // itself.
        if (bCalender == true)
        {
            _title = fcSingleton<fcGameText>.Instance.GetText("GT_Event_Title_AttendCalendarType");
            strmage = "AttendCalendarType";
        }
        else
        {
            _title = fcSingleton<fcGameText>.Instance.GetText("GT_Event_Title_" + rewardType);
            strmage = rewardType.ToString();
        }
        fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Title_Label", _title, false);
        fcSingleton<fcUIManager>.Instance.CreateTexture(fcGameObject.FindChild(base.gameObject, "Icon"),
            strmage, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant );

        // The first row filled while nothing is selected becomes the selection, so the detail pane
        // is filled; later rows leave the selection alone.
        if (fcSingleton<fcUIManager>.Instance.p_notify_ui.p_select_item == null)
        {
            fcSingleton<fcUIManager>.Instance.p_notify_ui.SetData(this);
        }
    }
}
