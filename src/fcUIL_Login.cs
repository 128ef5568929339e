/*
 * Hides the Panel, Online, Offline, Community and IP_Community children on wake and fills the
 * notice label. It sets the logo on Start and saves account and login settings when the scene
 * closes. Any _ChangeScene call hands over to the platform login scene, whatever iPartType is.
 */
using UnityEngine;

public class fcUIL_Login : fcUIScene
{
    UITexture _logo_image;

    public fcUIL_Login() : base()
    {
    }

    // 客籀醒
    private void Awake()
    {
        GameObject go = fcGameObject.FindChild(base.gameObject, "Panel");
        go.SetActive(false);

        go = fcGameObject.FindChild(base.gameObject, "Online");
        go.SetActive(false);
        go = fcGameObject.FindChild(base.gameObject, "Offline");
        go.SetActive(false);
        go = fcGameObject.FindChild(base.gameObject, "Community");
        go.SetActive(false);
        go = fcGameObject.FindChild(base.gameObject, "IP_Community");
        go.SetActive(false);

        fcGameObject.FindComponent<UITexture>(base.gameObject, "Logo", ref _logo_image);

        ResetUILabel();
    }

    // 狫骅 貲萼 港
    private void Start()
    {
        fcSingleton<fcUIManager>.Instance.SetLogoTexture(_logo_image);
    }

    public void ResetUILabel()
    {
        fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Notice_Label", "GT_Login_Notice");
    }

    public override void _ChangeScene(int iPartType)
    {
        // The iPartType argument is ignored, and 0 is always passed on to L_PlatformLogin.
        fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.L_PlatformLogin, 0);
    }

    // 彀泭斜 嶸战 機
    public override void _CloseScene()
    {
        fcSingleton<fcAccountConfig>.Instance.SaveInfo();

        fcSingleton<fcUserConfig>.Instance.SaveLogin();
    }

    // 穦牟 檜紫
    private void Event_Click(string strName)
    {
    }

    private void MessageConfirm(fcE_MESSAGE_BOX_CONFIRM_TYPE eType)
    {
        if (eType == fcE_MESSAGE_BOX_CONFIRM_TYPE.CANCEL)
            return;
    }

    private void Login()
    {
    }

    private void RegistAccount()
    {
    }

    private bool CheckText()
    {
        return false;
    }
}
