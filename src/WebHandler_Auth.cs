/*
 * Runs account sign-in and account management against an authentication web API. Each request
 * method builds a request object, attaches Responded and ExceptionOccurred handlers and hands it
 * to the WebApi singleton, so results arrive in callbacks rather than as return values. The id and
 * password path chains RegistAccount, LoginAccount, WebAuthLogin, _WebAuthLogin and then
 * CheckBlockAccount, while the platform, Jalvetix and guest logins go straight from their own auth
 * request to CheckBlockAccount. The steps share state through fcPlayerInfo: the access token,
 * account number, credentials and login type set by one step are read by the next.
 * CheckBlockAccount is the common gate that decides whether the client goes on to a world lookup
 * or the load balancer.
 */
#define _USE_WEB_LOG_

public class WebHandler_Auth : WebHandler
{
    /// <summary>
    /// Holds the block text built for the latest account block entry in CheckBlockAccount; it is
    /// written and read only there, so a later entry in the same list overwrites it.
    /// </summary>
    private string _show_message = string.Empty;
    public WebHandler_Auth()
    {
        // BaseUrlAddress is static, so each new handler reassigns it from fcPlayerInfo, and the
        // player info address must already be filled in when the handler is built.
        WebApiValrelioAuth.BaseUrlAddress = fcSingleton<fcPlayerInfo>.Instance.p_auth_base_address;
    }

    /// <summary>
    /// On success the same id and password go straight into LoginAccount, so a new account
    /// continues through the whole login chain without further input. Server failures go to
    /// ErrorCode and exceptions to ExceptionMessage, as in the other request methods here.
    /// </summary>
    public void RegistAccount(string id, string pw)
    {
        AuthAccountRegister req = new AuthAccountRegister(id, pw);
        // Handlers are attached before the request is handed to WebApi at the end of the method;
        // every request method in this class keeps that order.
        req.Responded += delegate (bool success)
        {
            if (success)
            {
                //회원가입 성공
                //바로 로그인
                LoginAccount(id, pw);
            }
            else
            {
                ErrorCode("AuthAccountRegister", req);
            }
        };
        req.ExceptionOccurred += delegate (string msg)
        {
            ExceptionMessage("AuthAccountRegister", msg);
        };

        fcSingleton<WebApi>.Instance.Request(req);
    }

    /// <summary>
    /// Login is two requests in a row: the first returns an access token, which is stored in
    /// fcPlayerInfo and saved, and the second reads the account id for that token. Only when both
    /// succeed does WebAuthLogin run, and it reads the token stored here rather than taking it as
    /// an argument.
    /// </summary>
    public void LoginAccount(string id, string pw)
    {
        AuthAccountLogin req = new AuthAccountLogin("1", id, pw);
        req.Responded += delegate (bool success)
        {
            if (success)
            {
                //로그인 성공
                fcSingleton<fcPlayerInfo>.Instance.p_account_access_token = req.AccessToken;
                // The token is saved before the token-info request, so it stays stored even if
                // that second request fails.
                fcSingleton<fcAccountConfig>.Instance.SaveInfo();

                AuthGetTokenInfo token_req = new AuthGetTokenInfo(fcSingleton<fcPlayerInfo>.Instance.p_account_access_token);

                token_req.Responded += delegate (bool token_success)
                {
                    if (token_success)
                    {
                        // The account id from the token info is stored before WebAuthLogin starts
                        // the next step of the chain.
                        fcSingleton<fcPlayerInfo>.Instance._valrelio_id = token_req.AccountId;
                        WebAuthLogin();
                    }
                    else
                    {
                        ErrorCode("AuthGetTokenInfo", token_req);
                    }

                };

                token_req.ExceptionOccurred += delegate (string msg)
                {
                    ExceptionMessage("AuthGetTokenInfo", msg);
                };

                fcSingleton<WebApi>.Instance.Request(token_req);

            }
            else
            {
                ErrorCode("AuthAccountLogin", req);
            }

        };
        req.ExceptionOccurred += delegate (string msg)
        {
            ExceptionMessage("AuthAccountLogin", msg);
        };

        fcSingleton<WebApi>.Instance.Request(req);
    }

