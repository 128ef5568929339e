/*
 * Sets up the main scene on start. It shows the main loading UI and tears down stage state. It
 * then loads the hero view prefab, using the default one when no name is configured, hides it and
 * hooks it to scene changes. Finally it restarts the main music and loads the user's macros and
 * blocked names.
 */
using UnityEngine;

public class fcMainSceneObject : MonoBehaviour
{
	
	//기본 셋팅
	void Start () 
	{
        // UI 출력
        //UI 매니저 검사 및 생성
        fcSingleton<fcUIManager>.Instance.CreateSceneUI();
        //현재 씬을 Loding Scene 으로
        fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Loading);

        // Stage state from an earlier battle is torn down before the main scene builds its UI.
        fcSingleton<fcStageManager>.Instance.Destroy();

        //HeroView UI 로드 및 UI 관계 이벤트 추가
        if (string.IsNullOrEmpty(fcSingleton<fcDataManager>.Instance._other_data._main_ui_heroview) == false)
        {
            p_hero_view = fcSingleton<fcResourceManager>.Instance.LoadPrefabAndInstantiate(fcSingleton<fcDataManager>.Instance._other_data._main_ui_heroview).GetComponent<fcUIM_HeroView>();
        }
        else
        {
            p_hero_view = fcSingleton<fcResourceManager>.Instance.LoadPrefabAndInstantiate("UIR_HeroView_Default").GetComponent<fcUIM_HeroView>();
        }
        p_hero_view.gameObject.SetActive(false);
        // The hero view starts hidden, and its ChangeScene runs on each later UI scene change.
        fcSingleton<fcUIManager>.Instance.p_cb_change_scene += p_hero_view.ChangeScene;

        fcSingleton<fcSoundManager>.Instance.RemoveAll();
        fcSingleton<fcSoundManager>.Instance.PlayMainSound();

        fcSingleton<fcUserConfig>.Instance.FirstLoadMacro();
        fcSingleton<fcUserConfig>.Instance.LoadBlockName();
    }

    void Update()
    {
        
    }

	public fcUIM_HeroView p_hero_view;
}
