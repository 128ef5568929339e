/*
 * Drives the upcoming-events notice screen. Opening the scene clears the detail labels, stamps
 * today's date and asks the net manager for coming events in the player's world. SetUI fills the
 * list scroll view, shows the no-event marker when the event manager reports no open event, and
 * saves the newest event number to config. List items call SetData when clicked, or on their own
 * while nothing is selected, so at most one item's select marker is lit and its title and contents
 * fill the detail pane. _select_item holds that selection and is cleared when the scene closes.
 */
using System;
using UnityEngine;

public class fcUIM_Notify : fcUIScene
{
    /// <summary>
    /// List of event rows; SetUI asks it to rebuild through its SetData.
    /// </summary>
    fcUIM_Notify_ScrollView	_scroll;
    /// <summary>
    /// Scroll view around the contents label; it is re-pivoted to its top after each selection so
    /// new text is shown from its first line.
    /// </summary>
    fcUIM_Notify_ScrollView _label_scroll;
    UILabel _contents_label;
    UILabel _contents_title_label;
    UISprite _back_bg;
    /// <summary>
    /// Currently highlighted row. Null means nothing is selected, which lets the next row that is
    /// filled in claim the selection in fcUIM_Notify_Item.SetData.
    /// </summary>
    fcUIM_Notify_Item _select_item = null;
    GameObject _no_event;

    public fcUIM_Notify_Item p_select_item
    {
        set { _select_item = value; }
        get { return _select_item; }
    }
    //------------------------------------------------------------------------------
    void Awake()
    {
        fcGameObject.FindComponent<fcUIM_Notify_ScrollView>(base.gameObject, "Notify_ScrollView", ref _scroll);
        fcGameObject.FindComponent<fcUIM_Notify_ScrollView>(base.gameObject, "ScrollView", ref _label_scroll );
        fcGameObject.FindComponent<UILabel>(base.gameObject, "Notify_Contents_Label", ref _contents_label);
        fcGameObject.FindComponent<UILabel>(base.gameObject, "Notify_Title_Label", ref _contents_title_label);
        fcGameObject.FindComponent<UISprite>(base.gameObject, "BackBG", ref _back_bg);

        // The no-event text is set once here rather than in ResetUILabel, so ResetUILabel does not
        // refresh it.
        fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Not_Event_Label", "GT_Event_Date_Not");
        _no_event = fcGameObject.FindChild(base.gameObject, "NoEvent");
    }

    public void ResetUILabel()
    {
        fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Date_Label", fcSingleton<fcGameText>
            .Instance.GetDateYMDW(DateTime.Now, true));

        // These guards let the reset run even when the Awake lookups found no label.
        if( _contents_label != null )
        {
            _contents_label.text = string.Empty;
        }

        if( _contents_title_label != null )
        {
            _contents_title_label.text = string.Empty;
        }
    }
    //------------------------------------------------------------------------------

    public override void _ChangeScene(int iPartType)
    {
        // Stale detail text is cleared before the event list is requested for the player's current
        // world.
        ResetUILabel();
        fcSingleton<fcNetManager>.Instance.m_WebApiValrelioEvent.GetEventsComing(fcSingleton<fcPlayerInfo>.Instance.p_world_no);
    }

    public override void _CloseScene()
    {
        // With the selection dropped, the first row filled on the next opening becomes selected
        // again.
        _select_item = null;
    }
    //------------------------------------------------------------------------------
    public void SetData( fcUIM_Notify_Item data )
    {
        // The old row's marker is turned off first; with no previous selection there is nothing to
        // clear.
        if( _select_item != null )
        {
            _select_item.p_select.SetActive( false );
        }

        _select_item = data;
        _select_item.p_select.SetActive(true);
        _contents_label.text = data.p_contents;
        _contents_title_label.text = data.p_title;
        // The label height is read after the new text is assigned, so the background is sized from
        // the new contents.
        _back_bg.height = _contents_label.height;
        _label_scroll.SetPivot(UIWidget.Pivot.Top,-1);
    }

    public void SetUI()
    {
        _contents_label.text = string.Empty;
        _contents_title_label.text = string.Empty;
        _scroll.SetData();
		_no_event.SetActive(!fcSingleton<fcEventManager>.Instance.GetEventOpen());

        // The saved number is only ever raised. For example, stored 5 and top 7 stores and saves
        // 7, while stored 7 and top 7 writes nothing.
        if (fcSingleton<fcUserConfig>.Instance.p_new_event_number < fcSingleton<fcEventManager>.Instance.p_top_evnet_number)
        {
            fcSingleton<fcUserConfig>.Instance.p_new_event_number = fcSingleton<fcEventManager>.Instance.p_top_evnet_number;
            fcGameConfig.Set("NewEventNumber", fcSingleton<fcUserConfig>.Instance.p_new_event_number);
            fcGameConfig.Save();
        }
    }
    //------------------------------------------------------------------------------
    public override bool OnBack()
    {
        // Back is never consumed by this scene.
        return false;
    }

}
