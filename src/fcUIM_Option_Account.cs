/*
 * Handles the account part of the options screen. It covers linking a guest account to the
 * platform login, removing a platform link after the player types a confirm word, generating an
 * account link code with a five-minute cooldown, opening help, customer service and news web
 * pages, coupon entry and replaying two movies. Awake wires every button to Event_Click by child
 * name and hides web buttons whose address is empty. ChangePart resets section visibility and the
 * coupon field each time the part opens, and for non-guest logins starts the countdown coroutine
 * that relabels the export button. A static instance lets other code reach the part, for example
 * to pass a generated code to SetLinkCode.
 */
using System.Collections;
using UnityEngine;

public class fcUIM_Option_Account : fcUIPart
{
    private const string _btn_help = "Btn_Help";
    private const string _btn_customer_service = "Btn_CustomerService";
    private const string _btn_latest_news = "Btn_LatestNews";
    private const string _btn_coupon = "Btn_Coupon";

    private const string _btn_movie = "Btn_Movie";
    private const string _btn_movie2 = "Btn_Movie2";

    /// <summary>
    /// Set to the most recently awakened instance and exposed through p_instance.
    /// </summary>
    private static fcUIM_Option_Account instance = null;

    /// <summary>
    /// Button child names, which are also the names Event_Click compares against.
    /// </summary>
    private string _str_export_account = "Btn_ExportAccount";
    private string _str_platform_login = "Btn_PlatformLogin";
    private string _str_platform_coutout_link = "Btn_CutOutLink";
    private string _str_platform_export = "Btn_AccountExport";

    private GameObject _btn_export_account;
    private UILabel _label_export;
    private UILabel _label_btn_export;
    /// <summary>
    /// Time when the export button may be used again. It starts at the Awake time, so the first
    /// press is allowed.
    /// </summary>
    private System.DateTime _dt_export;

    private GameObject _guest_2_login;
    private GameObject _export;

    private GameObject _btn_platform_coutout_link;
    private UISprite _icon_platform;

    private UITable _table_login;
    private UIInput _input;

    public static fcUIM_Option_Account p_instance
    {
        get
        {
            return instance;
        }
    }

