/*
 * Battle tutorial: it pauses play and shows three messages in sequence. After the last one it
 * resumes play, clears _show_skip_button and enables polling. _Update then ends the tutorial once
 * the battle room reaches GameClear.
 */
using UnityEngine;

public class fcUItutorial_Mana_Desce : fcUITutorial
{
	bool _update;

	void Awake()
	{
		SetStartFunc(Desc, _Update);
	}

	void Event_Click(string name)
	{
	}

	void Desc()
	{
		p_full_bg.SetActive(false);
		AddMessage("GT_Tutorial_4_1", Desc1);

		SceneState(fcE_UI_TUTORIAL_STATE.Stop); //플레이 멈춤
	}

	void Desc1()
	{
		AddMessage("GT_Tutorial_4_2_1", Desc2);
	}

	void Desc2()
	{
		AddMessage("GT_Tutorial_4_2_2", ()=>
		{
			SceneState(fcE_UI_TUTORIAL_STATE.Start); //플레이 시작
			_show_skip_button = false;
			_update = true;
		});
	}

	void _Update()
	{
		if (_update == false)
			return ;

		if(fcSingleton<fcBattleManager>.Instance.p_battle_room_state == fcE_BATTLEROOM_STATE.GameClear)
		{
			EndTutorialReq();
			// Cleared so the end request is sent only once.
			_update = false;
		}
	}
}
