using System;
using UnityEngine;
using Xunit;

// Jobs of stages and battle: stage choice, the battle, its result, skip and the training zone.
public class BattleJobTests
{
    const string Stage = "UI_Root/Camera/UIM_Stage/";

    // Main menu → world map → stage 1 → its mission → confirm → skill deck OK: StartBattleReq,
    // and the server's StartBattleAck takes the game into the battle scene with that mission.
    [Fact]
    public void AMissionChosenOnTheStageScreenStartsItsBattle()
    {
        Play.Start();
        try
        {
            Play.ToMainMenu();
            Play.Click("UI_Root/Camera/UIM_Main/StartButton");
            Play.Click(Stage + "SV_WorldMap/WorldMap/Stage1/Enter_Stage1");
            Play.Click(Stage + "UI_Mission/UI/SV_Mission/Grid/MissionItem");
            Assert.Contains("StageTitle \"Forest Gate\"", Play.Screen(Stage + "UI_Stage_Normal"));
            Play.Click(Stage + "UI_Confirm/PopupAni/OKButton");
            Play.Click("UI_Global/Camera/UIG_SelectSkill/UI_SelectSkill/Btn_OK");
            Play.Until("BattleSceneObject");

            Assert.Equal(fcE_GAMESCENE_TYPE.BattleScene, fcGameManager.Instance.p_eCurrentGameSceneType);
            Assert.Equal(2001, (int)fcBattleManager.Instance._mission_data._key);
            Assert.Equal(1, fcBattleManager.Instance.p_current_sector_index);
        }
        finally
        {
            GameRun.Stop();
        }
    }
}
