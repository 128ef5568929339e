// Stand-in for NGUI's UIPopupList: a choice among items; a click picks the next item (no drop-down is built).
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
    public enum OpenOn
    {
        ClickOrTap,
        RightClick,
        DoubleClick,
        Manual,
    }

    public static UIPopupList current;

    public List<string> items = new List<string>();
    public List<object> itemData = new List<object>();
    public OpenOn openOn = OpenOn.ClickOrTap;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] string mSelectedItem;

    // No drop-down list is ever built, so it is never open.
    public bool isOpen { get { return false; } }

    public string value
    {
        get { return mSelectedItem; }
        set
        {
            if (mSelectedItem == value) return;
            mSelectedItem = value;
            if (mSelectedItem == null) return;
            if (current == null)
            {
                current = this;
                EventDelegate.Execute(onChange);
                current = null;
            }
        }
    }

    public object data
    {
        get
        {
            int index = items.IndexOf(mSelectedItem);
            return index >= 0 && index < itemData.Count ? itemData[index] : null;
        }
    }

    void Start()
    {
        if (string.IsNullOrEmpty(mSelectedItem) && items.Count > 0) value = items[0];
    }

    void OnClick()
    {
        // Only ClickOrTap reacts here, so with RightClick or DoubleClick a click does nothing,
        // while NGUI opens the list on those inputs.
        if (!enabled || openOn != OpenOn.ClickOrTap || items.Count == 0) return;
        int index = items.IndexOf(mSelectedItem);
        value = items[(index + 1) % items.Count];
    }

    public void Clear()
    {
        items.Clear();
        itemData.Clear();
    }

    public void AddItem(string text)
    {
        items.Add(text);
        itemData.Add(null);
    }

    public void AddItem(string text, object data)
    {
        items.Add(text);
        itemData.Add(data);
    }
}
