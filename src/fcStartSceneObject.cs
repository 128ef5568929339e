using UnityEngine;

//Data 및 Setting 을 가장 먼저 로딩해주고...
//Login Scene 으로 넘겨주는 녀석
public class fcStartSceneObject : MonoBehaviour
{
    //싱글톤으로 관리...(Data나 Base 등) 
    //여기에 있는 Data는 Start Scene에서만 사용할 수 있도록 한다.
    // Data는 Login Lobby나 Main 등의 Scene에서 사용한다.

    //Start()는 MonoBehaviour의 First Frame Update이기 때문에 Awake()사용이 권장된다.
    //실행순서를 고려하여 Awake()와 Start()필요에 따라 택하여 사용한다.
    /*
     * Awake()는 MonoBehaviour 클래스가 실행될 때 가장 먼저 실행된다.
     * Start()는 MonoBehaviour 클래스의 첫 Frmae Update 시작부분에 한번 실행된다. 첫 Frame Update가 되기 전에 활성화 된다.
     * 
     * multi Unity Manager 설계 시 모든 Instance 생성은 Awake()에서 실행한다.
     * 1) Awake에서 Instance를 생성하고, Start에서는 Awake에서 생성한 Instance를 사용한다.
     * 2) Awake에서 Instance 생성 이후 게임의 Instance를 초기화한다. initialized() Update() ...
     * 3) 한번만 실행되는 이벤트(Instance, Component 생성, Resource 초기화...)들은 Awake()에서 실행한다.
     * 4) MonoBehaviour를 활용하는 Instance 초기화 OR Awake로 생성한 Instance 초기화는 Start()에서 한다.
     */
    /*
     * AddComponent는 Instance가 생성되는 Awake()에서 초기화해줘야 한다.
     * If Awake와OnEnable에 작성된 코드가 다른 스크립트와 실행 순서를 변경할 수 없다.
     * Script Execution Order 설정을 통해 실행순서의 변경이 가능하다.
     *	1) Edit -> Project Settings -> Script Execution Order
     *	2) DefaultTime = 0
     */
    void Start()
    {
        //이유는 모르겠지만... 웹(GameCenter)과의 통신이 실패 메세지 출력없이 오류가 난다...
        System.Net.ServicePointManager.Expect100Continue = false;

        //패킷 노티파이 딜레이!!!!!!!!!!!! 해결
        System.Net.ServicePointManager.UseNagleAlgorithm = true;
        // Up to 20 parallel connections per host; idle connections are dropped after 100,000 ms
        // (100 s).
        System.Net.ServicePointManager.DefaultConnectionLimit = 20;
        System.Net.ServicePointManager.MaxServicePointIdleTime = 100 * 1000;

        fcUtil.ScreenRotation();
        QualitySettings.SetQualityLevel(0);
        // LOD 300 with quality level 0 keeps the shaders simple.
        Shader.globalMaximumLOD = 300;
         
        ///////////////////////////////////////////
        //// 설정
        ///////////////////////////////////////////

        //백그라운드에서 실행 가능
        Application.runInBackground = true;

        //끄고 실행가능
        Screen.sleepTimeout = -1;


        ///////////////////////////////////////////
        //// 데이터
        ///////////////////////////////////////////

        //링구얼에 사용할 유저의 시스템 설정
        fcSingleton<fcPlayerInfo>.Instance._user_language = Application.systemLanguage;

        //유저의 설정 로드...
        fcSingleton<fcUserConfig>.Instance.LoadOption();

        // Load Account Info
        fcSingleton<fcAccountConfig>.Instance.LoadInfo();

        // Used only until init succeeds, when the SDK's version URL replaces it.
        string down_path = "https://dev.game-downloads.example/projectG_DevTest/";
        // The game version is sent as the string "35".
        fcJalvetixSDK.Init_JalvetixSDK(35.ToString(), 
            ()=> 
            {
                // The download manager is only started on SDK init success; on failure nothing
                // sets it up.
                down_path = fcJalvetixSDK.GetVerURL();
                fcDownloadManager.Init(down_path);
            }, null
        );

        fcJalvetixSDK.SetChannelAccountCallback(
            switch_account: () =>
            {
                // On account switch, the game logs out without calling the SDK, which has already
                // switched.
                fcSingleton<fcGameManager>.Instance.Logout_withoutSDK(eLOGIN_TYPE.NONE);
            },
            channel_logout: () =>
            {
                fcSingleton<fcGameManager>.Instance.Logout(eLOGIN_TYPE.NONE);
            }
        );

        //리소스(프리팹) 매니저를 미리 초기화 시킨다.(Loading 시간 단축을 위해...)
        fcSingleton<fcResourceManager>.Instance.Init();
        
        //로그인 전에 필수로 사용하는 텍스트 들은 Start 에서 루드하고
        //나머지 텍스트들은 Login Scene에서 로드
        string tmp_per_text = string.Empty;
        // If start texts fail to load, English is tried once; a second failure lets startup
        // continue.
        if (fcSingleton<fcGameText>.Instance.LoadStartText(ref tmp_per_text) == false)
        {
            minoNiaerviceType.LANGUAGE_TYPE = fcE_LANGUAGE_TYPE.ENG;
            
            if (fcSingleton<fcGameText>.Instance.LoadStartText(ref tmp_per_text) == false)
            {
                //텍스트 로드에 실패하였으면 끄지 않음
            }
        }

        // UI Manager 초기화(Child 생성)
        fcSingleton<fcUIManager>.Instance.Init();
    }

    void Update()
    { }
}
