using UnityEngine;

public class fcSelectServerSceneObject : MonoBehaviour
{
	//기본 셋팅
	void Start () 
	{
        // UI 출력
        //UI 매니저 검사 및 생성
        fcSingleton<fcUIManager>.Instance.CreateSceneUI();

        //현재 씬을 SelectServer Scene으로
        fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.SS_SelectServer);
        fcSingleton<fcUIManager>.Instance.p_server_select_ui.InitList();

        //HeroView UI 로드
        fcSingleton<fcResourceManager>.Instance.LoadPrefabAndInstantiate(fcSingleton<fcDataManager>.Instance._other_data._main_ui_heroview);
    }
}
