using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Battle notices of picked-up items: each message is a label in the table, newest first, shown
/// for a few seconds; at most _max_count stay.
/// </summary>
public class fcUIB_DropItemMessage : MonoBehaviour
{
    const float _show_time = 3.0f;
    const int _max_count = 3;

    class fcDropMessage
    {
        public UILabel label;
        public float time;
    }

    UITable _tb;
    List<fcDropMessage> _msg_list = new List<fcDropMessage>();
    ulong _count;

    void Awake()
    {
        fcGameObject.FindComponent(gameObject, "Table", ref _tb, Define.ContainInactive);
    }

    public void AddMessage(string msg)
    {
        Transform parent = _tb != null ? _tb.transform : transform;
        UILabel label = fcSingleton<fcUIManager>.Instance.CreateUI<UILabel>(parent, "NotifyMsg", true);
        if (label == null)
            return;

        // Names count down so an alphabetic table puts the newest first.
        label.gameObject.name = "" + (ulong.MaxValue - (_count++)) + "msg";
        label.text = msg;

        fcDropMessage info = new fcDropMessage();
        info.label = label;
        info.time = _show_time;
        _msg_list.Add(info);

        while (_msg_list.Count > _max_count)
        {
            Destroy(_msg_list[0].label.gameObject);
            _msg_list.RemoveAt(0);
        }

        if (_tb != null)
            _tb.Reposition();
    }

    void Update()
    {
        bool removed = false;
        for (int i = _msg_list.Count - 1; i >= 0; --i)
        {
            _msg_list[i].time -= Time.deltaTime;
            if (_msg_list[i].time > 0f)
                continue;

            Destroy(_msg_list[i].label.gameObject);
            _msg_list.RemoveAt(i);
            removed = true;
        }

        if (removed && _tb != null)
            _tb.Reposition();
    }
}
