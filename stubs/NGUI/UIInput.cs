// Stand-in for NGUI's UIInput: a text value shown in its label, calling onChange and onSubmit.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public enum KeyboardType
    {
        Default = 0,
        ASCIICapable = 1,
        NumbersAndPunctuation = 2,
        URL = 3,
        NumberPad = 4,
        PhonePad = 5,
        NamePhonePad = 6,
        EmailAddress = 7,
    }

    public static UIInput current;
    public static UIInput selection;

    public UILabel label;
    /// <summary>
    /// This stub only stores the keyboard type; NGUI's UIInput uses it for the on-screen keyboard
    /// it opens on touch devices.
    /// </summary>
    public KeyboardType keyboardType = KeyboardType.Default;
    public int characterLimit;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] protected string mValue;
    [SerializeField] protected string mDefaultText;

    bool mDoInit = true;

    public string value
    {
        get
        {
            Init();
            return mValue ?? "";
        }
        set
        {
            Init();
            if (value == null) value = "";
            if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
            if (this.value == value) return;
            mValue = value;
            UpdateLabel();
            if (current == null)
            {
                current = this;
                EventDelegate.Execute(onChange);
                current = null;
            }
        }
    }

    public string defaultText
    {
        get
        {
            Init();
            return mDefaultText;
        }
        set
        {
            Init();
            mDefaultText = value;
            UpdateLabel();
        }
    }

    public bool isSelected
    {
        get { return selection == this; }
        set
        {
            if (!value) { if (selection == this) selection = null; }
            else selection = this;
        }
    }

    // The label's text from the view is the default text unless one was given.
    void Init()
    {
        if (!mDoInit) return;
        mDoInit = false;
        if (mDefaultText == null && label != null) mDefaultText = label.text;
    }

    void Start()
    {
        Init();
        UpdateLabel();
    }

    /// <summary>
    /// Selection is only recorded here; unlike NGUI's UIInput, no keystrokes are read, so value
    /// changes only through its setter.
    /// </summary>
    void OnSelect(bool isSelected)
    {
        this.isSelected = isSelected;
    }

    public void Submit()
    {
        if (current == null)
        {
            current = this;
            EventDelegate.Execute(onSubmit);
            current = null;
        }
    }

    void UpdateLabel()
    {
        if (label == null) return;
        label.text = string.IsNullOrEmpty(mValue) ? (mDefaultText ?? "") : mValue;
    }
}