    private void Awake()
    {
        instance = this;
        _export = fcGameObject.FindChild(base.gameObject, "Export");
        _guest_2_login = fcGameObject.FindChild(base.gameObject, "Guest2Login");
        // EventClick returns the button object, which is kept so its label can be found and later
        // rewritten.
        _btn_export_account = fcUIEventButton.EventClick(base.gameObject, _str_export_account, fcE_SOUND_TYPE.Button);
        fcGameObject.FindComponent(base.gameObject, "Label_Export", ref _label_export);
        fcGameObject.FindComponent(_btn_export_account, "Label", ref _label_btn_export);
        _dt_export = System.DateTime.Now;
        _label_export.text = string.Empty;
        fcUIEventButton.EventClick(base.gameObject, _str_platform_login, fcE_SOUND_TYPE.Button);
        // Kept so ChangePart can hide the unlink button.
        _btn_platform_coutout_link = fcUIEventButton.EventClick(base.gameObject, _str_platform_coutout_link, fcE_SOUND_TYPE.Button);
        fcGameObject.FindComponent(base.gameObject, "Background_Platform", ref _icon_platform);
        fcGameObject.FindComponent(base.gameObject, "Table_Guest2Login", ref _table_login);
        _table_login.Reposition();
        GameObject gameObject = null;
        gameObject = fcUIEventButton.EventClick(base.gameObject, _btn_help, fcE_SOUND_TYPE.Button);
        // Web buttons with an empty address are hidden. Event_Click still checks the length and
        // shows a not-public message in that case.
        if (fcVersionInfo.s_help_url.Length <= 0)
        {
            gameObject.SetActive(false);
        }
        gameObject = fcUIEventButton.EventClick(base.gameObject, _btn_customer_service, fcE_SOUND_TYPE.Button);
        if (fcVersionInfo.s_cs_url.Length <= 0)
        {
            gameObject.SetActive(false);
        }
        gameObject = fcUIEventButton.EventClick(base.gameObject, _btn_latest_news, fcE_SOUND_TYPE.Button);
        if (fcVersionInfo.s_forum_url.Length <= 0)
        {
            gameObject.SetActive(false);
        }
        fcUIEventButton.EventClick(base.gameObject, _btn_coupon, fcE_SOUND_TYPE.Button);

        fcUIEventButton.EventClick(base.gameObject, _btn_movie, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(base.gameObject, _btn_movie2, fcE_SOUND_TYPE.Button);

        fcGameObject.FindComponent(base.gameObject, "Input", ref _input);
        // Every edit runs InputData, which strips the value down to letters and digits.
        _input.onChange.Add(new EventDelegate(InputData));
        // Coupon codes are capped at 16 characters.
        _input.characterLimit = 16;
        ResetUILabel();
    }

    public override void ChangePart()
    {
        // Each opening starts with the export, guest-link and unlink sections hidden.
        _export.SetActive(false);
        _guest_2_login.SetActive(false);
        _btn_platform_coutout_link.SetActive(false);
        // Login type 0 does nothing here. Any type other than 0 and GUEST starts the countdown
        // coroutine, so a cooldown that is still running shows on the export button.
        if (fcSingleton<fcPlayerInfo>.Instance.p_login_type == 0)
        {
            
        }
        else if (fcSingleton<fcPlayerInfo>.Instance.p_login_type != eLOGIN_TYPE.GUEST)
        {
            StartCoroutine(UpdateTimer());
        }
        // The coupon section is shown for every login type.
        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(base.gameObject, "Coupon", true);
        // Clears any previous coupon entry and shows the hint text.
        _InputInit();
        
    }

    public override void ClosePart()
    {
        
    }

    public void ResetUILabel()
    {
        fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Label_UserInfo", string.Empty);
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(base.gameObject, _str_platform_export, "GT_Option_Account_Export_Name");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(base.gameObject, _str_platform_coutout_link, "GT_Option_Link_Delete");
        // One template with a {name} placeholder is reused for every login button and filled with
        // each provider's text.
        string text = fcSingleton<fcGameText>.Instance.GetText("GT_Option_GuestUpdate");
        fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Label_PlatformLogin", text.Replace("{name}", GetPlatformName()));
        fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Label_FacebookLogin", text.Replace("{name}", fcSingleton<fcGameText>.Instance.GetText("GT_Facebook")));
        fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Label_NaverLogin", text.Replace("{name}", fcSingleton<fcGameText>.Instance.GetText("GT_Naver")));
        fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Label_LineLogin", text.Replace("{name}", fcSingleton<fcGameText>.Instance.GetText("GT_Line")));
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(base.gameObject, _str_export_account, "GT_Option_Account_Export");
        fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Label_Desc_Export", "GT_Option_Account_Export_Desc");
        fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Label_Desc_Logout", "GT_Option_Account_Desc_LogOut");
        fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Label_Desc_CutOutLink", "GT_Option_Account_Desc_CutOutLink");
        // A second template with {name} builds the description line for each login option.
        string text2 = fcSingleton<fcGameText>.Instance.GetText("GT_Option_Account_Desc_PlatformLogin");
        fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Label_Desc_NaverLogin", text2.Replace("{name}", fcSingleton<fcGameText>.Instance.GetText("GT_Naver")));
        fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Label_Desc_LineLogin", text2.Replace("{name}", fcSingleton<fcGameText>.Instance.GetText("GT_Line")));
        fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Label_Desc_FacebookLogin", text2.Replace("{name}", fcSingleton<fcGameText>.Instance.GetText("GT_Facebook")));
        fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Label_Desc_PlatformLogin", text2.Replace("{name}", fcSingleton<fcGameText>.Instance.GetText("GT_GooglePlayGame")));
        if (_icon_platform != null)
        {
            _icon_platform.spriteName = "Google";
        }
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(base.gameObject, _btn_help, "GT_Option_Terms");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(base.gameObject, _btn_coupon, "GT_Coupon");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(base.gameObject, _btn_customer_service, "GT_Option_Help_CustomerService");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(base.gameObject, _btn_latest_news, "GT_Option_Help_LatestNews");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(base.gameObject, _btn_movie, "GT_Scenario_Movie");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(base.gameObject, _btn_movie2, "GT_Tutorial_Movie");
    }

    /// <summary>
    /// The name depends on the runtime platform. iPhone and Android each get their own text key.
    /// Any other platform gets an empty name, which simply removes {name} from the templates.
    /// </summary>
    private string GetPlatformName()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return fcSingleton<fcGameText>.Instance.GetText("GT_GameCenter");
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            return fcSingleton<fcGameText>.Instance.GetText("GT_GooglePlayGame");
        }
        return string.Empty;
    }

    private void Event_Click(string strName)
    {
        if (strName == _str_export_account)
        {
            RequestLinkCode();
        }
        else if (strName == _str_platform_login)
        {
            // Only guests get the link dialog; other login types ignore this press.
            if (fcSingleton<fcPlayerInfo>.Instance.p_login_type == eLOGIN_TYPE.GUEST)
            {
                string text = fcSingleton<fcGameText>.Instance.GetText("GT_Option_Guest2Platform");
                text = text.Replace("{name}", GetPlatformName());
                
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(text, fcE_MESSAGE_BOX_TYPE.OK_CANCEL,
                    delegate (fcE_MESSAGE_BOX_CONFIRM_TYPE type)
                    {
                        if (type == fcE_MESSAGE_BOX_CONFIRM_TYPE.Confirm)
                        {
                            // Linking starts only after the player picks Confirm.
                            fcGooglePlayGames.Login_Guest2Platform();
                        }
                    });
            }
        }
        else if (strName == _str_platform_coutout_link)
        {
            // Unlinking needs a login type other than 0 and GUEST. The text typed into the input
            // box is passed to Check_UnlinkAuthentication.
            if (fcSingleton<fcPlayerInfo>.Instance.p_login_type != 0 && fcSingleton<fcPlayerInfo>.Instance.p_login_type != eLOGIN_TYPE.GUEST)
            {
                string text2 = fcSingleton<fcGameText>.Instance.GetText("GT_Option_Link_Delete_Confirm");
                // {confirm} is filled with the same localized word that Check_UnlinkAuthentication
                // compares against, so the prompt tells the player exactly what to type.
                text2 = text2.Replace("{confirm}", fcSingleton<fcGameText>.Instance.GetText("GT_Delete"));
                text2 = text2.Replace("{name}", GetPlatformName());
                fcSingleton<fcUIManager>.Instance.p_Input_box.ShowMessageString(text2, fcE_MESSAGE_BOX_TYPE.OK_CANCEL, Check_UnlinkAuthentication);
            }
        }
        else if (strName == _btn_customer_service)
        {
            // A web view opens only when an address is set; otherwise a message box says the
            // content is not available.
            if (fcVersionInfo.s_cs_url.Length > 0)
            {
                fcSingleton<fcWebViewManager>.Instance.ShowFullWebView(fcVersionInfo.s_cs_url);
            }
            else
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Not_Public_Contents_2"), fcE_MESSAGE_BOX_TYPE.OK);
                
            }
        }
        else if (strName == _btn_latest_news)
        {

            if (fcVersionInfo.s_forum_url.Length > 0)
            {
                fcSingleton<fcWebViewManager>.Instance.ShowFullWebView(fcVersionInfo.s_forum_url);
            }
            else
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Not_Public_Contents_2"), fcE_MESSAGE_BOX_TYPE.OK);
            }
        }
        else if (strName == _btn_help)
        {

            if (fcVersionInfo.s_help_url.Length > 0)
            {
                fcSingleton<fcWebViewManager>.Instance.ShowFullWebView(fcVersionInfo.s_help_url);
                
            }
            else
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Not_Public_Contents_2"), fcE_MESSAGE_BOX_TYPE.OK);
            }
        }
        else if (_btn_coupon == strName)
        {
            // Empty input shows an error and sends nothing. InputData has already limited the
            // value to letters and digits.
            if (_input.value == string.Empty)
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Coupon_Error_4", fcE_MESSAGE_BOX_TYPE.OK);
                return;
            }

            // The coupon code goes to the server as typed; the result is handled outside this
            // part.
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_UseCouponReq(_input.value);
        }
        else if (_btn_movie == strName)
        {
            // Both movie buttons use the shared movie player and set its skip value to 0.1 right
            // after Init.
            fcSingleton<fcUIManager>.Instance.p_movie.Init("Loading.mp4", null, true, false);
            fcSingleton<fcUIManager>.Instance.p_movie.SetSkipOn(0.1f);
        }
        else if (_btn_movie2 == strName)
        {
            fcSingleton<fcUIManager>.Instance.p_movie.Init("movie.bytes", null, true, false, false);
            fcSingleton<fcUIManager>.Instance.p_movie.SetSkipOn(0.1f);
        }
    }

    private void Check_UnlinkAuthentication(string key)
    {
        string text = fcSingleton<fcGameText>.Instance.GetText("GT_Delete");
        // Only an exact, case-sensitive match with the localized word sends the unlink request.
        // Anything else, including an empty entry, does nothing.
        if (key == text)
        {
            fcSingleton<fcNetManager>.Instance.m_WebHandler_Auth.Auth_UnlinkAuthentication();
        }
    }

    public void SetLinkCode(string link_code)
    {
        // Unity's bool conversion is false for a destroyed label as well as for null.
        if ((bool)_label_export)
        {
            _label_export.text = link_code;
        }
    }

    private void RequestLinkCode()
    {
        // Remaining cooldown; zero or negative means the button may be used.
        System.TimeSpan span = _dt_export - System.DateTime.Now;
        if (span .TotalSeconds <= 0)
        {
            // Locks the button for five minutes, requests a new code and starts the countdown
            // display.
            _dt_export = System.DateTime.Now.AddMinutes(5);
            _label_btn_export.text = $"{span.Minutes}:{span.Seconds}";
            fcSingleton<fcNetManager>.Instance.m_WebHandler_Auth.Auth_GenerateLinkCode();
            StartCoroutine( UpdateTimer() );
        }
    }

    /// <summary>
    /// Runs until the object is disabled or destroyed. While time remains, it writes
    /// minutes:seconds once a second; for example, 4 minutes 5 seconds shows as "4:5" because the
    /// parts are not zero-padded. Afterwards it restores the normal button text every frame.
    /// </summary>
    private IEnumerator UpdateTimer()
    {
        while (true)
        {
            // With no label found, the coroutine only waits a frame per loop.
            if (_label_btn_export != null)
            {
                System.TimeSpan ts = _dt_export - System.DateTime.Now;
                if (ts.TotalSeconds > 0)
                {
                    _label_btn_export.text = $"{ts.Minutes}:{ts.Seconds}";
                    yield return new WaitForSeconds(1);
                }
                else
                {
                    fcSingleton<fcUIManager>.Instance.SetUILabelButton(base.gameObject, _str_export_account, "GT_Option_Account_Export");
                    yield return null;
                }
            }
            else
            {
                yield return null;
            }
        }
    }

    public void InputData()
    {
        string text1 = string.Empty;

        string strInput = _input.value;

        // Keeps only ASCII letters and digits, in order; for example "ab-12 c" becomes "ab12c".
        for (int i = 0; i < strInput.Length; i++)
        {
            char text2 = strInput[i];
            if (('a' <= text2 && text2 <= 'z') || ('A' <= text2 && text2 <= 'Z') || (text2 >= '0' && text2 <= '9'))
            {
                text1 += text2;
            }
        }

        // Both the label and the value get the filtered text, and filtering already clean text
        // leaves it unchanged.
        _input.label.text = text1;
        _input.value = text1;
    }

    private void _InputInit()
    {
        // The value is emptied while the label shows the hint text, so the hint is what appears
        // until the player types.
        _input.value = string.Empty;
        _input.label.text = fcSingleton<fcGameText>.Instance.GetText("GT_Coupon_Contents");
    }
}
