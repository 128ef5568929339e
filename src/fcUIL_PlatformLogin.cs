/*
 * Runs the platform login scene. It has five panels: login, import select, link-code import, and
 * two terms views. Start checks whether terms were accepted. If not, the Korean path downloads the
 * privacy and service texts, and each download callback calls ViewTerms; other languages open the
 * global terms view directly. Each terms OK button starts disabled, and Update_Terms or
 * Update_Terms_Global enables it only when both of its checkboxes are ticked. Pressing OK calls
 * CheckTerms and then Run_ActiveView, which acts on the stored login type. Importing authenticates
 * with the platform, checks the account number, and keeps the import type for the link-code
 * request.
 */
using UnityEngine;

public class fcUIL_PlatformLogin : fcUIScene
{
    /// <summary>
    /// This is set only by a successful Callback_AccountCheck and read when Btn_Import is pressed.
    /// It holds the enum's default value until then.
    /// </summary>
    eLOGIN_TYPE _e_import_type;

    UISprite _s_login;
    UISprite _s_import;
    UITexture _logo_image;
    GameObject _view_terms;
    /// <summary>
    /// The two terms panels mirror each other: _view_terms shows downloaded text and has its own
    /// toggles, and _view_terms_globel has only toggles.
    /// </summary>
    GameObject _view_terms_globel;

    GameObject _og_terms_ok;
    GameObject _og_terms_ok_global;

    UILabel _labal_service;
    UILabel _labal_privacy;
    UIToggle _toggle_service;
    UIToggle _toggle_privacy;

    UIToggle _toggle_service_global;
    UIToggle _toggle_privacy_global;
    UIScrollView _scroll_service;
    UIScrollView _scroll_privacy;

    GameObject _view_login;
    UITable _table_login;

    GameObject _view_import_select;
    UITable _table_import;

    GameObject _view_import;
    UIInput    _input_account_import;

    /// <summary>
    /// These are child object names. Awake registers them through fcUIEventButton.EventClick, and
    /// Event_Click compares the incoming name against the same strings.
    /// </summary>
    string _str_terms_ok = "Btn_TermsOK";
    string _str_terms_ok_global = "Btn_TermsOK_Global";
    string _str_terms_info = "Btn_TermsInfo";

    string _str_platform_login = "Btn_PlatformLogin";
    string _str_guest_login = "Btn_GuestLogin";
    string _str_import_login = "Btn_ImportLogin";

    string _str_close_import_select = "Btn_Close_ImportSelect";
    string _str_import_platform = "Btn_PlatformImport";
    string _str_import_help = "Btn_HelpImport";
    string _str_link_help = "Btn_HelpLink";

    string _str_close_import = "Btn_Close_Import";
    string _str_import = "Btn_Import";

    GameObject _go_guest_btn;

    public fcUIL_PlatformLogin()
        : base()
    {
    }

