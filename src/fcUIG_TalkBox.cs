/*
 * Shows dialogue messages one at a time with a character portrait. SetData shows a message at once
 * if the box is hidden and queues it otherwise. A background click, the space key, Hide, the back
 * key or an optional timer closes the current message, runs its callback and shows the next queued
 * message. SetCharacter strips markup from the text: a bracketed portrait name, [R] or [L] for the
 * side, and a speaker name before the first colon. HideAll closes the box and drops the queue
 * without running the callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class fcUIG_TalkBox : fcUIGlobal
{

    /// <summary>
    /// A queued message holding the same arguments SetData takes, kept until the current message
    /// closes.
    /// </summary>
    private class fcTalkBoxInfo
    {
        public string msg = string.Empty;
        public Callback cb;
        public bool game_text = true;
        public bool show_bg;
        public int coroutine_sec;

        public fcTalkBoxInfo(string m, Callback c, bool t, bool s, int c_s)
        {
            msg = m;
            cb = c;
            game_text = t;
            show_bg = s;
            coroutine_sec = c_s;
        }

    }

    private const string _BG = "CollisionBG";

    UITexture _char;
    UILabel _msg;

    GameObject _next_ui;
    GameObject _char_right_pos;
    GameObject _char_left_pos;
    GameObject _msg_right_pos;
    GameObject _msg_left_pos;
    GameObject _next_right_pos;
    GameObject _next_left_pos;
    GameObject _go_collision;
    GameObject _full_bg;

    /// <summary>
    /// The portrait name currently loaded, so consecutive lines by the same character do not reload
    /// the texture.
    /// </summary>
    string _cur_char = string.Empty;

    List<fcTalkBoxInfo> _info_list = new List<fcTalkBoxInfo>();
     /// <summary>
     /// The callback of the message on screen. Queued messages keep their own callbacks in
     /// _info_list.
     /// </summary>
     Callback _cb;

     fcUITween _tp;

    // Use this for initialization
    void Awake()
    {   
        _go_collision = fcUIEventButton.EventClick(gameObject, _BG, fcE_SOUND_TYPE.Button);
        fcGameObject.FindComponent<UITexture>(gameObject, "Character", ref _char);
        fcGameObject.FindComponent<UILabel>(gameObject, "Message", ref _msg);

        _char_right_pos = fcGameObject.FindChild(gameObject, "Character_Right_Pos");
        _char_left_pos = fcGameObject.FindChild(gameObject, "Character_Left_Pos");
        _msg_right_pos = fcGameObject.FindChild(gameObject, "Message_Right_Pos");
        _msg_left_pos = fcGameObject.FindChild(gameObject, "Message_Left_Pos");
        _next_right_pos = fcGameObject.FindChild(gameObject, "Next_Right_Pos");
        _next_left_pos = fcGameObject.FindChild(gameObject, "Next_Left_Pos");
        _full_bg = fcGameObject.FindChild(gameObject, "BlackBG");

        _next_ui = fcGameObject.FindChild(gameObject, "BTN_Next");

        fcGameObject.FindComponent<fcUITween>(gameObject, "Message", ref _tp, true);

        gameObject.SetActive(false);
    }

    public bool p_is_show
    {
        get { return gameObject.activeSelf; }
    }
     public void SetData(string msg, Callback cb, bool gametext = true, bool show_bg = false, int coroutine_sec =0 )
     {
         // While a message is shown, new messages wait in order. Their text key is translated only
         // when they come up.
         if (gameObject.activeSelf)
         {
             _info_list.Add(new fcTalkBoxInfo(msg, cb, gametext,show_bg,coroutine_sec));
             return;
         }

         if (gametext)
         {
             msg = fcSingleton<fcGameText>.Instance.GetText(msg);
         }

         _msg.text = SetCharacter(msg);
         _cb = cb;

         gameObject.SetActive(true);
         _full_bg.SetActive(show_bg);
         _go_collision.SetActive(true);

         // The tween moves the message from y 0 to its placed position, which SetCharacter may
         // have just set for [R] or [L].
         if (_tp != null)
         {
             TweenPosition tp = _tp.GetTweener<TweenPosition>();
             tp.from = _msg.transform.localPosition;
             tp.from.y = 0;
             tp.to = _msg.transform.localPosition;
             _tp.Forward();
         }

        // A positive coroutine_sec closes the message after that many seconds of unscaled time, so
        // the timer still runs when Time.timeScale is 0.
        if(coroutine_sec > 0)
        {
            StopCoroutine(AutoCallback(coroutine_sec));
            StartCoroutine(AutoCallback(coroutine_sec));
        }
	}

    IEnumerator AutoCallback(int sec)
    {
        float check_time = 0;

        while (check_time < sec)
        {
            check_time += Time.unscaledDeltaTime;
            yield return null;
        }
        Event_Click(_BG);
    }

    public void DisableCollisionBG()
    {      
        _go_collision.SetActive(false);
    }

    string SetCharacter(string msg)
    {
        string char_name = string.Empty;

        // IndexOf returns -1 when there is no '[', which makes start_pos 0. For "[Hero][L]Hi",
        // start_pos is 1 and end_pos is 5, so char_name is "Hero".
        int start_pos = msg.IndexOf('[') + 1;
        int end_pos = msg.IndexOf(']');

        if (start_pos == 0 || end_pos < start_pos)
        {
            return msg;
        }

        char_name = msg.Substring(start_pos, end_pos - start_pos);
      
        // Only names longer than one character are treated as portraits, so a first tag such as
        // [R] is left for the side checks below.
        if (char_name.Length > 1)
        {
            msg = msg.Replace("[" + char_name + "]", string.Empty);
            if (_cur_char != char_name)
            {
                _char.mainTexture = null;
                fcSingleton<fcUIManager>.Instance.CreateTexture(_char, char_name,fcE_CREATE_TEXTRUE_OPETION.Transparant_With_Alpha_Texture);
                _char.MakePixelPerfect();
                _cur_char = char_name;
            }
        }

        // [R] is checked first, so a message with both side tags uses the right side.
        if (msg.Contains("[R]"))
        {
            msg = msg.Replace("[R]", string.Empty);
            _char.transform.localPosition = _char_right_pos.transform.localPosition;
            _char.transform.localRotation = _char_right_pos.transform.localRotation;
            _msg.transform.localPosition = _msg_right_pos.transform.localPosition;
            _next_ui.transform.localPosition = _next_right_pos.transform.localPosition;
        }
        else if (msg.Contains("[L]"))
        {
            msg = msg.Replace("[L]", string.Empty);
            _char.transform.localPosition = _char_left_pos.transform.localPosition;
            _char.transform.localRotation = _char_left_pos.transform.localRotation;
            _msg.transform.localPosition = _msg_left_pos.transform.localPosition;
            _next_ui.transform.localPosition = _next_left_pos.transform.localPosition;
        }
       
        char_name = string.Empty;
        // Text before the first colon becomes the speaker name and is cut from the message. For
        // example, "Guard:Stop" shows "Stop" with the name Guard. Without a colon, the name label
        // is set to empty.
        if (msg.Contains(":"))
        {
            end_pos = msg.IndexOf(':');
            char_name = msg.Substring(0, end_pos);
            msg = msg.Substring(end_pos + 1);
        }
      

        UILabel label = fcSingleton<fcUIManager>.Instance.SetUILabel(_char.gameObject, "Name", char_name, false);

        if (label != null && char_name.Length > 0)
        {
            label.transform.rotation = Quaternion.AngleAxis(-_char.transform.localRotation.y, Vector3.up);
        }
	    return msg;
    }

    void Event_Click(string name)
    {
        if (_BG == name)
        {
            // A callback with no target, such as a static method, is not run.
            if (_cb != null && _cb.Target != null)
            {
                _cb();
            }

            // The box is deactivated before the next entry is shown, because SetData queues
            // instead of showing while the box is active.
            gameObject.SetActive(false);
            _cb = null;

            // The first queued message is shown next, so messages appear in the order they were
            // added.
            if (_info_list.Count > 0)
            {
                fcTalkBoxInfo temp = _info_list[0];
                SetData(temp.msg, temp.cb, temp.game_text,temp.show_bg,temp.coroutine_sec);
                _info_list.Remove(temp);
            }      
        }      
    }

    public void Hide()
    {
        if (gameObject.activeSelf == false)
        {
            return;
        }

        Event_Click(_BG);
    }

    public void HideAll()
    {      
        if (gameObject.activeSelf == false)
        {
            return;
        }

        // Unlike Hide, this does not run the current callback, and every queued message is
        // dropped.
        gameObject.SetActive(false);
        _info_list.Clear();
    }

    public override bool OnBack()
    {
        if (gameObject.activeSelf == true)
        {
            Hide();
            return true;
        }

        return false;
    }

    void Update()
    {
        // Space closes the current message the same way a background click does.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Event_Click(_BG);
        }
    }
}
