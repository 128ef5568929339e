/*
 * Runs a login scene with three panels: a start view, an ID and password view, and a link-code
 * import view. Awake finds the panels, registers the buttons, fills the labels and hides every
 * panel. Start then shows the start view and sets the logo. Event_Click picks a branch by button
 * name. The start and import-login branches first register success and failure callbacks with
 * fcJalvetixSDK, then call Run_Login, which either shows the credentials view, starts an SDK login
 * or goes straight to server auth. On a successful import login, Callback_AccountCheck asks the
 * server for an account number and opens the import view only when it returns 0.
 */
using UnityEngine;

/// <summary>
/// Login scene for the Jalvetix account: a start button logs in through the SDK, and a link code
/// view imports an account.
/// </summary>
public class fcUIL_JalvetixLogin : fcUIScene
{
    UISprite _s_login;
    UISprite _s_import;
    UITexture _logo_image;

    /// <summary>
    /// Each handler sets all three panels together, so at most one of them is visible at a time.
    /// </summary>
    GameObject _view_login;
    /// <summary>
    /// These are child object names. Awake registers them through fcUIEventButton.EventClick, and
    /// Event_Click compares the incoming name against the same strings.
    /// </summary>
    string _str_chance_login = "Btn_ChanceLogin";
    string _str_import_login = "Btn_ImportLogin";

    GameObject _view_jalvetix_login;
    UIInput _input_id;
    UIInput _input_pw;
    string _str_jalvetix_login = "LoginButton";

    GameObject _view_import;
    string _str_link_help = "Btn_HelpLink";
    string _str_jalvetix_close = "Btn_Close_Jalvetix";
    string _str_close_import = "Btn_Close_Import";
    string _str_import = "Btn_Import";
    UIInput _input_account_import;
    

    public fcUIL_JalvetixLogin()
        : base()
    {
    }

