using UnityEngine;

//게임을 실행시키면 맨 먼저 생성되는 곳..
public class fcGlobalObject : MonoBehaviour
{
    //싱글톤으로 관리...
    private static fcGlobalObject _Instance = null;
    /// <summary>
    /// The first instance to reach Start becomes this and survives scene loads; later copies
    /// destroy themselves.
    /// </summary>
    public static fcGlobalObject p_GlobalObject
    {
        get { return _Instance; }
    }

    float _start_time; // 시작
    float _delta_time; // 1frame 시간 차이. (== Time.deltaTime)
    /// <summary>
    /// Real time between frames, so it is not affected by Time.timeScale.
    /// </summary>
    public float p_delta_time
    {
        get { return _delta_time; }

    }

    //메인 함수보다 먼저 호출되는 함수
    //초기에 전역변수를 초기화 할 때 주로 사용한다.
    void Awake()
    {

    }

    //게임이 시작할 때..
    void Start()
    {
        _start_time = Time.realtimeSinceStartup;

        //싱글톤으로 만들어주기 위하여 현재 생성되어 있는 것이 자신이 아니면 삭제합니다.
        if (_Instance == null)
        {
            _Instance = this;
            DontDestroyOnLoad(this.gameObject);

            // 통신 초기화
            fcSingleton<WebApi>.Instance.Initialize();
            WebApiValrelioLogPacket.Log_StartGame();
        }
        else if (_Instance != this)
        {
            Destroy(gameObject);
        }
    }

    //매 프레임 마다 실행되는 함수
    void Update()
    {
        // In the first frame, this measures time since Start.
        _delta_time = Time.realtimeSinceStartup - _start_time;
        _start_time = Time.realtimeSinceStartup;

        //여기에 넣어도 상관 없는....
        //큰 영향을 끼치지 않는 처리기들 실행
        #region 절대 바꾸시면 안됩니다...
        //Net_Manager
        fcSingleton<fcNetManager>.Instance.Update();

        //messageProcess
        fcSingleton<fcGameMessageManager>.Instance.Update();

        // UI
        fcSingleton<fcUIManager>.Instance.Update();

        // Player
        fcSingleton<fcPlayerInfo>.Instance.Update();

        //Sound
        fcSingleton<fcSoundManager>.Instance.Update();

        // 통신
        fcSingleton<WebApi>.Instance.Dispatch();

        #endregion
    }

    // 어플리케이션 종료
    void OnApplicationQuit()
    {
        //게임 종료
        fcSingleton<fcGameManager>.Instance.GameEnd();

        fcSingleton<fcNetManager>.Instance.NetClose();
        fcSingleton<fcNetManager>.Instance.NetClose_chat();
    }

    //어플리케이션 활성화 비활성화
    //어플리케이션의 상태에 따라 전역함수 처리
    void OnApplicationPause(bool pause)
    {
        // Resetting the send-time check on both pause and resume keeps the time spent in
        // background from being counted as an idle connection.
        fcSingleton<fcNetManager>.Instance.ResetCheckSendTime();

        if (pause == true)
        {
            // Local notifications are scheduled only while the app is in background and cleared on
            // resume.
            fcSingleton<fcGameManager>.Instance.SetAlarm();
        }
        else
        {
            fcMessageAlarm.ClearAlarm();

            // When an options screen is open on resume, the reconnect check is skipped.
            if ((fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.BattleScene && fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.B_Option) ||
                (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene && fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Option))
                return;

            if (fcSingleton<fcNetManager>.Instance.IsConnected() == false)
            {
                if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.BattleScene)
                {
                    // Set before the block-account check so battle resources are kept through the
                    // reconnect.
                    fcSingleton<fcGameManager>.Instance._not_remove_resource = true;
                }
                fcSingleton<fcNetManager>.Instance.m_WebHandler_Auth.CheckBlockAccount();
            }
        }
    }

    void OnApplicationFocus(bool focused)
    {
        if (focused == true)
        {
            // Reapplies the navigation-bar hiding every time focus returns.
            fcDisableSystemUI.DisableNavUI();
        }
    }

	/// <summary>
	/// Native sends the permission result here by method name.
	/// </summary>
	public static System.Action<string> _onRequestPermission;
	public void Receiver_RequestPermissionsResult(string permission)
	{
		if( _onRequestPermission != null )
			_onRequestPermission(permission);
	}
}
