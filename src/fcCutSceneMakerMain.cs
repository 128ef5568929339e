using UnityEngine;

//컷씬 메이커 실행 시 리소스를 준비하는 녀석
public class fcCutSceneMakerMain : MonoBehaviour
{
    void Awake()
    {
        //리소스 매니저 초기화 후 시작 번들 로드
        fcSingleton<fcResourceManager>.Instance.Init();
        // The resource manager must be initialised before the start bundles are loaded.
        fcSingleton<fcResourceManager>.Instance.LoadStartBundles();
    }
}