    /// <summary>
    /// Trades the stored access token for an account number and credentials; it is reached only
    /// from WebAuthLogin after the server time has been fetched. On success both are stored, the
    /// credentials are saved, and CheckBlockAccount uses the new account number. On failure the
    /// token is cleared and an expiry message with the error code and subcode is shown, whose
    /// confirm logs out.
    /// </summary>
    private void _WebAuthLogin()
    {
        // 인증서버 로그인
        ValrelioAuthLogin req = new ValrelioAuthLogin((int)eAUTH_SERVICE_TYPE.VALRELIO_SERVICE, fcSingleton<fcPlayerInfo>.Instance.p_account_access_token);
        req.Responded += delegate (bool success)
        {
            if (success)
            {
                //인증 성공
                fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_account_no = req.AccountNo;
                fcSingleton<fcPlayerInfo>.Instance.p_auth_credentials = req.Credentials;
                // Credentials are stored in fcPlayerInfo first, so SaveCredentials persists the
                // values just received.
                fcSingleton<fcAccountConfig>.Instance.SaveCredentials();

                CheckBlockAccount();
            }
            else
            {
                // With the token cleared, a later WebAuthLogin call stops at its empty-token check
                // instead of resending a rejected token.
                fcSingleton<fcPlayerInfo>.Instance.p_account_access_token = string.Empty;

                // The three-argument call starts from the GT_Expire_AccessToken text with {n}
                // filled in, and the two-argument call fills {m} in that same working text, which
                // p_temp_text then holds; with code 401 and subcode 2 the shown text gets 401 for
                // {n} and 2 for {m}.
                fcGameText.Replace("GT_Expire_AccessToken", "{n}", req.Error.Code.ToString());
                fcGameText.Replace("{m}", req.Error.Subcode.ToString());

                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK, Error_Logout);
            }
        };
        req.ExceptionOccurred += delegate (string msg)
        {
            ExceptionMessage("AuthLogin", msg);
        };

