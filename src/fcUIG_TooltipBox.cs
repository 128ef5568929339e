/*
 * Shows a tooltip popup with an optional title and sizes its background to the message height.
 * ShowToolTip hides a running loading screen, measures the text, caps the height and plays the
 * opening tween. A click on the event background or the back key plays the reverse tween, and the
 * popup deactivates when that tween ends.
 */
using UnityEngine;

public class fcUIG_TooltipBox : fcUIGlobal
{
    private const string _event_bg = "EventBG";

    UILabel _message;

    fcUITween _ts;
    UITable _tb;

    GameObject _title_object;
    UILabel _title_text;  
    void Awake()
    {
        fcGameObject.FindChild(gameObject, "UI");
        _ts = fcGameObject.FindComponent<fcUITween>(gameObject, "UI", ref _ts, true);
        fcGameObject.FindComponent<UILabel>(gameObject, "Message", ref _message);
        fcGameObject.FindComponent<UITable>(gameObject, "table", ref _tb);

        _title_object = fcGameObject.FindChild(gameObject, "TitleUI");
        fcGameObject.FindComponent<UILabel>(_title_object,"Title", ref _title_text);

        gameObject.SetActive(false);

        fcUIEventButton.EventClick(gameObject, _event_bg, fcE_SOUND_TYPE.Button);       
		
    }

    public override bool OnBack()
    {
        if (gameObject.activeSelf == true)
        {
            Close();
            return true;
        }
        return false;
    }

    public void ShowToolTipFromGameText(string key)
    {
        ShowToolTip(fcSingleton<fcGameText>.Instance.GetText(key));
    }

    public void ShowToolTip(string message, string title_text = "")
    {
        // An empty title hides the title row; title_text must not be null.
        if (title_text.Length > 0)
        {
            _title_object.SetActive(true);
            _title_text.text = title_text;
        }
        else
        {
            _title_object.SetActive(false);
        }

        if (fcSingleton<fcUIManager>.Instance.p_loading.p_is_loading == true)
        {
            fcSingleton<fcUIManager>.Instance.p_loading.Show(false, false, 10f);
        }

        gameObject.SetActive(true);      
        // ResizeHeight lets the label grow to fit its text. A temporary widget collider is added
        // only to read that height and is then destroyed.
        _message.overflowMethod = UILabel.Overflow.ResizeHeight;     

        _message.text = message;
        NGUITools.AddWidgetCollider(_message.gameObject);
        BoxCollider box = _message.gameObject.GetComponent<BoxCollider>();

        int height = (int)box.size.y;
        Destroy(box);

        float fRatio = fcUIManager.UI_SCREEN_HEIGHT / Screen.height;
        int iRealheight = (int)(Screen.height * fRatio);

        // A message taller than iRealheight is capped at 50 below it. The background adds the 50
        // back, so a 300-high message gets a 350-high background.
        if (height > iRealheight)
        {
            height = iRealheight - 50;
        }

        UISprite bg = null;

        fcGameObject.FindComponent<UISprite>(gameObject, "BG", ref bg);
        if (bg != null)
        {
            bg.SetDimensions(bg.width, height + 50);
        }

        // After sizing, the label switches to ShrinkContent, so text taller than the set height is
        // scaled down to fit.
        _message.overflowMethod = UILabel.Overflow.ShrinkContent;
        _message.height = height;

        _ts.Forward();
        _tb.Reposition();
    }

    public void Close()
    {
        if (gameObject.activeSelf)
        {
            _ts.Reverse(EndAni);
           
        }       
    }

    void EndAni()
    {
        gameObject.SetActive(false);
    }
    void Event_Click(string name)
    {
        if (name == _event_bg)
        {
            Close();
        }
    }
}
