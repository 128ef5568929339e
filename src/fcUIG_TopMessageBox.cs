/*
 * A message box shown at the top of the screen. SetUI turns on the buttons and label that match
 * the box type and stamps the show time. A box of type NONE has no buttons, and Update closes it
 * after 30 seconds of wall-clock time by reversing the tween and closing when the tween ends. The
 * OK and close buttons pass the result to the handler, and every click closes the box. A scene
 * change clears the box unless the new scene is the main scene.
 */
using UnityEngine;


public class fcUIG_TopMessageBox : fcUIG_BoxBase
{
    protected const string _ok_button = "OKButton";
    protected const string _close_button = "CloseButton";

    GameObject _go_ok;
    GameObject _go_close;

    UILabel _none_message;

    /// <summary>
    /// Seconds a NONE-type box stays on screen before it closes itself.
    /// </summary>
    float _wait_time = 30.0f;
    /// <summary>
    /// Set by SetUI and cleared when the auto-close starts, so the reverse tween starts only once
    /// per showing.
    /// </summary>
    bool _active_complete;
    System.DateTime _update_time;
    double _update_time_sum;

    protected override void _Awake()
    {
        _go_ok = fcUIEventButton.EventClick(gameObject, _ok_button, fcE_SOUND_TYPE.Button);
        _go_close = fcUIEventButton.EventClick(gameObject, _close_button, fcE_SOUND_TYPE.Btn_Cancel);
        fcGameObject.FindComponent(gameObject, "Message", ref _message, false);
        fcGameObject.FindComponent(gameObject, "NoneMessage", ref _none_message, false);

        // FindComponent assigns _ts through the ref argument, and its return value is assigned to
        // _ts as well.
        _ts = fcGameObject.FindComponent<fcUITween>(gameObject, "UI", ref _ts, true);
    }
    void Update()
    {
        // Only boxes without buttons time out; boxes waiting for OK or cancel stay until clicked.
        if (_type != fcE_MESSAGE_BOX_TYPE.NONE)
            return;
        if (!_active_complete)
            return;

        // The wall-clock time since the box was shown is taken as the elapsed total on every
        // frame, so the sum follows real time.
        System.TimeSpan diff = System.DateTime.Now - _update_time;
        _update_time_sum = diff.TotalSeconds;
        // For example, the first frame 30.2 seconds after SetUI starts the close.
        if (_update_time_sum >= _wait_time)
        {
            _ts.Reverse( () =>
            {
                _ts.ResetBeginnig(false);
                Close();
            });

            _update_time_sum = 0.0;
            _active_complete = false;
        }
    }

    public override void ChangeScene(fcE_UI_TYPE type, int part)
    {
        if (fcGameManager.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.MainScene)
        {
            Clear();
        }
    }

    protected override void _ShowMessage(string message, fcE_MESSAGE_BOX_TYPE eType, Callback_1 handler = null)
    {
        SetUI(message, eType);
    }

    protected void SetUI(string message, fcE_MESSAGE_BOX_TYPE eType)
    {
        _type = eType;
        _on_back = false;
        // All four elements are turned off first, so each type shows only its own set; any type
        // other than the three button types falls through to the label without buttons.
        _go_ok.SetActive(false);
        _go_close.SetActive(false);
        _none_message.gameObject.SetActive(false);
        _message.gameObject.SetActive(false);

        if (_type == fcE_MESSAGE_BOX_TYPE.OK_CANCEL)
        {
            _go_ok   .SetActive(true);
            _go_close.SetActive(true);
            _message.gameObject.SetActive(true);
        }
        else if (_type == fcE_MESSAGE_BOX_TYPE.CANCEL)
        {
            _go_close.SetActive(true);
            _message.gameObject.SetActive(true);
        }
        else if (_type == fcE_MESSAGE_BOX_TYPE.OK)
        {
            _go_ok.SetActive(true);
            _message.gameObject.SetActive(true);
        }
        else
        {
            _none_message.gameObject.SetActive(true);
        }

        // Button captions are set only when the main message label is used; the NONE type writes
        // its text to the separate label.
        if (_message.gameObject.activeSelf)
        {
            fcUIManager.Instance.SetUILabelButton(gameObject, _ok_button, "GT_Guild_ACCEPT", true);
            fcUIManager.Instance.SetUILabelButton(gameObject, _close_button, "GT_Guild_DISABLE", true);
            _message.text = message;
        }
        else
        {
            _none_message.text = message;
        }

        _active_complete = true;
        // Resetting the timestamp means a new message shown over a visible box restarts the 30
        // seconds.
        _update_time = System.DateTime.Now;
    }

    void Event_Click(string name)
    {
        if (name == _ok_button)
        {
            if (_handler != null)
            {
                // On OK with a handler, the skill selection window is hidden before the handler
                // runs.
                fcUIManager.Instance.p_select_skill.Show(false, fcE_DECK_TYPE.None, null);
                _handler(fcE_MESSAGE_BOX_CONFIRM_TYPE.OK);
            }
            // OK calls Clear before Close; the close button goes straight to Close.
            Clear();
        }
        else if (name == _close_button)
        {
            if (_handler != null)
            {
                _handler(fcE_MESSAGE_BOX_CONFIRM_TYPE.CANCEL);
            }
        }

        // Close runs on every click, including names that match neither button.
        Close();
    }
}