        fcSingleton<WebApi>.Instance.Request(req);
    }

    /// <summary>
    /// Checks that an access token is stored, fetches the server time, and only then calls
    /// _WebAuthLogin. An empty token shows the empty-token message and the OK button logs out
    /// without sending anything.
    /// </summary>
    public void WebAuthLogin()
    {
        if (fcSingleton<fcPlayerInfo>.Instance.p_account_access_token.Length == 0)
        {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Empty_AccessToken", fcE_MESSAGE_BOX_TYPE.OK, Error_Logout);
            return;
        }

        //시간체크
        AuthGetTime req_get_time = new AuthGetTime();
        req_get_time.Responded += delegate (bool success_get)
        {
            // If the time request fails, the error is shown and the auth login is not sent.
            if (success_get)
            {
                // The server time offset is stored before the auth login is sent, so code that
                // runs after login already has it.
                fcSingleton<fcPlayerInfo>.Instance.p_auth_server_utc = req_get_time.Offset;

                _WebAuthLogin();
            }
            else
            {
                //실패했을때..
                ErrorCode("AuthGetTime", req_get_time);
            }

        };

        req_get_time.ExceptionOccurred += delegate (string msg)
        {
            ExceptionMessage("AuthGetTime", msg);
        };

        fcSingleton<WebApi>.Instance.Request(req_get_time);
    }

    /// <summary>
    /// Logs in with the token held by the fcJalvetixSDK instance. A missing instance or an empty
    /// token shows the empty-token message and logs out on confirm. A login-attempt log is sent
    /// before the request and a success log after the account data is stored.
    /// </summary>
    public void AuthLogin_Jalvetix()
    {
        BaseAuthLogin req = null;

        if (fcJalvetixSDK.p_instance == null || string.IsNullOrEmpty(fcJalvetixSDK.p_instance.p_jalvetix_token))
        {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Empty_AccessToken", fcE_MESSAGE_BOX_TYPE.OK, Error_Logout);
            return;
        }

        // The provider logged before and after the request is read from req._provider and cast to
        // OAuthProviderType.
        req = new JalvetixAuthLogin((int)eAUTH_SERVICE_TYPE.VALRELIO_SERVICE, fcJalvetixSDK.p_instance.p_jalvetix_token);


        if (req == null)
        {
            return;
        }

        //로그인 시도함 보냄
        WebApiValrelioLogPacket.Log_Login((OAuthProviderType)req._provider);

        req.Responded += delegate (bool success)
        {
            if (success)
            {
                fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_account_no = req.AccountNo;
                fcSingleton<fcPlayerInfo>.Instance.p_auth_credentials = req.Credentials;

                // The login type is stored before CheckBlockAccount, since later link, unlink and
                // guest-move calls branch on p_login_type.
                fcSingleton<fcPlayerInfo>.Instance.p_login_type = eLOGIN_TYPE.Jalvetix;

                CheckBlockAccount();

                //로그인 성공 보냄
                WebApiValrelioLogPacket.Log_LoginSuccess((OAuthProviderType)req._provider);
            }
            else
            {
                // Failure clears the stored access token and shows the same expiry message, with
                // code and subcode, as _WebAuthLogin.
                fcSingleton<fcPlayerInfo>.Instance.p_account_access_token = string.Empty;

                fcGameText.Replace("GT_Expire_AccessToken", "{n}", req.Error.Code.ToString());
                fcGameText.Replace("{m}", req.Error.Subcode.ToString());

                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK, Error_Logout);
            }
        };

        req.ExceptionOccurred += delegate (string msg)
        {
            ExceptionMessage("AuthLogin", msg);
        };

        fcSingleton<WebApi>.Instance.Request(req);
    }

    /// <summary>
    /// Only eLOGIN_TYPE.PLATFORM builds a request, a GoogleAuthLogin with the fcGooglePlayGames
    /// account token; any other type leaves req null and returns with no message and no log. On
    /// success the login_type argument is stored, the block check starts, and the account id from
    /// the response is passed to fcGooglePlayGames.
    /// </summary>
    public void AuthLogin_Platform(eLOGIN_TYPE login_type)
    {
        BaseAuthLogin req = null;

        if(login_type == eLOGIN_TYPE.PLATFORM)
        {
            // An empty platform token shows the empty-token message, and its OK button logs out
            // through Error_Logout.
            if (string.IsNullOrEmpty(fcGooglePlayGames.p_account_token))
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Empty_AccessToken", fcE_MESSAGE_BOX_TYPE.OK, Error_Logout);
                return;
            }

            req = new GoogleAuthLogin((int)eAUTH_SERVICE_TYPE.VALRELIO_SERVICE, fcGooglePlayGames.p_account_token);
        }

        if (req == null)
        {
            return;
        }

        //로그인 시도함 보냄
        WebApiValrelioLogPacket.Log_Login((OAuthProviderType)req._provider);

        req.Responded += delegate (bool success)
        {
            if (success)
            {
                fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_account_no = req.AccountNo;
                fcSingleton<fcPlayerInfo>.Instance.p_auth_credentials = req.Credentials;

                fcSingleton<fcPlayerInfo>.Instance.p_login_type = login_type;

                CheckBlockAccount();

                if (login_type == eLOGIN_TYPE.PLATFORM)
                {
                    fcGooglePlayGames.SetAccountID(req.AccountId);
                }

                //로그인 성공 보냄
                WebApiValrelioLogPacket.Log_LoginSuccess((OAuthProviderType)req._provider);
            }
            else
            {
                fcSingleton<fcPlayerInfo>.Instance.p_account_access_token = string.Empty;

                fcGameText.Replace("GT_Expire_AccessToken", "{n}", req.Error.Code.ToString());
                fcGameText.Replace("{m}", req.Error.Subcode.ToString());

                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK, Error_Logout);
            }
        };

        req.ExceptionOccurred += delegate (string msg)
        {
            ExceptionMessage("AuthLogin", msg);
        };

        fcSingleton<WebApi>.Instance.Request(req);
    }

    /// <summary>
    /// Ignores which button was pressed: any confirm of the failure boxes that use it logs out with
    /// eLOGIN_TYPE.NONE.
    /// </summary>
    private void Error_Logout(fcE_MESSAGE_BOX_CONFIRM_TYPE type)
    {
        fcSingleton<fcGameManager>.Instance.Logout(eLOGIN_TYPE.NONE);
    }

    /// <summary>
    /// Device login keyed by the UUID from fcGetPhoneStatus: Android and iPhone each pick their own
    /// request type, and every other platform returns before any request or log. Unlike the token
    /// logins, a failure goes to the generic ErrorCode and leaves the stored access token as it is.
    /// </summary>
    public void AuthLogin_GUEST()
    {
        BaseAuthLogin req;
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
        {
            req = new AndroidDeviceAuthLogin((int)eAUTH_SERVICE_TYPE.VALRELIO_SERVICE, fcGetPhoneStatus.GetUUID());
        }
        else if(UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
        {
            req = new iOSDeviceAuthLogin((int)eAUTH_SERVICE_TYPE.VALRELIO_SERVICE, fcGetPhoneStatus.GetUUID());
        }
        else
        {
            return;
        }

        //로그인 시도함 보냄
        WebApiValrelioLogPacket.Log_Login((OAuthProviderType)req._provider);

        req.Responded += delegate (bool success)
        {
            if (success)
            {
                fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_account_no = req.AccountNo;
                fcSingleton<fcPlayerInfo>.Instance.p_auth_credentials = req.Credentials;
                // The block check below asks for the last connected world when the account is not
                // blocked.
                fcSingleton<fcPlayerInfo>.Instance.p_login_type = eLOGIN_TYPE.GUEST;

                // CheckBlockAccount reads the account number stored two lines above, so that
                // assignment has to come first.
                CheckBlockAccount();

                //로그인 성공 보냄
                WebApiValrelioLogPacket.Log_LoginSuccess((OAuthProviderType)req._provider);
            }
            else
            {
                // The error text is keyed by the name BaseAuthLogin for both device request types.
                ErrorCode("BaseAuthLogin", req);
            }
            
        };

        req.ExceptionOccurred += delegate (string msg)
        {
            ExceptionMessage("AuthLogin", msg);
        };

        fcSingleton<WebApi>.Instance.Request(req);
    }

    /// <summary>
    /// Resets the login type to NONE and saves it before the lookup. Only the Jalvetix type sends a
    /// request. The callback gets the account number on success. On failure a message is shown only
    /// when a callback was given.
    /// </summary>
    public void AuthLogin_AccountNo(eLOGIN_TYPE type, System.Action<long> callback)
    {
        fcSingleton<fcPlayerInfo>.Instance.p_login_type = eLOGIN_TYPE.NONE;
        // The reset is saved before the type check, so it sticks even when no request is built or
        // the request fails.
        fcSingleton<fcUserConfig>.Instance.SaveLogin();

        AuthGetAccountNo req = null;
        // Only eLOGIN_TYPE.Jalvetix builds a lookup, from the SDK channel code and UCID; any other
        // type returns after the reset.
        if(type == eLOGIN_TYPE.Jalvetix)
        {
            req = new AuthGetAccountNo((int)eAUTH_SERVICE_TYPE.VALRELIO_SERVICE, fcJalvetixSDK.GetChannelCode(), fcJalvetixSDK.GetUCID());
        }

        if (req == null)
        {
            return;
        }

        req.Responded += delegate (bool success)
        {
            if (callback != null)
            {
                if (success)
                {
                    callback(req.AccountNo);
                }
                else
                {
                    string temp = fcSingleton<fcGameText>.Instance.GetText("GT_Failed_Connect", true);
                    // The {name} slot gets a fixed English label with the code and subcode; code 5
                    // and subcode 1 give "Check Account Fail (5)(1)".
                    temp = temp.Replace("{name}", "Check Account Fail (" + req.Error.Code.ToString() + ")(" + req.Error.Subcode.ToString() + ")");

                    fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(temp);
                }
            }
        };

        req.ExceptionOccurred += delegate (string msg)
        {
            ExceptionMessage("AuthLogin", msg);
        };

        fcSingleton<WebApi>.Instance.Request(req, false);
    }


    /// <summary>
    /// Shows the loading indicator and starts the platform sign-in through fcGooglePlayGames; this
    /// method does not call AuthLogin_Platform itself.
    /// </summary>
    public void Login_Platform()
    {
        // 지연 창 표시
        fcSingleton<fcUIManager>.Instance.p_loading.Show(true, false, 10f);
        fcGooglePlayGames.Login_Auth();
    }

    /// <summary>
    /// OK starts a guest login, and any other button logs out with eLOGIN_TYPE.NONE.
    /// </summary>
    public void Login_GuestAsk()
    {
        fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Guest_Connect_Ask", true)
                                                                  , fcE_MESSAGE_BOX_TYPE.OK_CANCEL
                                                                  , (fcE_MESSAGE_BOX_CONFIRM_TYPE confirm) =>
                                                                  {
                                                                      if (confirm == fcE_MESSAGE_BOX_CONFIRM_TYPE.Ok)
                                                                      {
                                                                          AuthLogin_GUEST();
                                                                      }
                                                                      else
                                                                      {
                                                                          fcSingleton<fcGameManager>.Instance.Logout(eLOGIN_TYPE.NONE);
                                                                      }
                                                                  });
    }

    /// <summary>
    /// OK retries the platform sign-in through Login_Platform, and any other button logs out.
    /// </summary>
    public void Relogin_PlatformAsk()
    {
        fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Failed_Reconnect_Ask", true)
                                                                , fcE_MESSAGE_BOX_TYPE.OK_CANCEL
                                                                , (fcE_MESSAGE_BOX_CONFIRM_TYPE confirm) =>
                                                                {
                                                                    if (confirm == fcE_MESSAGE_BOX_CONFIRM_TYPE.Ok)
                                                                    {
                                                                        Login_Platform();
                                                                    }
                                                                    else
                                                                    {
                                                                        fcSingleton<fcGameManager>.Instance.Logout(eLOGIN_TYPE.NONE);
                                                                    }
                                                                });
    }

    /// <summary>
    /// The {name} slot is filled with the GT_GooglePlayGame text. Declining falls through to the
    /// guest prompt, so the user is logged out only after declining both prompts.
    /// </summary>
    public void Login_PlatformAsk()
    {
        string str = fcSingleton<fcGameText>.Instance.GetText("GT_Platform_Connect_Ask", true);
        str = str.Replace("{name}", fcSingleton<fcGameText>.Instance.GetText("GT_GooglePlayGame", true));

        fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(str
                                                                  , fcE_MESSAGE_BOX_TYPE.OK_CANCEL
                                                                  , (fcE_MESSAGE_BOX_CONFIRM_TYPE confirm) =>
                                                                  {
                                                                      if(confirm == fcE_MESSAGE_BOX_CONFIRM_TYPE.Ok)
                                                                      {
                                                                          Login_Platform();
                                                                      }
                                                                      else
                                                                      {
                                                                          Login_GuestAsk();
                                                                      }
                                                                  });
    }

    /// <summary>
    /// Runs only while logged in as a guest, and only eLOGIN_TYPE.PLATFORM builds a request, from
    /// the current guest credentials, the device UUID and the platform token. On success a message
    /// names the platform, and its OK logs out with the target type.
    /// </summary>
    public void Auth_Guest2Login(eLOGIN_TYPE type)
    {
        if (fcSingleton<fcPlayerInfo>.Instance.p_login_type != eLOGIN_TYPE.GUEST)
            return;

        AuthBaseMoveGuestAccountToAuthentication req;

        if (type == eLOGIN_TYPE.PLATFORM)
        {
            req = new AuthMoveGuestAccountToGoogleAuthentication(fcSingleton<fcPlayerInfo>.Instance.p_auth_credentials
                                                               , (int)eAUTH_SERVICE_TYPE.VALRELIO_SERVICE
                                                               , fcGetPhoneStatus.GetUUID()
                                                               , fcGooglePlayGames.p_account_token);
        }
        else
        {
            return;
        }

        req.Responded += delegate (bool success)
        {
            if (success)
            {
                string text = fcSingleton<fcGameText>.Instance.GetText("GT_Guest2Platform_Success", true);

                if (type == eLOGIN_TYPE.PLATFORM)
                {
                    text = text.Replace("{name}", fcSingleton<fcGameText>.Instance.GetText("GT_GooglePlayGame", true));
                }

                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(text
                                                                            , fcE_MESSAGE_BOX_TYPE.OK
                                                                            , (fcE_MESSAGE_BOX_CONFIRM_TYPE confirm) =>
                {
                    if (confirm == fcE_MESSAGE_BOX_CONFIRM_TYPE.Ok)
                    {
                        fcSingleton<fcGameManager>.Instance.Logout(type);
                    }
                });
            }
            else
            {
                ErrorCode("AuthBaseMoveGuestAccountToAuthentication", req);
            }

        };

        req.ExceptionOccurred += delegate (string msg)
        {
            ExceptionMessage("Auth_Guest2Platform", msg);
        };

        fcSingleton<WebApi>.Instance.Request(req);
    }

    /// <summary>
    /// Skipped for guest and NONE logins; only a platform login builds a request, so any other type
    /// returns at the null check. The code is shown only if the account option screen instance
    /// exists; otherwise the result is dropped.
    /// </summary>
    public void Auth_GenerateLinkCode()
    {
        if (fcSingleton<fcPlayerInfo>.Instance.p_login_type == eLOGIN_TYPE.GUEST || fcSingleton<fcPlayerInfo>.Instance.p_login_type == eLOGIN_TYPE.NONE)
        {
            return;
        }

        AuthGenerateLinkCode req = null;
        if (fcSingleton<fcPlayerInfo>.Instance.p_login_type == eLOGIN_TYPE.PLATFORM)
        {
            req = new AuthGenerateLinkCode(fcSingleton<fcPlayerInfo>.Instance.p_auth_credentials
                                                        , (int)eAUTH_SERVICE_TYPE.VALRELIO_SERVICE
                                                        , (int)eAUTH_AUTHENTICATION_TYPE.GOOGLE
                                                        , fcGooglePlayGames.p_account_uid);
        }

        if (req == null)
        {
            return;
        }

        req.Responded += delegate (bool success)
        {
            if (success)
            {
                if (fcUIM_Option_Account.p_instance)
                {
                    fcUIM_Option_Account.p_instance.SetLinkCode(req.Linkcode);
                }
            }
            else
            {
                ErrorCode("AuthGenerateLinkCode", req);
            }

        };

        req.ExceptionOccurred += delegate (string msg)
        {
            ExceptionMessage("Auth_GenerateLinkCode", msg);
        };

        fcSingleton<WebApi>.Instance.Request(req);
    }

    /// <summary>
    /// The current login type is not checked; the login_type argument alone decides the request,
    /// and only eLOGIN_TYPE.PLATFORM builds one, from the platform account uid and the given link
    /// code. After success, OK logs out with that same login_type.
    /// </summary>
    public void Auth_EnterLinkCode(eLOGIN_TYPE login_type, string link_code)
    {
        AuthLinkAuthentication req = null;
        if(login_type == eLOGIN_TYPE.PLATFORM)
        {
            req = new AuthLinkAuthentication((int)eAUTH_SERVICE_TYPE.VALRELIO_SERVICE
                                                       , (int)eAUTH_AUTHENTICATION_TYPE.GOOGLE
                                                       , fcGooglePlayGames.p_account_uid
                                                       , link_code);
        }

        if (req == null)
        {
            return;
        }

        req.Responded += delegate (bool success)
        {
            if (success)
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_EnterLinkCode_Success", true)
                    , fcE_MESSAGE_BOX_TYPE.OK
                    , (fcE_MESSAGE_BOX_CONFIRM_TYPE type) =>
                    {
                        if (type == fcE_MESSAGE_BOX_CONFIRM_TYPE.Ok)
                        {
                            fcSingleton<fcGameManager>.Instance.Logout(login_type);
                        }
                    });
            }
            else
            {
                ErrorCode("AuthLinkAuthentication", req);
            }

        };

        req.ExceptionOccurred += delegate (string msg)
        {
            ExceptionMessage("Auth_EnterLinkCode", msg);
        };

        fcSingleton<WebApi>.Instance.Request(req);
    }

    /// <summary>
    /// Only a platform login builds an unlink request for the platform account uid. After success,
    /// OK logs out with eLOGIN_TYPE.NONE.
    /// </summary>
    public void Auth_UnlinkAuthentication()
    {
        AuthUnlinkAuthentication req = null;
        if (fcSingleton<fcPlayerInfo>.Instance.p_login_type == eLOGIN_TYPE.PLATFORM)
        {
            req = new AuthUnlinkAuthentication(fcSingleton<fcPlayerInfo>.Instance.p_auth_credentials
                                                       , (int)eAUTH_SERVICE_TYPE.VALRELIO_SERVICE
                                                       , (int)eAUTH_AUTHENTICATION_TYPE.GOOGLE
                                                       , fcGooglePlayGames.p_account_uid);
        }

        if (req == null)
        {
            return;
        }

        req.Responded += delegate (bool success)
        {
            if (success)
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_UnlinkAuthentication_Success", true)
                    , fcE_MESSAGE_BOX_TYPE.OK
                    , (fcE_MESSAGE_BOX_CONFIRM_TYPE type) =>
                    {
                        if (type == fcE_MESSAGE_BOX_CONFIRM_TYPE.Ok)
                        {
                            fcSingleton<fcGameManager>.Instance.Logout(eLOGIN_TYPE.NONE);
                        }
                    });
            }
            else
            {
                ErrorCode("AuthUnlinkAuthentication", req);
            }

        };

        req.ExceptionOccurred += delegate (string msg)
        {
            ExceptionMessage("Auth_UnlinkAuthentication", msg);
        };

        fcSingleton<WebApi>.Instance.Request(req);
    }

    /// <summary>
    /// Push registration runs only on Android and iPhone; the registration id comes back later
    /// through RegisteredCallback.
    /// </summary>
    public void Auth_PushMessageToken()
    {
        if(UnityEngine.Application.platform != UnityEngine.RuntimePlatform.Android && UnityEngine.Application.platform != UnityEngine.RuntimePlatform.IPhonePlayer)
        {
            return;
        }

        PushMessageRegister();
    }

    private void PushMessageRegister()
    {
        fcBaiduPushMessage.InitPushMessage(RegisteredCallback);
    }

    /// <summary>
    /// Returns early when the registration id or the device UUID is empty, or when the id equals
    /// the one saved under Push_DeviceTokens; a saved "abc" and a new "abc" send nothing. The id is
    /// saved only after the server accepts it, so a failed update is sent again on the next
    /// registration.
    /// </summary>
    private void RegisteredCallback(string reg_id)
    {
        if (string.IsNullOrEmpty(reg_id) || string.IsNullOrEmpty(fcGetPhoneStatus.GetUUID()))
            return;

        string config_reg_id = string.Empty;
        fcGameConfig.Get("Push_DeviceTokens", ref config_reg_id);
        if (config_reg_id == reg_id)
            return;

        AuthUpdateDeviceTokens req = new AuthUpdateDeviceTokens(fcSingleton<fcPlayerInfo>.Instance.p_auth_credentials
                                                              , (int)eAUTH_SERVICE_TYPE.VALRELIO_SERVICE
                                                              , (int)eAUTH_PUSH_TYPE.BAIDU
                                                              , fcGetPhoneStatus.GetUUID()
                                                              , (short)minoNiaerviceType.LANGUAGE_TYPE
                                                              , reg_id
                                                              , "0");
        req.Responded += delegate (bool success)
        {
            if (!success)
            {
                ErrorCode("AuthUpdateDeviceTokens", req);
            }
            else
            {
                fcGameConfig.Set("Push_DeviceTokens", reg_id);
            }

        };

        req.ExceptionOccurred += delegate (string msg)
        {
            ExceptionMessage("ExceptionOccured : Auth_UpdatePushMessageToken ", msg);
        };

        fcSingleton<WebApi>.Instance.Request(req, false);
    }

    /// <summary>
    /// Fetches the block list for the stored account number. Chat block fields are reset first, so
    /// a chat block from an earlier check does not carry over when the new list has no chat entry.
    /// An account block with a positive end time shows its reason and stops the next connection
    /// step; otherwise a reconnect goes to the load balancer for the stored world and a fresh login
    /// asks for the last connected world.
    /// </summary>
    public void CheckBlockAccount(bool reconnect = false)
    {
        AuthGetBlockInfo req = new AuthGetBlockInfo((int)eAUTH_SERVICE_TYPE.VALRELIO_SERVICE, fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_account_no);
        req.Responded += delegate (bool success)
        {
            if (success)
            {
                fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_chat_block_reason = 0;
                fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_chat_block_time = System.DateTime.Now;

                bool try_connect_contents = true;

                for (int i = 0; i < req.Blocks.Count; ++i)
                {
                    var block = req.Blocks[i];

                    switch ((eBLOCK_TYPE)block.Type)
                    {
                        case eBLOCK_TYPE.TYPE_CHAT:
                            fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_chat_block_reason = block.Reason;
                            // EndTime is added as seconds from now: 600 sets the chat block to end
                            // ten minutes from now. With several chat entries the last one wins.
                            fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_chat_block_time = System.DateTime.Now.AddSeconds(block.EndTime);
                            break;
                        case eBLOCK_TYPE.TYPE_ACCOUNT:
                            // An account entry whose EndTime is zero or less is skipped, so the
                            // connection step still runs.
                            if (block.EndTime > 0)
                            {
                                try_connect_contents = false;

                                _show_message = fcSingleton<fcGameText>.Instance.GetBlockReason(block.EndTime
                                                                                , block.Reason
                                                                                , false);

                                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcUIManager>.Instance.p_message_box.GetAddTryMessage(_show_message, true));
                            }
                            break;
                    }
                }

                // A reconnect goes to the load balancer unless the account is blocked. A
                // blocked account is held back on both paths.
                if (reconnect)
                {
                    if (try_connect_contents)
                    {
                        fcSingleton<fcNetManager>.Instance.m_packetHandler_Loadbalance.ConnectLoadbalance(fcSingleton<fcPlayerInfo>.Instance.p_world_no);
                    }
                }
                else
                {
                    if (try_connect_contents)
                    {
                        fcSingleton<fcNetManager>.Instance.m_WebHandler_WorldManager.GetLastConnectWorld();
                    }
                }
            }
            else
            {
                ErrorCode("AuthGetBlockInfo", req);
                // This return only leaves the callback; the request is not resent.
                return;
            }
        };

        req.ExceptionOccurred += delegate (string msg)
        {
            ExceptionMessage("ExceptionOccured : CheckBlockAccount ", msg);
        };

        fcSingleton<WebApi>.Instance.Request(req, false);
    }
}
