/*
 * The start screen has two buttons. The start button begins the web auth login, and the back
 * button clears the stored access token and returns to the login scene.
 */
using UnityEngine;

public class fcUIL_GameStart : fcUIScene
{
    const string _strGameStart = "StartButton";
    const string _back_button = "BackButton";

    void Awake()
    {
        fcUIEventButton.EventClick(gameObject, _strGameStart, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _back_button, fcE_SOUND_TYPE.Button);
        ResetUILabel();
    }

    public void ResetUILabel()
    {
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _strGameStart, "GT_Start");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _back_button, "GT_Back");
    }
    public override void _ChangeScene(int iPartType)
    {
        // On entering the scene, an empty community address is replaced with a fixed default host.
        if (fcSingleton<fcPlayerInfo>.Instance.p_community_ip.Length == 0)
        {
            fcSingleton<fcPlayerInfo>.Instance.p_community_ip = "auth.gameserver.example";
        }
    }
    public override void _CloseScene()
    {
    }

    void Event_Click(string strName)
    {
        if (strName == _strGameStart)
        {
            fcSingleton<fcNetManager>.Instance.m_WebHandler_Auth.WebAuthLogin();
        }
        else if(strName == _back_button)
        {
            // The token is cleared first, then the scene switches to login with part type 0.
            fcSingleton<fcPlayerInfo>.Instance.p_account_access_token = string.Empty;
            fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.L_Login, 0);
        }
    }
}