    // 객체들
    private void Awake()
    {
        // 로그인 뷰
        #region 로그인 뷰
        {
            _view_login = fcGameObject.FindChild(base.gameObject, "View_Login");
            fcUIEventButton.EventClick(base.gameObject, _str_chance_login);
            fcSingleton<fcUIManager>.Instance.SetUILabelButton(base.gameObject, _str_chance_login, "GT_Start");
        }
        #endregion

        _view_import = fcGameObject.FindChild(base.gameObject, "View_Import");

        // 계정 로그인 뷰
        #region 계정 로그인 뷰
        {
            _view_jalvetix_login = fcGameObject.FindChild(base.gameObject, "View_JalvetixLogin");

            fcGameObject.FindComponent<UIInput>(base.gameObject, "InputID", ref _input_id);
            fcGameObject.FindComponent<UIInput>(base.gameObject, "InputPW", ref _input_pw);
            fcUIEventButton.EventClick(base.gameObject, _str_jalvetix_login);
            fcSingleton<fcUIManager>.Instance.SetUILabelButton(base.gameObject, _str_jalvetix_login, "GT_Login");
        }
        #endregion

        // 뷰 초기화
        _view_login.SetActive(false);
        _view_import.SetActive(false);
        _view_jalvetix_login.SetActive(false);

        // EventClick returns the button's GameObject. The import-login and credentials-close
        // buttons are registered for clicks here but start hidden.
        fcUIEventButton.EventClick(base.gameObject, _str_import_login).SetActive(false);
        fcUIEventButton.EventClick(base.gameObject, _str_jalvetix_close).SetActive(false);

        fcUIEventButton.EventClick(base.gameObject, _str_link_help);
        fcUIEventButton.EventClick(base.gameObject, _str_close_import);
        fcUIEventButton.EventClick(base.gameObject, _str_import);
        fcGameObject.FindComponent<UIInput>(base.gameObject, "Input_Import", ref _input_account_import);

        fcGameObject.FindComponent<UITexture>(base.gameObject, "Logo", ref _logo_image);


        // Labels are filled before Notice_Label is hidden on the next line, so that label keeps
        // its text while starting invisible.
        ResetUILabel();


        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "Notice_Label", false);
    }

    // 시작될 때 호출
    private void Start()
    {
        Run_ActiveView();

        fcSingleton<fcUIManager>.Instance.SetLogoTexture(_logo_image);
    }

    // 뷰를 보고 들어갈 데이터 넣기
    void Run_ActiveView()
    {        
        _view_login.SetActive(true);
        _view_import.SetActive(false);
        _view_jalvetix_login.SetActive(false);
    }

    public void ResetUILabel()
    {
        fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Notice_Label", "GT_Login_Notice");

        fcSingleton<fcUIManager>.Instance.SetUILabelButton(base.gameObject, _str_import_login, "GT_Option_Account_Import_Name");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(base.gameObject, _str_import, "GT_Option_Account_Import");
        fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Label_ImportDesc", "GT_Option_Account_Import_Desc");
        fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Copyright_Label", "GT_Login_Notice");
    }

    public override void _ChangeScene(int iPartType)
    {
    }

    // 다른씬 이동시 호출
    public override void _CloseScene()
    {
        // Account and login settings are saved when the scene is left. _ChangeScene does nothing
        // in this scene.
        fcSingleton<fcAccountConfig>.Instance.SaveInfo();

        fcSingleton<fcUserConfig>.Instance.SaveLogin();
    }

    public override bool OnBack()
    {
        // Back is handled only while the import view is open: it returns to the start view and
        // reports the press as consumed. Every other state returns false.
        if (true == _view_import.activeSelf)
        {
            _view_login.SetActive(true);
            _view_import.SetActive(false);
            _view_jalvetix_login.SetActive(false);
            return true;
        }

        return false;
    }

    private void Run_Login()
    {
        // There are three outcomes. If the SDK reports a login, the stored player ID is prefilled
        // and the credentials view opens. If there is no SDK token yet, a loading indicator is
        // shown and the SDK login starts. If a token exists, server auth runs directly.
        if(fcJalvetixSDK.IsJalvetixLogin())
        {
            _input_id.value = fcSingleton<fcPlayerInfo>.Instance.p_player_id;
            _view_login.SetActive(false);
            _view_import.SetActive(false);
            _view_jalvetix_login.SetActive(true);
        }
        else
        {
            if(string.IsNullOrEmpty(fcJalvetixSDK.p_instance.p_jalvetix_token))
            {
                // The SDK callbacks registered in Event_Click call Show with false, which pairs
                // with the true passed here.
                fcSingleton<fcUIManager>.Instance.p_loading.Show(true, false, 10);
                fcJalvetixSDK.Login_JalvetixSDK();
            }
            else
            {
                fcSingleton<fcNetManager>.Instance.m_WebHandler_Auth.AuthLogin_Jalvetix();
            }
        }
    }

    void Callback_AccountCheck()
    {
        // The callback gets an account number. Any nonzero value shows the import error message.
        // Only 0 opens the import view.
        fcSingleton<fcNetManager>.Instance.m_WebHandler_Auth.AuthLogin_AccountNo(eLOGIN_TYPE.Jalvetix, id =>
        {
            if (id != 0)
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Option_Account_Import_Error"));
            else
            {
                _view_login.SetActive(false);
                _view_import.SetActive(true);
                _view_jalvetix_login.SetActive(false);
            }
        });
    }

    // 클릭 이벤트
    void Event_Click(string event_name)
    {
        if (event_name == _str_chance_login)
        {
            // With an SDK login and p_auth_credentials above 0, every panel is hidden and the
            // block-account check runs without another login.
            if (fcJalvetixSDK.IsJalvetixLogin() && fcSingleton<fcPlayerInfo>.Instance.p_auth_credentials > 0)
            {
                _view_login.SetActive(false);
                _view_import.SetActive(false);
                _view_jalvetix_login.SetActive(false);
                fcSingleton<fcNetManager>.Instance.m_WebHandler_Auth.CheckBlockAccount(false);
            }
            else
            {
                // The callbacks are registered before Run_Login so they are in place when the SDK
                // login it may start reports back. On success the SDK login continues into
                // Jalvetix server auth.
                fcJalvetixSDK.SetLoginCallback(
                    () =>
                    {
                        fcSingleton<fcUIManager>.Instance.p_loading.Show(false, false, 10);
                        fcSingleton<fcNetManager>.Instance.m_WebHandler_Auth.AuthLogin_Jalvetix();
                    },
                    () =>
                    {
                        fcSingleton<fcUIManager>.Instance.p_loading.Show(false, false, 10);
                        // When the player confirms the failure message, they are logged out with
                        // eLOGIN_TYPE.NONE and Run_Login runs again.
                        fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Failed_Reconnect_Ask"), fcE_MESSAGE_BOX_TYPE.OK, confirm =>
                            {
                                fcSingleton<fcGameManager>.Instance.Logout(eLOGIN_TYPE.NONE);
                                Run_Login();
                            });
                    });
                Run_Login();
            }
            return;
        }

        if (event_name == _str_import_login)
        {
            // This uses the same login flow as the start button, but success leads to the
            // account-number check instead of server auth.
            fcJalvetixSDK.SetLoginCallback(
                () =>
                {
                    fcSingleton<fcUIManager>.Instance.p_loading.Show(false, false, 10);
                    _view_login.SetActive(false);
                    _view_import.SetActive(false);
                    _view_jalvetix_login.SetActive(false);
                    Callback_AccountCheck();
                },
                () =>
                {
                    fcSingleton<fcUIManager>.Instance.p_loading.Show(false, false, 10);
                    fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Failed_Reconnect_Ask"), fcE_MESSAGE_BOX_TYPE.OK, confirm =>
                    {
                        fcSingleton<fcGameManager>.Instance.Logout(eLOGIN_TYPE.NONE);
                        Run_Login();
                    });
                });

            Run_Login();
            return;
        }

        // An empty code matches none of the later branches, so the click does nothing. The code is
        // sent upper-cased, so "ab12" becomes "AB12".
        if (_str_import == event_name && string.IsNullOrEmpty(_input_account_import.value) == false)
        {
            fcSingleton<fcNetManager>.Instance.m_WebHandler_Auth.Auth_EnterLinkCode(eLOGIN_TYPE.Jalvetix, _input_account_import.value.ToUpper());
            return;
        }
        if (event_name == _str_close_import)
        {
            _view_login.SetActive(true);
            _view_import.SetActive(false);
            _view_jalvetix_login.SetActive(false);
            return;
        }
        if (event_name == _str_link_help)
        {
            fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(fcSingleton<fcGameText>.Instance.GetText("GT_Option_Account_Link_Desc"));
            return;
        }

        if(event_name == _str_jalvetix_login)
        {
            fcSingleton<fcUIManager>.Instance.p_loading.Show(true, false, 10);
            // The typed ID is stored in player info, which lets Run_Login prefill it when the
            // credentials view is shown again.
            fcSingleton<fcPlayerInfo>.Instance.p_player_id = _input_id.value;
            fcJalvetixSDK.Login_JalvetixSDK(_input_id.value, _input_pw.value);
            return;
        }
        if (event_name == _str_jalvetix_close)
        {
            _view_login.SetActive(true);
            _view_import.SetActive(false);
            _view_jalvetix_login.SetActive(false);
            return;
        }
    }
}
