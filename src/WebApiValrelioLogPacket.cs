/*
 * Sends one-shot progress logs as GET /Entry requests to a fixed log endpoint, covering game
 * start, resource download, login and tutorial steps. Each public helper builds a fresh packet,
 * may add login_type, and hands it to Send. Send appends type, platform, country and device model,
 * marks the type in a static flag array and then issues the request through the WebApi singleton.
 * The flags are never cleared, so each type goes out at most once while the array lives. Every
 * helper is Conditional on _USE_WEB_LOG_.
 */
using UnityEngine;

public class WebApiValrelioLogPacket : WebApiPacket
{
    /// <summary>
    /// The protected constructor limits creation to this class and its subclasses, which here means
    /// the static helpers.
    /// </summary>
    protected WebApiValrelioLogPacket() : base(MethodType.GET, "https://api.game-log.example:10700", "/Entry") { }

    /// <summary>
    /// Count must stay last because it sizes _send_log, so any new type goes before it.
    /// </summary>
    public enum WebLogType
    {
        GameStart,
        
        ResDown_VerComplete,        // 버전패킷을 받은 직후
        ResDown_AssetList,          // 에셋리스트(부가리소스) 받은 직후
        ResDown_BundleList,         // 번들리스트(필수리소스) 받은 직후
        ResDown_Maintenance,        // 점검화면 출력 직후
        ResDown_ChangeAppVersion,   // 앱버전 업데이트 안내 직후
        ResDown_DownUnityWebPlayer, // 유니티웹플레이어다운 안내 직후
        ResDown_AndroidWifiCancel,  // 안드로이드빌드에서 wifi접속중이지만 바로 시작하기 직후
        ResDown_Start,              // 리소스 다운로드 시작
        ResDown_End,                // 리소스 다운로드 완료

        Data_Load,                  // 기준정보 로딩 시작
        Login,                      // 계정로그인 시작
        Login_Success,              // 계정로그인 성공
        Tutorial_1_Start,           // 튜토리얼1(영지) 시작

        // 튜토1
        Tutorial_1_End,             // 튜토리얼1(영지 - 건물 : 본성) 종료
        // 튜토2
        Tutorial_2_End,             // 튜토리얼2(영지 - 몬스터 : 젤리) 종료
        // 튜토3
        Tutorial_3_End,             // 튜토리얼3(전투) 종료
        // 튜토4
        Tutorial_4_End,             // 튜토리얼4(전투맵) 종료 시 - 전투유닛(캐쥬얼보병) 배치 직후

        // 튜토5(캐쥬얼마을)
        Tutorial_5_End,             // 튜토리얼5(마을-캐쥬얼 마법진) 종료

        // 튜토6(마법의 숲)
        Tutorial_6_End,             // 튜토리얼5(마법의 숲 마법진) 종료

        // 튜토7(석유플랜트)
        Tutorial_7_End,           // 튜토리얼3(석유 플랜트) 종료 시 - 석유 플랜트

        Tutorial_8_End,             // (레벨10 직후) 튜토리얼 4() 종료 시

        //나머지 튜토리얼
        Tutorial_9_End,             // (레벨15 직후) 튜토리얼5() 종료 시
        Tutorial_10_End,            // (레벨25 직후) 튜토리얼6() 종료 시

        Count
    }

    /// <summary>
    /// Has one slot per type, indexed by the enum's numeric value. Count is 24, so the slots run
    /// from 0 for GameStart to 23 for Tutorial_10_End.
    /// </summary>
    private static bool[] _send_log = new bool[(int)WebLogType.Count];

    /// <summary>
    /// The flag is set before Request is called, so a failed request is not retried by a later call
    /// of the same type. A type already flagged returns without sending, and the parameters the
    /// caller added are then dropped along with req.
    /// </summary>
    private static void Send(WebLogType log_type, ref WebApiValrelioLogPacket req)
    {
        if (_send_log[(int)log_type] == false)
        {
            // These go in after any parameters the caller added, such as login_type.
            req.Parameters.Add("type", log_type);
            req.Parameters.Add("platform", Application.platform);
            req.Parameters.Add("country", fcSingleton<fcPlayerInfo>.Instance._user_country);
            req.Parameters.Add("device_model", SystemInfo.deviceModel);

            // Both handlers are empty, so responses and exceptions from these requests are
            // discarded here.
            req.Responded += (bool success) =>
            {
            };

            req.ExceptionOccurred += (string msg) =>
            {
            };

            _send_log[(int)log_type] = true;
            fcSingleton<WebApi>.Instance.Request(req, false);
        }
    }

    /// <summary>
    /// Because of Conditional, calls to these helpers are removed unless _USE_WEB_LOG_ is defined
    /// where the call is compiled. The call's arguments are then not evaluated either.
    /// </summary>
    [System.Diagnostics.Conditional("_USE_WEB_LOG_")]
    public static void Log_StartGame()
    {
        WebApiValrelioLogPacket req = new WebApiValrelioLogPacket();
        Send(WebLogType.GameStart, ref req);
    }

