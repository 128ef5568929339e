using UnityEngine;

public class fcLoginSceneObject : MonoBehaviour
{
    //기본 셋팅
    void Start()
    {
        // UI 출력
        //UI 매니저 검사 및 생성
        fcSingleton<fcUIManager>.Instance.CreateSceneUI();
        //현재 씬을 PlatformLogin 으로
        fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.L_PlatformLogin);

        // Purchases are set up before login so that payment results can be received.
        fcSingleton<fcPurchaseManager>.Instance.Init();

        //HeroView UI 로드
        fcSingleton<fcResourceManager>.Instance.LoadPrefabAndInstantiate(fcSingleton<fcDataManager>.Instance._other_data._main_ui_heroview);

        // Stops the previous scene's sounds before the main music starts.
        fcSingleton<fcSoundManager>.Instance.RemoveAll();
        fcSingleton<fcSoundManager>.Instance.PlayMainSound();
    }
}
