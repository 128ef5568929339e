using GameServer;
using UnityEngine;
using Xunit;

// Jobs around the stages: stamina, skipping a cleared mission, the training zone.
public class StagesJobTests
{
    const string Main = "UI_Root/Camera/UIM_Main/";
    const string Stage = "UI_Root/Camera/UIM_Stage/";
    const string Skip = Stage + "UI_Confirm/PopupAni/Skip/";

    // A button of the game's sends its click after a short delay (fcUIEventButton).
    static void Click(string path)
    {
        Play.Click(path);
        Host.Run(0.3f);
    }

    // A run of this test's own account (STANDIN_ACCOUNT) from the start to the main menu.
    static void Begin(string nickname)
    {
        ItemsJobTests.Start("stages-" + System.Guid.NewGuid().ToString("N"));
        Play.ToMainMenu(nickname);
    }

    // A new player whose hero the operator raised to level 60, where every part of the world map is open.
    static void BeginAtLevel60(string nickname)
    {
        Begin(nickname);
        ItemsJobTests.Admin("@hlevel 60");
        ItemsJobTests.RunUntil(() => fcPlayerInfo.Instance.m_PlayerHero.p_level == 60, "a level-60 hero");
    }

    // The game server sends the stamina of each type at entry: a new player has the full normal
    // stamina of the data (60), which the title bar shows.
    [Fact]
    public void ANewPlayerEntersWithFullStamina()
    {
        try
        {
            Begin("Stamina1");
            PartyJobTests.RunUntil(() => Play.Screen("UI_Global/Camera/UIM_TitleBar").Contains("Label_Stamina \"60/60\""));
            Assert.Equal(60, fcSingleton<fcPlayerInfo>.Instance.p_base_info._stamina[(int)fcE_STAMINA_TYPE.Normal]);
            Assert.Contains("Label_Stamina \"60/60\"", Play.Screen("UI_Global/Camera/UIM_TitleBar"));
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    // Stage 1 lists two normal missions; the second (2002, three goblins) opens once the first is
    // cleared and is played from the list to its clear and its gold.
    [Fact]
    public void TheSecondNormalMissionOpensOnceTheFirstIsClearedAndIsPlayed()
    {
        const string Battle = "UI_Root/Camera/UIB_Battle_Common/";
        const string second = Stage + "UI_Mission/UI/SV_Mission/Grid/MissionItem[1]";
        try
        {
            Begin("Second1");
            Click(Main + "StartButton");
            Click(Stage + "SV_WorldMap/WorldMap/Stage1/Enter_Stage1");
            // Locked: the row hides its name.
            Assert.DoesNotContain("Label", Play.Screen(second));
            Click("UI_Global/Camera/UIM_TitleBar/Btn_Home");

            BattleJobTests.ClearFirstMission();
            BattleJobTests.LeaveResult();
            Click(second);
            Assert.Contains("StageTitle \"" + fcGameText.Instance.GetText("GT_Mission_Name_2002") + "\"", Play.Screen(Stage + "UI_Stage_Normal"));
            Click(Stage + "UI_Confirm/PopupAni/OKButton");
            Play.Click("UI_Global/Camera/UIG_SelectSkill/UI_SelectSkill/Btn_OK");
            Play.Until(Battle + "UIB_BattleUI_Right/NormalAttack");
            Assert.Equal(2002, (int)fcBattleManager.Instance._mission_data._key);
            for (int i = 0; i < 40 && fcBattleManager.Instance.p_battle_room_state != fcE_BATTLEROOM_STATE.GameClear; i++)
            {
                Play.Click(Battle + "UIB_BattleUI_Right/NormalAttack");
                Host.Run(0.5f);
            }
            Play.Until(Battle + "GameResult/UIB_RewardUI/UI/ClearButton/Type_1/BTN_Ok", 120f);
            Assert.Equal(700, fcPlayerInfo.Instance.p_drop_gold);
            Assert.True(fcBattleRecordManager.Instance.IsMissionClear(2002));
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    // Mission 2001 cleared in play (grade S within its SGradeTime), skip tickets from the operator's
    // item command, and back to the main menu.
    static GameServer.Player Cleared(string name, uint tickets)
    {
        BattleJobTests.ClearFirstMission();
        BattleJobTests.LeaveResult();
        if (tickets > 0)
            ItemsJobTests.Admin("@item 2501 " + tickets);
        for (int i = 0; i < 500 && fcSingleton<fcPlayerInfo>.Instance.FindItemCount(fcE_ITEM_GAMEPOINT_TYPE.Skip) != tickets; i++)
            Host.Run(EngineHost.FrameStep);
        Click("UI_Global/Camera/UIM_TitleBar/Btn_Home");
        return GameState.Instance.PlayerByName(name);
    }

    static void ToMission()
    {
        Play.Click(Main + "StartButton");
        Play.Click(Stage + "SV_WorldMap/WorldMap/Stage1/Enter_Stage1");
        Play.Click(Stage + "UI_Mission/UI/SV_Mission/Grid/MissionItem");
        Play.Until(Skip + "Btn_SkipTicket");
    }

    // The clear's grade comes with the clear (UpdatePlayerBattleRecordGradeAck): in the same session
    // the skip of the cleared mission uses a ticket and brings the mission's gold (with the gold
    // event's), and the result screen shows it.
    [Fact]
    public void AMissionClearedInThisSessionIsSkippedWithATicket()
    {
        try
        {
            Begin("Skip1");
            GameServer.Player player = Cleared("Skip1", 3);
            Assert.Equal(fcE_MISSION_CLEAR_GRADE.S, fcSingleton<fcBattleRecordManager>.Instance.GetMissionGrade(2001));
            Assert.Equal(3, fcSingleton<fcPlayerInfo>.Instance.FindItemCount(fcE_ITEM_GAMEPOINT_TYPE.Skip));

            ToMission();
            Assert.Contains("CountLabel \"3\"", Play.Screen(Skip.TrimEnd('/')));
            Click(Skip + "Btn_SkipTicket");
            Play.Until(Stage + "Center/UIB_RewardUI/UI/ClearButton");
            PartyJobTests.RunUntil(() => fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold == 750 + 750 && fcSingleton<fcPlayerInfo>.Instance.FindItemCount(fcE_ITEM_GAMEPOINT_TYPE.Skip) == 2);

            Assert.Equal(500, fcSingleton<fcPlayerInfo>.Instance.p_drop_gold);
            Assert.Equal(750 + 750, fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold);
            Assert.Equal(2, fcSingleton<fcPlayerInfo>.Instance.FindItemCount(fcE_ITEM_GAMEPOINT_TYPE.Skip));
            lock (GameState.Instance.Sync)
                Assert.Equal(2u, player.Items.Find(i => i.Key == 2501).StackCount);
            // The clear and the skip count in the mission's plays (its ClearCountGroupKey).
            string plays = "Count \"" + fcGameText.Instance.GetText("GT_Mission_Count").Replace("{c}", "8").Replace("{m}", "10");
            ItemsJobTests.RunUntil(() => Play.Screen(Stage + "Mission_Info").Contains(plays), "8 of 10 plays left");
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    // The series skip runs as many skips as the tickets allow (at most 10), one request each, from
    // VIP level 1 (its SkipCardUse10 right; below, the game refuses with its message); the result
    // lists each run and adds up the gold.
    [Fact]
    public void AClearedMissionIsSkippedOnceForEachTicket()
    {
        try
        {
            Begin("Skip3");
            GameServer.Player player = Cleared("Skip3", 3);

            ToMission();
            Click(Skip + "Btn_Skip10Ticket");
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            Assert.Contains("VIP1及以上可以扫荡10次。", Play.Screen(Play.MessageBox.TrimEnd('/')));
            Click(Play.MessageBox + "Buttons/CenterButton");
            ItemsJobTests.Admin("@vip 1");
            ItemsJobTests.RunUntil(() => fcSingleton<fcPlayerInfo>.Instance.p_base_info._vip == 1, "VIP level 1");
            Assert.Contains("Label \"" + fcGameText.Instance.GetText("GT_Skip_Mission_10").Replace("{0}", "3") + "\"", Play.Screen(Skip + "Btn_Skip10Ticket"));
            Click(Skip + "Btn_Skip10Ticket");
            const string result = Stage + "Center/UIM_SkipResult/";
            Play.Until(result + "Btn_Close", 30f);
            for (int i = 0; i < 500 && !Play.Screen(result + "Value_Gold").Contains("2,250"); i++)
                Host.Run(EngineHost.FrameStep);

            Assert.Equal(3, Commands.Find(result + "ScrollView/Grid").transform.childCount);
            Assert.Contains("Value_Gold \"2,250\"", Play.Screen(result.TrimEnd('/')));
            Assert.Equal(750 + 2250, fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold);
            Assert.Equal(0, fcSingleton<fcPlayerInfo>.Instance.FindItemCount(fcE_ITEM_GAMEPOINT_TYPE.Skip));
            lock (GameState.Instance.Sync)
                Assert.Null(player.Items.Find(i => i.Key == 2501));
            Click(result + "Btn_Close");
            Assert.False(Commands.Find(result.TrimEnd('/')).activeSelf);
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    // The skip's ticket popup buys tickets with carats (PurchaseSkipCost 10 each).
    [Fact]
    public void SkipTicketsAreBoughtWithCarats()
    {
        try
        {
            Begin("Skip4");
            GameServer.Player player = Cleared("Skip4", 0);
            ItemsJobTests.Admin("@carat 50");

            ToMission();
            Click(Skip + "SkipInfo");
            const string popup = Stage + "Center/UIM_BuySkipPopup/UI/";
            Play.Until(popup + "BTN_Ok");
            Assert.Contains("Count_Label \"10\"", Play.Screen(popup + "Table"));
            Click(popup + "Btn_Up");
            Assert.Contains("Count_Label \"20\"", Play.Screen(popup + "Table"));
            Click(popup + "BTN_Ok");
            PartyJobTests.RunUntil(() => Play.Screen(Skip.TrimEnd('/')).Contains("CountLabel \"2\""));

            Assert.Equal(2, fcSingleton<fcPlayerInfo>.Instance.FindItemCount(fcE_ITEM_GAMEPOINT_TYPE.Skip));
            Assert.Equal(30, fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_carat);
            Assert.Contains("CountLabel \"2\"", Play.Screen(Skip.TrimEnd('/')));
            lock (GameState.Instance.Sync)
                Assert.Equal(30, player.CaratReward);
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    // Without a ticket the game's own check offers to pay in carats; with too few carats the
    // purchase popup refuses (and offers the carat shop), and nothing is sent.
    [Fact]
    public void ASkipWithoutTicketsIsRefused()
    {
        try
        {
            Begin("Skip2");
            GameServer.Player player = Cleared("Skip2", 0);

            ToMission();
            Click(Skip + "Btn_SkipTicket");
            const string purchase = "UI_Global/Camera/UIG_Purchase/PurchaseWindow/BG/";
            Play.Until(purchase + "Btn_Ok");
            Assert.Contains("Contents_Label \"" + fcGameText.Instance.GetText("GT_Not_Enough_Skip") + "\"", Play.Screen(purchase.TrimEnd('/')));
            Click(purchase + "Btn_Ok");
            Play.Until(Play.MessageBox + "Buttons");
            Assert.Contains(fcGameText.Instance.GetText("GT_Shop_Message"), Play.Screen(Play.MessageBox.TrimEnd('/')));
            Host.Run(1f);
            Assert.Equal(750, fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold);
            lock (GameState.Instance.Sync)
                Assert.Equal(750, player.GoldReward);
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    // The world map's other parts: each opens from its row of the list (its part of the stage
    // screen) and starts its battle (StartBattleReq), which the hero clears; a clear of the daily
    // dungeon counts in its group's plays, and an endless floor opens the next.
    [Fact]
    public void EachStagePartOpensFromItsRowAndStartsItsBattle()
    {
        const string Battle = "UI_Root/Camera/UIB_Battle_Common/";
        try
        {
            BeginAtLevel60("Parts1");
            string[][] parts = {
                new[] { "DailyDungeon", "MissionItem", "UIM_DailyDungeon", "2101" },
                new[] { "SingleDungeon", "SingleDungeonItem[5]", "UIM_Stage_SingleDungeon", "5001" },
                new[] { "Goblin", "MissionItem", "UIM_Stage_GoblinDungeon", "2901" },
                new[] { "PVP", "MissionItem[1]", "UIM_Stage_BattleZone", "2401" },
                new[] { "Crack", "MissionItem", "UI_Stage_Normal", "2801" } };
            foreach (string[] part in parts)
            {
                Play.Click(Main + "StartButton");
                Click(Stage + "SV_WorldMap/WorldMap/" + part[0]);
                Click(Stage + "UI_Mission/UI/SV_Mission/Grid/" + part[1]);
                Play.Until(Stage + part[2]);
                Click(Stage + "UI_Confirm/PopupAni/OKButton");
                Play.Click("UI_Global/Camera/UIG_SelectSkill/UI_SelectSkill/Btn_OK");
                Play.Until("BattleSceneObject");
                Assert.Equal(int.Parse(part[3]), (int)fcBattleManager.Instance._mission_data._key);
                for (int i = 0; i < 40 && fcBattleManager.Instance.p_battle_room_state != fcE_BATTLEROOM_STATE.GameClear; i++)
                {
                    Play.Click(Battle + "UIB_BattleUI_Right/NormalAttack");
                    Host.Run(0.5f);
                }
                Play.Until(Battle + "GameResult/UIB_RewardUI/UI/ClearButton/Type_1/BTN_Ok", 120f);
                BattleJobTests.LeaveResult();
                Play.Until(Stage + part[2]);
                Click("UI_Global/Camera/UIM_TitleBar/Btn_Home");
            }
            Assert.Equal(2, fcBattleRecordManager.Instance.GetMissionPlayableCount(2101));
            Assert.Equal(1, fcPlayerInfo.Instance.p_endless_dungeon_step);
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    // The daily trial's three plays (its result's Again twice) used up: back on the stage screen
    // its row shows 0 plays left, and its entry is refused with the game's message.
    [Fact]
    public void TheDailyTrialWithItsPlaysUsedUpIsRefused()
    {
        const string again = "UI_Root/Camera/UIB_Battle_Common/GameResult/UIB_RewardUI/UI/ClearButton/Type_1/BTN_Again";
        try
        {
            BeginAtLevel60("Daily1");
            Play.Click(Main + "StartButton");
            Click(Stage + "SV_WorldMap/WorldMap/DailyDungeon");
            Click(Stage + "UI_Mission/UI/SV_Mission/Grid/MissionItem");
            Click(Stage + "UI_Confirm/PopupAni/OKButton");
            Play.Click("UI_Global/Camera/UIG_SelectSkill/UI_SelectSkill/Btn_OK");
            // The hero fights in auto (kept on since tutorial 1).
            for (int play = 1; play < 3; play++)
            {
                Play.Until(again, 120f);
                System.Threading.Thread.Sleep(1100);
                Host.Run(5f);
                Play.Click(again);
                PartyJobTests.RunUntil(() => fcBattleManager.Instance.p_battle_room_state == fcE_BATTLEROOM_STATE.Run);
            }
            Play.Until(again, 120f);
            BattleJobTests.LeaveResult();
            string plays = "Count \"" + fcGameText.Instance.GetText("GT_Mission_Count").Replace("{c}", "[ff0000]0[-]").Replace("{m}", "3");
            ItemsJobTests.RunUntil(() => Play.Screen(Stage + "Mission_Info").Contains(plays), "0 of 3 plays left");

            Click(Stage + "UI_Mission/UI/SV_Mission/Grid/MissionItem");
            Click(Stage + "UI_Confirm/PopupAni/OKButton");
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            Assert.Contains("Message \"" + fcGameText.Instance.GetText("GT_Max_Over_Play_Count") + "\"", Play.Screen(Play.MessageBox.TrimEnd('/')));
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    // The PVP list's training zone: its screen and confirm start the session (StartBattleReq →
    // the battle scene); the server makes the player the host in the red team, the host's
    // settings add a monster (AddMonsterTrainingzoneReq) and apply the teams and the kill score
    // (SetTrainingzoneHeroInfoReq); the monsters the hero brings down count for its team up to that
    // score, which wins the session (no mission clear).
    [Fact]
    public void TheTrainingZoneSessionStartsWithThePlayerAsHost()
    {
        const string Battle = "UI_Root/Camera/UIB_Battle_Common/";
        try
        {
            Begin("Train1");
            Play.Click(Main + "StartButton");
            Play.Click(Stage + "SV_WorldMap/WorldMap/PVP");
            string grid = Stage + "UI_Mission/UI/SV_Mission/Grid";
            Play.Until(grid + "/MissionItem");
            GameObject item = null;
            foreach (Transform child in Commands.Find(grid).transform)
                if (child.GetComponent<fcUIM_Mission_Item>().p_info.mi._key == 2500)
                    item = child.gameObject;
            Play.Click(Play.PathOf(item.transform));
            Host.Run(0.3f);
            Assert.Contains("PVPTitle \"" + fcGameText.Instance.GetText("GT_Mission_2500_Name") + "\"", Play.Screen(Stage + "UIM_Stage_TrainingZone"));
            Play.Click(Stage + "UI_Confirm/PopupAni/OKButton");
            Play.Click("UI_Global/Camera/UIG_SelectSkill/UI_SelectSkill/Btn_OK");
            Play.Until("BattleSceneObject");
            Assert.Equal(2500, (int)fcBattleManager.Instance._mission_data._key);

            Play.Until(Battle + "UIB_BattleUI_Right/BTN_Invite");
            Assert.True(fcSingleton<fcTrainingzoneManager>.Instance.p_is_host);
            Assert.Equal(10, fcPlayerInfo.Instance.m_PlayerHero.p_team_id);

            // The settings list the host; the monster popup's next entry adds that monster.
            Click(Battle + "UIB_BattleUI_Right/BTN_Invite");
            string settings = Battle + "UIB_PracticeModeSetting/";
            Play.Until(settings + "ScrollView/Grid/PracticeModePlayerInfo_Item");
            Assert.Contains("Name_Label \"Lv.1 ", Play.Screen(settings + "ScrollView"));
            Click(settings + "BTN_AIInvite/BTN_AIInvite");
            PartyJobTests.RunUntil(() => fcBattleManager.Instance.p_character_list.Count == 2);
            Assert.Equal(2, fcBattleManager.Instance.p_character_list.Count);

            // Apply: the host goes to the blue team, the kill score's next entry (3) starts the scores anew.
            Click(Battle + "UIB_BattleUI_Right/BTN_Invite");
            Click(settings + "ScrollView/Grid/PracticeModePlayerInfo_Item/TeamSettingMenu1/Btn_Select");
            Click(settings + "BTN_BattleType/BTN_BattleType");
            Click(settings + "BTN_OK");
            PartyJobTests.RunUntil(() => fcPlayerInfo.Instance.m_PlayerHero.p_team_id == 11);
            Assert.Equal(11, fcPlayerInfo.Instance.m_PlayerHero.p_team_id);
            string score = Battle + "TotlaKillCount/TotlaKillCount/";
            Assert.Contains("BlueKillLabel \"0\"", Play.Screen(score.TrimEnd('/')));

            // Three more monsters; the hero (attacking on the battle's clock since tutorial 1's auto) brings them down.
            for (int i = 0; i < 3; i++)
            {
                Click(Battle + "UIB_BattleUI_Right/BTN_Invite");
                Click(settings + "BTN_AIInvite/BTN_AIInvite");
            }
            PartyJobTests.RunUntil(() => Commands.Find(score + "BlueKillLabel").GetComponent<UILabel>().text == "3");
            Assert.Equal("0", Commands.Find(score + "RedKillLabel").GetComponent<UILabel>().text);
            Assert.Equal("Win", Commands.Find(Battle + "BattleState/VictoryUI/VictoryUI/ResultIcon").GetComponent<UISprite>().spriteName);
            Assert.False(fcUIManager.Instance.p_battle_ui.IsActiveResultUI());
            PartyJobTests.RunUntil(() => !Commands.Find(Battle + "BattleState/VictoryUI").activeInHierarchy);

            // Applied again, a new round: its third kill is shown and wins too.
            Click(Battle + "UIB_BattleUI_Right/BTN_Invite");
            Click(settings + "BTN_OK");
            PartyJobTests.RunUntil(() => Commands.Find(score + "BlueKillLabel").GetComponent<UILabel>().text == "0");
            for (int i = 0; i < 3; i++)
            {
                Click(Battle + "UIB_BattleUI_Right/BTN_Invite");
                Click(settings + "BTN_AIInvite/BTN_AIInvite");
            }
            PartyJobTests.RunUntil(() => Commands.Find(score + "BlueKillLabel").GetComponent<UILabel>().text == "3");
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }
}