    [System.Diagnostics.Conditional("_USE_WEB_LOG_")]
    public static void Log_Login(OAuthProviderType login_type)
    {
        WebApiValrelioLogPacket req = new WebApiValrelioLogPacket();
        // login_type does not affect the once-per-type flag. After one Login has been sent, a
        // later login with another provider sends nothing.
        req.Parameters.Add("login_type", login_type);
        Send(WebLogType.Login, ref req);
    }

    [System.Diagnostics.Conditional("_USE_WEB_LOG_")]
    public static void Log_LoginSuccess(OAuthProviderType login_type)
    {
        WebApiValrelioLogPacket req = new WebApiValrelioLogPacket();
        // Login_Success has its own flag, so it is sent once whether or not Login was sent before
        // it.
        req.Parameters.Add("login_type", login_type);
        Send(WebLogType.Login_Success, ref req);
    }

    [System.Diagnostics.Conditional("_USE_WEB_LOG_")]
    public static void Log_ResDown_Start()
    {
        WebApiValrelioLogPacket req = new WebApiValrelioLogPacket();
        Send(WebLogType.ResDown_Start, ref req);
    }

    [System.Diagnostics.Conditional("_USE_WEB_LOG_")]
    public static void Log_ResDown_End()
    {
        WebApiValrelioLogPacket req = new WebApiValrelioLogPacket();
        Send(WebLogType.ResDown_End, ref req);
    }

    [System.Diagnostics.Conditional("_USE_WEB_LOG_")]
    public static void Log_Tutorial_1_Start()
    {
        WebApiValrelioLogPacket req = new WebApiValrelioLogPacket();
        Send(WebLogType.Tutorial_1_Start, ref req);
    }

    [System.Diagnostics.Conditional("_USE_WEB_LOG_")]
    public static void Log_Tutorial_1_End()
    {
        WebApiValrelioLogPacket req = new WebApiValrelioLogPacket();
        Send(WebLogType.Tutorial_1_End, ref req);
    }

    [System.Diagnostics.Conditional("_USE_WEB_LOG_")]
    public static void Log_Tutorial_2_End()
    {
        WebApiValrelioLogPacket req = new WebApiValrelioLogPacket();
        Send(WebLogType.Tutorial_2_End, ref req);
    }

    [System.Diagnostics.Conditional("_USE_WEB_LOG_")]
    public static void Log_Tutorial_3_End()
    {
        WebApiValrelioLogPacket req = new WebApiValrelioLogPacket();
        Send(WebLogType.Tutorial_3_End, ref req);
    }

    [System.Diagnostics.Conditional("_USE_WEB_LOG_")]
    public static void Log_Tutorial_4_End()
    {
        WebApiValrelioLogPacket req = new WebApiValrelioLogPacket();
        Send(WebLogType.Tutorial_4_End, ref req);
    }

    [System.Diagnostics.Conditional("_USE_WEB_LOG_")]
    public static void Log_Tutorial_5_End()
    {
        WebApiValrelioLogPacket req = new WebApiValrelioLogPacket();
        Send(WebLogType.Tutorial_5_End, ref req);
    }

    [System.Diagnostics.Conditional("_USE_WEB_LOG_")]
    public static void Log_Tutorial_6_End()
    {
        WebApiValrelioLogPacket req = new WebApiValrelioLogPacket();
        Send(WebLogType.Tutorial_6_End, ref req);
    }

    [System.Diagnostics.Conditional("_USE_WEB_LOG_")]
    public static void Log_Tutorial_7_End()
    {
        WebApiValrelioLogPacket req = new WebApiValrelioLogPacket();
        Send(WebLogType.Tutorial_7_End, ref req);
    }

    [System.Diagnostics.Conditional("_USE_WEB_LOG_")]
    public static void Log_Tutorial_8_End()
    {
        WebApiValrelioLogPacket req = new WebApiValrelioLogPacket();
        Send(WebLogType.Tutorial_8_End, ref req);
    }

    [System.Diagnostics.Conditional("_USE_WEB_LOG_")]
    public static void Log_Tutorial_9_End()
    {
        WebApiValrelioLogPacket req = new WebApiValrelioLogPacket();
        Send(WebLogType.Tutorial_9_End, ref req);
    }

    [System.Diagnostics.Conditional("_USE_WEB_LOG_")]
    public static void Log_Tutorial_10_End()
    {
        WebApiValrelioLogPacket req = new WebApiValrelioLogPacket();
        Send(WebLogType.Tutorial_10_End, ref req);
    }


    /// <summary>
    /// Generic entry for types without a helper of their own, such as Data_Load and the ResDown_
    /// steps other than Start and End. log_type must be below Count, or the flag lookup throws
    /// IndexOutOfRangeException.
    /// </summary>
    [System.Diagnostics.Conditional("_USE_WEB_LOG_")]
    public static void Log(WebLogType log_type)
    {
        WebApiValrelioLogPacket req = new WebApiValrelioLogPacket();
        Send(log_type, ref req);
    }
}