    // 客籀醒
    private void Awake()
    {
        _view_login = fcGameObject.FindChild(base.gameObject, "View_Login");
        _view_import_select = fcGameObject.FindChild(base.gameObject, "View_ImportSelect");
        _view_import = fcGameObject.FindChild(base.gameObject, "View_Import");
        _view_terms = fcGameObject.FindChild(base.gameObject, "View_Terms");
        _view_terms_globel = fcGameObject.FindChild(base.gameObject, "View_Terms_Global");
        _view_login.SetActive(false);
        _view_import_select.SetActive(false);
        _view_import.SetActive(false);
        _view_terms.SetActive(false);
        _view_terms_globel.SetActive(false);

        // LoginType
        fcGameObject.FindComponent<UISprite>(base.gameObject, _str_platform_login, ref _s_login);
        fcGameObject.FindComponent<UISprite>(base.gameObject, _str_import_platform, ref _s_import);

        fcUIEventButton.EventClick(base.gameObject, _str_platform_login);
        // EventClick returns the button's GameObject. The guest button is kept so _ChangeScene can
        // hide it later.
        _go_guest_btn = fcUIEventButton.EventClick(base.gameObject, _str_guest_login);
        fcUIEventButton.EventClick(base.gameObject, _str_import_login);
        fcUIEventButton.EventClick(base.gameObject, _str_import_platform);

        _og_terms_ok = fcUIEventButton.EventClick(base.gameObject, _str_terms_ok);
        _og_terms_ok_global = fcUIEventButton.EventClick(base.gameObject, _str_terms_ok_global);
        fcUIEventButton.EventClick(base.gameObject, _str_terms_info);

        // The OK buttons start in the state Update_Terms uses when a checkbox is off. Both
        // checkboxes must be ticked before the state changes.
        fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_og_terms_ok, false, true);
        fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_og_terms_ok_global, false, true);

        // Each toggle's onChange re-runs Update_Terms, so ticking or unticking either checkbox
        // re-evaluates the OK button.
        fcGameObject.FindComponent<UIToggle>(_view_terms, "Check_Service", ref _toggle_service).onChange.Add(new EventDelegate(Update_Terms));
        fcGameObject.FindComponent<UIToggle>(_view_terms, "Check_Privacy", ref _toggle_privacy).onChange.Add(new EventDelegate(Update_Terms));
        fcGameObject.FindComponent<UIScrollView>(_view_terms, "ScrollView_Service", ref _scroll_service);
        fcGameObject.FindComponent<UIScrollView>(_view_terms, "ScrollView_Privacy", ref _scroll_privacy);

        fcGameObject.FindComponent<UIToggle>(_view_terms_globel, "Check_Service", ref _toggle_service_global).onChange.Add(new EventDelegate(Update_Terms_Global));
        fcGameObject.FindComponent<UIToggle>(_view_terms_globel, "Check_Privacy", ref _toggle_privacy_global).onChange.Add(new EventDelegate(Update_Terms_Global));

        // Port
        _s_login.spriteName = "Google"; // 氪沥馬機 廓ん撿虞..
        _s_import.spriteName = "Google"; // 氪沥馬機 廓ん撿虞..

        fcUIEventButton.EventClick(base.gameObject, _str_close_import_select);
        fcUIEventButton.EventClick(base.gameObject, _str_import_help);
        fcUIEventButton.EventClick(base.gameObject, _str_link_help);
        fcUIEventButton.EventClick(base.gameObject, _str_close_import);
        fcUIEventButton.EventClick(base.gameObject, _str_import);

        fcGameObject.FindComponent<UIInput>(base.gameObject, "Input_Import", ref _input_account_import);

        fcGameObject.FindComponent<UITexture>(base.gameObject, "Logo", ref _logo_image);

        fcGameObject.FindComponent<UITable>(base.gameObject, "Table_Login", ref _table_login);
        fcGameObject.FindComponent<UITable>(base.gameObject, "Table_Import", ref _table_import);
        _table_login.Reposition();
        _table_import.Reposition();

        fcGameObject.FindComponent<UILabel>(base.gameObject, "Labal_Service", ref _labal_service);
        fcGameObject.FindComponent<UILabel>(base.gameObject, "Label_Privacy", ref _labal_privacy);

        // The labels are cleared because ViewTerms treats an empty label as text that has not
        // downloaded yet.
        _labal_service.text = string.Empty;
        _labal_privacy.text = string.Empty;

        ResetUILabel();

        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "Notice_Label", false);
    }

    // 狫骅 貲萼 港
    private void Start()
    {
        // 望憮
        if (false == fcSingleton<fcPlayerInfo>.Instance._check_terms)
        {
            // The two values are of different enum types, so they are compared by member name as
            // strings.
            if(minoNiaerviceType.LANGUAGE_TYPE.ToString() == fcE_LANGUAGE_TYPE.KOR.ToString())
            {
                // The URL becomes WEB_URL + "Terms/KOR". Each download appends its suffix, so the
                // privacy file is fetched from WEB_URL + "Terms/KOR_Privacy.txt" and stored
                // locally as "KOR_Privacy.txt".
                string web_url = fcDownloadManager.WEB_URL + "Terms/" + fcE_LANGUAGE_TYPE.KOR.ToString();

                fcDownloadManager.Instance.AddDown(new fcDownInfo(fcE_LANGUAGE_TYPE.KOR.ToString() + "_Privacy.txt", web_url + "_Privacy.txt", SetPrivacy));
                fcDownloadManager.Instance.AddDown(new fcDownInfo(fcE_LANGUAGE_TYPE.KOR.ToString() + "_Service.txt", web_url + "_Service.txt", SetService));
            }
            else
            {
                _view_terms_globel.SetActive(true);
            }
        }
        else
        {
            Run_ActiveView();
        }

        fcSingleton<fcUIManager>.Instance.SetLogoTexture(_logo_image);
    }

    /// <summary>
    /// On a download error the terms view is skipped and Run_ActiveView runs. If both downloads
    /// fail, it runs once per failure. If only this one fails, its label stays empty and ViewTerms
    /// never opens the terms view.
    /// </summary>
    void SetPrivacy(fcDownInfo downInfo, bool bError)
    {
        if (bError == true)
        {
            Run_ActiveView();
            return;
        }

        // The text encoding is detected from the raw bytes before decoding, so the file is not
        // assumed to use one fixed encoding.
        System.Text.Encoding code = fcResourceUtil.GetEncodingType(downInfo._data_byte);
        _labal_privacy.text = code.GetString(downInfo._data_byte);

        // This refits the label's collider to the new text size.
        NGUITools.UpdateWidgetCollider(_labal_privacy.gameObject);
        ViewTerms();
    }

    void SetService(fcDownInfo downInfo, bool bError)
    {
        if(bError == true)
        {
            Run_ActiveView();
            return;
        }

        System.Text.Encoding code = fcResourceUtil.GetEncodingType(downInfo._data_byte);
        _labal_service.text = code.GetString(downInfo._data_byte);

        NGUITools.UpdateWidgetCollider(_labal_service.gameObject);
        ViewTerms();
    }

    /// <summary>
    /// Both download callbacks call this method, and only the second one to succeed finds both
    /// labels filled and opens the view. The scroll views are updated and reset first so the new
    /// text starts at the top.
    /// </summary>
    void ViewTerms()
    {
        if(string.IsNullOrEmpty(_labal_service.text) == false && string.IsNullOrEmpty(_labal_privacy.text) == false)
        {
            _scroll_service.UpdatePosition();
            _scroll_privacy.UpdatePosition();

            _scroll_service.ResetPosition();
            _scroll_privacy.ResetPosition();

            _view_terms.SetActive(true);
        }
    }

    // 稼蒂 碟塽 角ч 撿ч 挫
    void Run_ActiveView()
    {
        // 爾鼻 嫦儅
        if (fcSingleton<fcPlayerInfo>.Instance.p_login_type == eLOGIN_TYPE.NONE)
        {
            _view_login.SetActive(true);
            _view_import_select.SetActive(false);
            _view_import.SetActive(false);
            _view_terms.SetActive(false);
            _view_terms_globel.SetActive(false);
        }
        // 楚瞳 嫦儅
        else if (fcSingleton<fcPlayerInfo>.Instance.p_login_type == eLOGIN_TYPE.PLATFORM)
        {
            fcSingleton<fcNetManager>.Instance.m_WebHandler_Auth.Login_Platform();
        }
        // 啪蝶お 嫦儅
        else if (fcSingleton<fcPlayerInfo>.Instance.p_login_type == eLOGIN_TYPE.GUEST)
        {
            fcSingleton<fcNetManager>.Instance.m_WebHandler_Auth.AuthLogin_GUEST();
        }
    }

    public void ResetUILabel()
    {
        // The {platform} placeholder in both texts is replaced with the GT_GooglePlayGame text
        // before the texts are set on the buttons.
        string platform = fcSingleton<fcGameText>.Instance.GetText("GT_Login_Platform");
        string import = fcSingleton<fcGameText>.Instance.GetText("GT_Login_Import");

        fcSingleton<fcUIManager>.Instance.SetUILabelButton(base.gameObject, _str_platform_login, platform.Replace("{platform}", fcSingleton<fcGameText>.Instance.GetText("GT_GooglePlayGame")), false);
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(base.gameObject, _str_import_platform, import.Replace("{platform}", fcSingleton<fcGameText>.Instance.GetText("GT_GooglePlayGame")), false);

        fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Notice_Label", "GT_Login_Notice");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(base.gameObject, _str_guest_login, "GT_Login_Guest");

        fcSingleton<fcUIManager>.Instance.SetUILabelButton(base.gameObject, _str_import_login, "GT_Option_Account_Import_Name");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(base.gameObject, _str_import, "GT_Option_Account_Import");
        fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Label_ImportDesc", "GT_Option_Account_Import_Desc");
        fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Label_ImportSelectDesc", "GT_Option_Account_Import_Desc3");
        
        fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Labal_Terms", "GT_Terms_Title");
        fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Labal_ServiceTitle", "GT_Service_Title");
        fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Labal_PrivacyTitle", "GT_Privacy_Title");

        fcSingleton<fcUIManager>.Instance.SetUILabelButton(base.gameObject, _str_terms_ok, "GT_Terms_OK");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(base.gameObject, _str_terms_ok_global, "GT_Terms_OK");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(base.gameObject, _str_terms_info, "GT_Terms_Info");

        fcSingleton<fcUIManager>.Instance.SetUILabelButton(_view_terms_globel, "Check_Privacy", "GT_Terms_Privacy");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(_view_terms_globel, "Check_Service", "GT_Terms_Service");

        fcSingleton<fcUIManager>.Instance.SetUILabelButton(_view_terms, "Check_Privacy", "GT_Terms_Privacy");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(_view_terms, "Check_Service", "GT_Terms_Service");
        fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Copyright_Label", "GT_Copyright");
    }

    public override void _ChangeScene(int iPartType)
    {
        // The guest button is hidden whatever iPartType is passed.
        _go_guest_btn.SetActive(false);
    }

    // 彀泭斜 嶸战 機
    public override void _CloseScene()
    {
        fcSingleton<fcAccountConfig>.Instance.SaveInfo();

        fcSingleton<fcUserConfig>.Instance.SaveLogin();
    }

    public override bool OnBack()
    {
        // While either terms view is open, back changes nothing and returns false, the same as on
        // the login view. The import and import-select views return to the login view and report
        // the press as consumed.
        if (true == _view_terms.activeSelf)
        {
        }
        else if (true == _view_terms_globel.activeSelf)
        {
        }
        else if (true == _view_import.activeSelf)
        {
            _view_login.SetActive(true);
            _view_import_select.SetActive(false);
            _view_import.SetActive(false);
            _view_terms.SetActive(false);
            _view_terms_globel.SetActive(false);
            return true;
        }
        else if (true == _view_import_select.activeSelf)
        {
            _view_login.SetActive(true);
            _view_import_select.SetActive(false);
            _view_import.SetActive(false);
            _view_terms.SetActive(false);
            _view_terms_globel.SetActive(false);
            return true;
        }

        return false;
    }

    // 穦牟 檜紫
    void Event_Click(string event_name)
    {
        if (event_name == _str_platform_login)
        {
            Login(eLOGIN_TYPE.PLATFORM);
            return;
        }
        if (event_name == _str_guest_login)
        {
            Login(eLOGIN_TYPE.GUEST);
            return;
        }
        if (event_name == _str_import_login)
        {
            _view_login.SetActive(false);
            _view_import_select.SetActive(true);
            _view_import.SetActive(false);
            _view_terms.SetActive(false);
            _view_terms_globel.SetActive(false);
            return;
        }

        if (event_name == _str_import_platform)
        {
            Import(eLOGIN_TYPE.PLATFORM);
            return;
        }

        // An empty link code matches none of the later branches, so the click does nothing. The
        // code is sent upper-cased with the type remembered in _e_import_type.
        if (_str_import == event_name && string.IsNullOrEmpty(_input_account_import.value) == false)
        {
            fcSingleton<fcNetManager>.Instance.m_WebHandler_Auth.Auth_EnterLinkCode(_e_import_type, _input_account_import.value.ToUpper());
            return;
        }
        // Both close buttons return to the plain login view.
        if (event_name == _str_close_import_select || event_name == _str_close_import)
        {
            _view_login.SetActive(true);
            _view_import_select.SetActive(false);
            _view_import.SetActive(false);
            _view_terms.SetActive(false);
            _view_terms_globel.SetActive(false);
            return;
        }

        if (event_name == _str_import_help)
        {
            fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(fcSingleton<fcGameText>.Instance.GetText("GT_Option_Account_Import_Desc4"));
            return;
        }
        if (event_name == _str_link_help)
        {
            fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(fcSingleton<fcGameText>.Instance.GetText("GT_Option_Account_Link_Desc"));
            return;
        }
        if (event_name == _str_terms_ok || event_name == _str_terms_ok_global)
        {
            // Accepting terms proceeds straight into Run_ActiveView. With login type NONE this
            // shows the login view.
            fcSingleton<fcUserConfig>.Instance.CheckTerms();
            Run_ActiveView();
            return;
        }
        if (event_name == _str_terms_info)
        {
            fcSingleton<fcWebViewManager>.Instance.ShowFullWebView(fcVersionInfo.s_help_url);
            return;
        }
    }

    private void Login(eLOGIN_TYPE type)
    {
        if(type == eLOGIN_TYPE.GUEST)
        {
            // A guest button press goes through Login_GuestAsk, while a stored GUEST type in
            // Run_ActiveView calls AuthLogin_GUEST directly.
            fcSingleton<fcNetManager>.Instance.m_WebHandler_Auth.Login_GuestAsk();
        }
        else if (type == eLOGIN_TYPE.PLATFORM)
        {
            fcSingleton<fcNetManager>.Instance.m_WebHandler_Auth.Login_Platform();
        }
    }

    private void Import(eLOGIN_TYPE type)
    {
        if (type == eLOGIN_TYPE.PLATFORM)
        {
            // The platform token is not used here; success goes on to the account check with the
            // same type. Failure shows the error text in a message box. Types other than PLATFORM
            // do nothing.
            fcGooglePlayGames.Auth_GooglePlayGames(token => { Callback_AccountCheck(type); }, error => { fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(error); });
        }
    }

    void Callback_AccountCheck(eLOGIN_TYPE type)
    {
        // The callback gets an account number. Any nonzero value shows the import error message.
        // Only 0 stores the type and opens the import view.
        fcSingleton<fcNetManager>.Instance.m_WebHandler_Auth.AuthLogin_AccountNo(type, id => 
            {
                if(id != 0)
                    fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Option_Account_Import_Error"));
                else
                {
                    _e_import_type = type;
                    _view_login.SetActive(false);
                    _view_import_select.SetActive(false);
                    _view_import.SetActive(true);
                    _view_terms.SetActive(false);
                    _view_terms_globel.SetActive(false);
                }
            });
    }

    void Update_Terms()
    {
        // The OK button is enabled only when both checkboxes are on. Turning either off disables
        // it again.
        if(_toggle_service.value && _toggle_privacy.value)
        {
            fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_og_terms_ok, true, true);
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_og_terms_ok, false, true);
        }
    }

    void Update_Terms_Global()
    {
        // This mirrors Update_Terms for the global terms view and its own OK button.
        if (_toggle_service_global.value && _toggle_privacy_global.value)
        {
            fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_og_terms_ok_global, true, true);
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_og_terms_ok_global, false, true);
        }
    }
}
