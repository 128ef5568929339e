using System;
using System.Collections.Generic;
using UnityEngine;

public class fcUIM_Notify_ScrollView : fcUIScrollView
{
    /// <summary>
    /// Clears and rebuilds the list. Event-shop events and events outside their notice window are
    /// left out.
    /// </summary>
    public void SetData()
    {
        DeleteItemAll();

        DateTime CurrentTime = DateTime.UtcNow.AddSeconds(fcSingleton<fcPlayerInfo>.Instance.p_relay_server_utc);
        List<RelayGetEventsComing.Event> WaitEvent = new List<RelayGetEventsComing.Event>();
        List<RelayGetEventsComing.Event> StartEvent = new List<RelayGetEventsComing.Event>();
        foreach (var vEvent in fcSingleton<fcEventManager>.Instance.p_web_events)
        {
            // This indexes the first reward even though the value is not used later, so every
            // listed event needs at least one composition with a reward.
            var vRewardType = (fcE_EVENT_REWARD_TYPE)vEvent.Compositions[0].Rewards[0].Type;

            if (_GetEventType(vEvent, fcE_EVENT_TYPE.EventShopType))
                continue;

            // The notice window is inclusive at both ends: an event shows while NoticeStartTime <=
            // now <= NoticeEndTime.
            if (vEvent.NoticeStartTime > CurrentTime)
                continue;
            if (vEvent.NoticeEndTime < CurrentTime)
                continue;

            if (CurrentTime >= (vEvent.PeriodStartTime))
            {
                StartEvent.Add(vEvent);
            }
            else
            {
                WaitEvent.Add(vEvent);
            }
        }

        // 중요도 순서. 진행중인것, 준비 중인것.
        foreach (var vEvent in StartEvent)
        {
            var item = AddItem<fcUIM_Notify_Item>("UIM_Notify_Item");
            item.SetData(vEvent);
        }
        
        foreach (var vEvent in WaitEvent)
        {
            var item = AddItem<fcUIM_Notify_Item>("UIM_Notify_Item");
            item.SetData(vEvent);
        }
        
        // Lays out the added rows, anchored from the top.
        AfterDo(UIWidget.Pivot.Top);
    }

    /// <summary>
    /// True when any composition of the event has the given type.
    /// </summary>
    private bool _GetEventType(RelayGetEventsComing.Event data, fcE_EVENT_TYPE type)
    {
        foreach (var vComp in data.Compositions)
        {
            var vCompType = (fcE_EVENT_TYPE)vComp.Type;
            if (type != vCompType)
                continue;
            return true;
        }
        return false;
    }
}
