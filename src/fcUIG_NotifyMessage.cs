/*
 * Shows a stack of timed text notices in a table. AddMessage creates one label per notice, or only
 * refreshes the timer when the text repeats the newest notice. Update counts each notice's time
 * down, fades the label once time runs out, and destroys it when alpha reaches zero. Removals are
 * gathered in a second list and applied after the loop, so the main list isn't changed while it is
 * enumerated. Clear destroys every label at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIG_NotifyMessage : fcUIGlobal
{
    UITable _tb;
    /// <summary>
    /// Ties a created label to its remaining display time and the hash of its text, which is used
    /// to spot a repeated notice.
    /// </summary>
    class fc_MSG_INFO
    {
        public UILabel msg;
        public float time;
        public uint hash;
    }
    private List<fc_MSG_INFO> _msg_list = new List<fc_MSG_INFO>();
    private List<fc_MSG_INFO> _delete_list = new List<fc_MSG_INFO>();

    /// <summary>
    /// Counts the labels ever created and is never reset, so every label gets a different name.
    /// </summary>
    ulong _count;

    void Awake()
    {
        fcGameObject.FindComponent(gameObject, "Table", ref _tb, false);
        _tb.sorting = UITable.Sorting.Alphabetic;
    }

    public void AddMessage(string msg, Color color, float time = 5.0f, int size = 0)
    {
        uint hash = msg.Hash();

        // 지난번 메세지와 이번에 받은 메세지가 동일하다면 표시 시간만 갱신한다.
        int size2 = _msg_list.Count;
        // Only the last added notice is compared, so the same text sent twice with a different one
        // in between produces two labels.
        if (size2 > 0 && _msg_list[size2-1].hash == hash)
        {
            _msg_list[size2-1].time = time;
            return;
        }

        UILabel new_label = fcSingleton<fcUIManager>.Instance.CreateUI<UILabel>(_tb.transform, "NotifyMsg", true);
        // Names count down from ulong.MaxValue, so each newer label gets a smaller number and
        // sorts ahead of older ones under alphabetic sorting while the digit counts match.
        new_label.gameObject.name = "" + (ulong.MaxValue - (_count++)) + "msg";
        new_label.text = msg;
        new_label.color = color;
        if (size != 0)
        {
            new_label.fontSize = size;
        }
        new_label.overflowMethod = UILabel.Overflow.ResizeHeight;

        fc_MSG_INFO msg_info = new fc_MSG_INFO();
        msg_info.msg = new_label;
        msg_info.hash = msg_info.msg.text.Hash();
        msg_info.time = time;

        _msg_list.Add(msg_info);
        _tb.Reposition();
    }

    void Update()
    {
        if (_msg_list.Count == 0) 
            return;

        _delete_list.Clear();
        int size = _msg_list.Count;
        foreach (fc_MSG_INFO msg_info in _msg_list)
        {
            // size starts at the count and drops by one per entry, so every entry except the last
            // three in the list has its time zeroed and starts fading; with 5 notices, the first
            // two fade at once.
            if (size > 3)
                msg_info.time = 0.0f;

            size -= 1;

            msg_info.time -= fcGlobalObject.p_GlobalObject.p_delta_time;
            if (msg_info.time < 0.0f)
            {
                // At 1.3 alpha per second, a fully opaque label fades out in about 0.77 seconds.
                msg_info.msg.alpha -= fcGlobalObject.p_GlobalObject.p_delta_time * 1.3f;
                if (msg_info.msg.alpha <= 0.0f)
                {
                    Destroy(msg_info.msg.gameObject);
                    _delete_list.Add(msg_info);
                    _tb.Reposition();
                }
            }
        }

        // Removal waits until after the loop because removing inside the foreach would break the
        // enumerator.
        foreach (fc_MSG_INFO msg_info in _delete_list)
        {
            _msg_list.Remove(msg_info);
        }
    }

    public void Clear()
    {
        foreach (fc_MSG_INFO msg_info in _msg_list)
        {
            if( msg_info == null )
                continue;
            Destroy(msg_info.msg.gameObject);
        }
        _msg_list.Clear();
    }
}
