/*
 * Sends a request to join a guild. SetGuildInfo stores the target guild number and opens the
 * window with its tween. Send posts the guild number and the message text, then closes. Exit and
 * the background only close.
 */
using UnityEngine;

public class fcUIM_Guild_RegisterWindow : MonoBehaviour
{
    private const string _btn_exit = "Btn_Exit";
    private const string _btn_send = "Btn_Send";
    private const string _bg = "FullBG";

    /// <summary>
    /// SetGuildInfo sets this value. Until then it holds the default 0.
    /// </summary>
    private long _guild_no;
    private UIInput _input;
    protected fcUITween _ts;

    private void Awake()
    {
        fcUIEventButton.EventClick(this.gameObject, _btn_exit, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_send, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _bg, fcE_SOUND_TYPE.Button);
        
        fcGameObject.FindComponent<UIInput>(this.gameObject, "Input", ref _input, false);
        // The join message can be up to 64 characters long.
        _input.characterLimit = 64;

        _ts = fcGameObject.FindComponent<fcUITween>(this.gameObject, "BG", ref _ts, true);  
        _SetLabel();
    }

    private void Event_Click(string strName)
    {
        if (strName == _btn_exit || _bg == strName)
        {
            Close();
        }
        else if (strName == _btn_send)
        {
            // Sends the input exactly as it stands, which is the prefilled message if the player
            // changed nothing.
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.Packet_RequestToJoinGuildReq(_guild_no, _input.value);
            Close();
        }
    }
    
    void _SetLabel()
    {
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Title_Label", "GT_Guild_Register");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_send, "GT_Chat_Send");
        // Awake runs once for the object, so this prefill happens only the first time. Later
        // openings keep whatever text was last entered.
        _input.value = fcSingleton<fcGameText>.Instance.GetText("GT_Guild_Message_5", true);
    }

    public void SetGuildInfo(GuildInfo data)
    {
        if (null != _ts)
            _ts.Forward();

        _guild_no = data.public_info.no;
    }

    public void  Close()
    {
        // After the reverse tween ends, Close re-enables the title bar collider and hides the
        // window, which is kept for reuse.
        _ts.Reverse(() =>
        {
            fcSingleton<fcUIManager>.Instance.p_titlebar.AssetCollider(true);
            this.gameObject.SetActive(false);
        });
    }
}
