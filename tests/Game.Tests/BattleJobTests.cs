using System;
using UnityEngine;
using Xunit;

// Jobs of stages and battle: stage choice, the battle, its result and rewards.
public class BattleJobTests
{
    const string Stage = "UI_Root/Camera/UIM_Stage/";
    const string Battle = "UI_Root/Camera/UIB_Battle_Common/";

    // The stage screen starts the chosen mission (StartBattleAck → battle scene), the battle
    // loads the stage's characters, normal attacks bring the monsters down, the mission is
    // cleared, the result shows the reward and OK takes the player back to the main scene with
    // the mission's gold.
    [Fact]
    public void AStageBattleIsFoughtToItsResultAndTheRewardReachesThePlayer()
    {
        // Its own account (the servers' stand-in keeps its state in-process).
        Environment.SetEnvironmentVariable("STANDIN_ACCOUNT", "j13-battle");
        Play.Start();
        try
        {
            Play.ToMainMenu("J13Hero");
            Play.Click("UI_Root/Camera/UIM_Main/StartButton");
            Play.Click(Stage + "SV_WorldMap/WorldMap/Stage1/Enter_Stage1");
            Play.Click(Stage + "UI_Mission/UI/SV_Mission/Grid/MissionItem");
            Assert.Contains("StageTitle \"Forest Gate\"", Play.Screen(Stage + "UI_Stage_Normal"));
            Play.Click(Stage + "UI_Confirm/PopupAni/OKButton");
            Play.Click("UI_Global/Camera/UIG_SelectSkill/UI_SelectSkill/Btn_OK");
            Play.Until("BattleSceneObject");
            Assert.Equal(2001, (int)fcBattleManager.Instance._mission_data._key);

            Play.Until(Battle + "UIB_BattleUI_Right/NormalAttack");
            // The player's hero and the stage's two goblins.
            Assert.Equal(3, fcBattleManager.Instance.p_character_list.Count);

            for (int i = 0; i < 20 && fcBattleManager.Instance.p_battle_room_state != fcE_BATTLEROOM_STATE.GameClear; i++)
            {
                Play.Click(Battle + "UIB_BattleUI_Right/NormalAttack");
                Host.Run(0.5f);
            }
            Assert.Equal(fcE_BATTLEROOM_STATE.GameClear, fcBattleManager.Instance.p_battle_room_state);

            string result = Battle + "GameResult/UIB_RewardUI/";
            Play.Until(result + "UI/ClearButton/Type_1/BTN_Ok", 120f);
            Assert.Equal(500, fcPlayerInfo.Instance.p_drop_gold);
            // The result screen ignores a press within a second (real time) of the last one.
            System.Threading.Thread.Sleep(1100);
            Host.Run(5f);
            Play.Click(result + "UI/ClearButton/Type_1/BTN_Ok");

            Play.Until("MainSceneObject");
            Host.Run(2f);
            Assert.Equal(fcE_GAMESCENE_TYPE.MainScene, fcGameManager.Instance.p_eCurrentGameSceneType);
            Assert.Equal(500, fcPlayerInfo.Instance.p_base_info.m_gold);
            Assert.Contains("Label_Money \"500\"", Play.Screen("UI_Global/Camera/UIM_TitleBar"));
        }
        finally
        {
            // Signs out through the game's SDK class so the next launch signs in anew.
            fcJalvetixSDK.Logout_JalvetixSDK();
            GameRun.Stop();
            Environment.SetEnvironmentVariable("STANDIN_ACCOUNT", null);
        }
    }
}
