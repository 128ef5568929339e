using UnityEngine;

public class fcBattleSceneObject : MonoBehaviour
{
    //기본 셋팅
    private void Start()
    {
        //UI 매니저 검사 및 생성
        fcSingleton<fcUIManager>.Instance.CreateSceneUI();
        //현재 씬을 Loding Scene 으로
        fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.B_Loading);
        // 혹시 모를 상태의 Global UI 들을 창을 닫아줍니다.
        fcSingleton<fcUIManager>.Instance.ClearGlobalUIWhenStartBattle();
    }

    //매 프레임마다 실행되는 함수
    private void Update()
    {
        //매니저 업데이트
        fcSingleton<fcBattleManager>.Instance.Update();
        // The stage manager update runs after the battle manager each frame.
        fcSingleton<fcStageManager>.Instance.Update();


        //살아 있을 때만 처리...
        if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_live == true && Camera.main != null)
        {
            //마우스 왼쪽 눌렀다가 뗐을 때(=클릭했을 때) 반응하는지 체크..
            if (fcMouseEvent.L_button_down == true)
            {
                
            }
            else
            {
                // Picking is handled on click (release), not while the left button is held.
                if (fcMouseEvent.L_button_click == true)
                {
                    // Button 을 처리한다... -------------------------------------
                    
                    {
                        // 왼쪽에서 어떠한 액션을 해야하는지 체크...
                        bool bLeftMouseBeProcessed = false;
                        //아이템이 드랍되지 않고...해당 필드에서 처리되지 않으면 이동이나 Npc에 관한 검사를 한다.
                        if (bLeftMouseBeProcessed == false)
                            fcSingleton<fcBattleManager>.Instance.ProcessPickingLeft(UnityEngine.Input.mousePosition);
                    }
                }
            }
        }

        //매니저
        fcSingleton<fcDropitemManager>.Instance.Update();
        fcSingleton<fcCutSceneManager>.Instance.Update();
    }

    /// <summary>
    /// Going to background opens the battle menu, except during the tutorial.
    /// </summary>
    private void OnApplicationPause(bool bPause)
    {
        // Tutorial 중이 아닌 경우에 global menu 를 오픈한다.
        if (bPause == true && fcSingleton<fcTutorialManager>.Instance.p_is_running == false)
        {
            fcGM_ShowBattleMenu message_doc = new fcGM_ShowBattleMenu();
            fcSingleton<fcGameMessageManager>.Instance.AddMessage(message_doc);
        }
    }
}
