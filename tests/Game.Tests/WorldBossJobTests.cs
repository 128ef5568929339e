using System;
using UnityEngine;
using Xunit;

// Jobs of the world boss: its battle from the world boss screen, and the rank reward list.
public class WorldBossJobTests
{
    const string Stage = "UI_Root/Camera/UIM_Stage/";
    const string Part = Stage + "UIM_Stage_WorldBoss/UI_Left/Ani/";
    const string Battle = "UI_Root/Camera/UIB_Battle_Common/";

    static string Points(int value)
    {
        return fcGameText.Instance.GetText("GT_Point").Replace("{Value}", fcGameText.Instance.GetNumberComma(value));
    }

    static void OpenWorldBoss()
    {
        PartyJobTests.OpenTile("Btn_PVE", "GT_Mission_3000_Name");
        Play.Until(Part + "Btn_Enter");
        Host.Run(0.5f);
    }

    // Enter starts the battle with the boss of the player's step (step 1: 300 HP); the battle's
    // point label counts the damage done, the boss brought down ends the battle in the game's
    // world boss result, Finish leaves it for the world boss screen, which shows the server's record:
    // 300 points and step 2; its rank's reward is given once.
    [Fact]
    public void TheWorldBossIsFoughtFromEnterAndItsPointsAreRecorded()
    {
        PartyJobTests.ToMainMenu(PartyJobTests.Nick("Wf"));
        try
        {
            OpenWorldBoss();
            Play.Click(Part + "Btn_Enter");
            Play.Click("UI_Global/Camera/UIG_SelectSkill/UI_SelectSkill/Btn_OK");
            Play.Until("BattleSceneObject");
            Play.Until(Battle + "UIB_BattleUI_Right/NormalAttack");
            PartyJobTests.RunUntil(() => fcBattleManager.Instance.p_battle_room_state == fcE_BATTLEROOM_STATE.Run);
            fcCharacter boss = fcBattleManager.Instance.GetCharacter(101);
            Assert.True(boss.p_IsWorldBoss);
            Assert.Equal(3850, boss.p_data_character._key);
            Assert.Equal(1, fcBattleManager.Instance.p_worldboss_step);
            Assert.Contains("Point_Label \"" + Points(0) + "\"", Play.Screen(Battle + "WorldbossUI"));

            Play.Click(Battle + "UIB_BattleUI_Right/NormalAttack");
            PartyJobTests.RunUntil(() => boss.p_hp < 300);
            Assert.Contains("Point_Label \"" + Points(300 - boss.p_hp) + "\"", Play.Screen(Battle + "WorldbossUI"));
            for (int i = 0; i < 20 && fcBattleManager.Instance.p_battle_room_state != fcE_BATTLEROOM_STATE.GameClear; i++)
            {
                Play.Click(Battle + "UIB_BattleUI_Right/NormalAttack");
                Host.Run(0.5f);
            }
            Assert.Equal(fcE_BATTLEROOM_STATE.GameClear, fcBattleManager.Instance.p_battle_room_state);

            string result = Battle + "UIB_Battle_Worldboss/";
            Play.Until(result + "Btn_Finish");
            Assert.Contains("NewPoint_Value_Label \"" + Points(300) + "\"", Play.Screen(result + "MyPoint"));
            Play.Click(result + "Btn_Finish");
            // The game takes the player back to the world boss screen, which asks the server again.
            Play.Until("MainSceneObject");
            PartyJobTests.RunUntil(() => Play.Screen(Stage + "UIM_Stage_WorldBoss").Contains("Step_Label \"2\""));
            string screen = Play.Screen(Stage + "UIM_Stage_WorldBoss");
            Assert.Contains("WorldBossPoint_Label \"" + Points(300) + "\"", screen);
            Assert.Contains("Step_Label \"2\"", screen);

            // Get reward: the WorldBossRankingReward row of the player's rank (rank 1: 1,000 world
            // boss points, two of item 1001 and 100 carat; up to rank 10: 500, one 1002, 50); the
            // screen shows the points, then the game's own refusal of a second claim.
            int rank = fcPlayerInfo.Instance.p_worldboss_info._all_rank;
            Assert.InRange(rank, 1, 10);
            int carat = fcPlayerInfo.Instance.p_base_info.m_carat;
            Play.Click(Part + "Btn_GetReward");
            PartyJobTests.RunUntil(() => fcPlayerInfo.Instance.p_worldboss_info._is_get_rank_reward);
            PartyJobTests.RunUntil(() => fcPlayerInfo.Instance.p_base_info.m_carat == carat + (rank == 1 ? 100 : 50));
            Assert.Contains("ConquestPoint_Label \"" + (rank == 1 ? "1,000" : "500") + "\"", Play.Screen(Part.TrimEnd('/')));
            Play.Click(Part + "Btn_GetReward");
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            Assert.Contains(fcGameText.Instance.GetText("GT_Not_Get_Message"), Play.Screen(Play.MessageBox.TrimEnd('/')));
        }
        finally
        {
            PartyJobTests.Stop();
        }
    }

    // The reward list button opens the game's rank reward window with the rows of the data the
    // client reads (OtherDataList WorldBossRankingReward: rank, points, item, count, carat); Back
    // closes it.
    [Fact]
    public void TheRewardListShowsTheRankRewardsOfTheData()
    {
        PartyJobTests.ToMainMenu(PartyJobTests.Nick("Wl"));
        try
        {
            OpenWorldBoss();
            Play.Click(Part + "Btn_RewardInfo");
            string window = Part + "UIM_WorldBoss_RewardWindow/";
            Play.Until(window + "BG/ScrollView/Grid/UIM_WorldBoss_RewardItem");
            Host.Run(0.3f);
            string grid = Play.Screen(window + "BG/ScrollView/Grid");
            Assert.Equal(2, Commands.Find(window + "BG/ScrollView/Grid").transform.childCount);
            Assert.Contains("Rank_Label \"1\"", grid);
            Assert.Contains("Point_Label \"1,000\"", grid);
            Assert.Contains("Reward_Label \"" + fcGameText.Instance.GetText("GT_ITEM_NAME_1001") + " x2\"", grid);
            Assert.Contains("Carat_Label \"100\"", grid);
            Assert.Contains("Rank_Label \"10\"", grid);
            Assert.Contains("Reward_Label \"" + fcGameText.Instance.GetText("GT_ITEM_NAME_1002") + " x1\"", grid);

            Play.Click(window + "BG/Btn_back");
            Host.Run(1f);
            Assert.False(Commands.Find(window.TrimEnd('/')).activeSelf);
        }
        finally
        {
            PartyJobTests.Stop();
        }
    }
}
