/*
 * Drives whole menu flows end to end. Each test begins a run on a fresh account and reaches the
 * main menu, then clicks UI objects by their scene paths and advances Host time. It asserts both
 * on the client's singletons and on the GameServer.GameState player records. Where a server reply
 * is awaited, the tests poll frame by frame up to a bound (500 or 2000 steps) and then assert, so
 * a reply that never comes fails as an assertion. Every test calls ItemsJobTests.Stop in a finally
 * block so the next test starts from a stopped run.
 */
using UnityEngine;
using Xunit;

// Jobs of the menus: options, account, quests, profile, events, tutorial, coupon, admin.
public class QuestsJobTests
{
    /// <summary>
    /// Scene path prefixes shared by the tests; Option and Main end in a slash so child names can
    /// be appended directly.
    /// </summary>
    const string Option = "UI_Root/Camera/UIM_Option/";
    const string Main = "UI_Root/Camera/UIM_Main/";
    const string Tutorial = "UI_Global/Camera/UIT_Local_Change";

    // A button of the game's sends its click after a short delay (fcUIEventButton).
    static void Click(string path)
    {
        Play.Click(path);
        // The 0.3 seconds lets the delayed click be handled before the caller's next step reads
        // the screen or state.
        Host.Run(0.3f);
    }

    // A run of this test's own account (STANDIN_ACCOUNT) from the start to the main menu.
    static void Begin(string nickname)
    {
        // The GUID in "N" form (32 hex digits, no hyphens) makes the run's name unique for each
        // call, so repeated or parallel tests never reuse an account.
        ItemsJobTests.Start("quests-" + System.Guid.NewGuid().ToString("N"));
        // The nickname is what tests later pass to PlayerByName to find the server-side player.
        Play.ToMainMenu(nickname);
    }

    [Fact]
    public void OptionsSetQualityAndSoundAndTheLanguageDownloadsItsTexts()
    {
        try
        {
            Begin("Opt1");
            Play.Click("UI_Global/Camera/UIM_TitleBar/Btn_Option");

            Play.Click(Option + "GameQuality");
            Click(Option + "Option_GameQuality/Btn_Quality_Low");
            Assert.Equal(fcE_GRAPHIC_QUALITY_MODE.Low, fcSingleton<fcUserConfig>.Instance._option_info._game_quality_mode);
            // Choosing Low quality is also expected to turn the sleep option off.
            Assert.True(fcSingleton<fcUserConfig>.Instance._option_info._game_quality_use_sleep == false);

            Play.Click(Option + "Sound");
            Play.Click(Option + "Option_Sound/MuteToggle");
            Assert.True(fcSingleton<fcUserConfig>.Instance._option_info._sound_mute);
            // The toggle's on state must show both in the config and in the rendered screen text.
            Assert.Contains("MuteToggle [on]", Play.Screen(Option + "Option_Sound"));

            // The screen hides its language tab; the part is opened as the tab would open it.
            fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Option, (int)fcE_UI_PART.Language);
            Assert.Equal("设置", fcGameText.Instance.GetText("GT_Option"));
            Play.Click(Option + "Option_Language/Option_ScrollView/Grid/Option_Item/ToggleBox");
            Play.Click(Play.MessageBox + "Buttons/OKButton");
            // The language download can take many frames, so the wait is bounded at 2000 steps
            // rather than a fixed delay.
            for (int i = 0; i < 2000 && fcSingleton<fcUserConfig>.Instance._option_info._language != fcE_LANGUAGE_TYPE.ENG; i++)
                Host.Run(EngineHost.FrameStep);
            Assert.Equal(fcE_LANGUAGE_TYPE.ENG, minoNiaerviceType.LANGUAGE_TYPE);
            Assert.Equal("Options", fcGameText.Instance.GetText("GT_Option"));
            // Checks that the open option screen's title label was refreshed, not only the text
            // table.
            Assert.Contains("Title_Label \"Options\"", Play.Screen("UI_Root/Camera/UIM_Option"));

            // Leaving saves the options and returns to the main menu.
            Play.Click(Option + "BlackBG");
            Play.Until(Main + "StartButton");
        }
        finally
        {
            ItemsJobTests.Stop();
            // LANGUAGE_TYPE is static, so it is put back to CHN for the tests that follow.
            minoNiaerviceType.LANGUAGE_TYPE = fcE_LANGUAGE_TYPE.CHN;
        }
    }

    [Fact]
    public void LogoutReturnsToTheLoginSceneWithoutSavedCredentials()
    {
        try
        {
            Begin("Out1");
            string account = null;
            Assert.True(fcGameConfig.Get("Account", ref account));
            Click(Main + "CharacterInfo/Btn_PlayerInfo");
            Click(Main + "Tween_PlayerInfo/PlayerInfo/Btn_Logout");
            Play.Click(Play.MessageBox + "Buttons/OKButton");
            Play.Until("UI_Root/Camera/UIL_JalvetixLogin");
            Assert.Equal(fcE_GAMESCENE_TYPE.LoginScene, fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType);
            Assert.False(fcGameConfig.Get("Account", ref account));
            // Logging out also zeroes the player's auth credentials.
            Assert.Equal(0, fcSingleton<fcPlayerInfo>.Instance.p_auth_credentials);
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    [Fact]
    public void QuestListShowsTheQuestsAndADoneQuestGivesItsReward()
    {
        try
        {
            Begin("Quest1");
            // What the player did: one normal mission cleared, one random box (of three) opened.
            BattleJobTests.ClearFirstMission();
            BattleJobTests.LeaveResult();
            Click("UI_Global/Camera/UIM_TitleBar/Btn_Home");
            OpenPouch();
            int gold = fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold;

            Click(Main + "Btn_Achievement");
            const string grid = "UI_Root/Camera/UIM_Quest/ScrollView/Grid";
            Play.Until(grid + "/Quest_Item");
            // Progress 1/3 matches the one box opened out of three, and the test waits for that
            // row before reading the list.
            PartyJobTests.RunUntil(() => Play.Screen(grid).Contains("ProgressLabel \"1/3\""));
            string list = Play.Screen(grid);
            // The title text is the game text with {Value} set to 1.
            Assert.Contains("Title_Label \"" + fcGameText.Instance.GetText("GT_Quest_6001").Replace("{Value}", "1") + "\"", list);
            Assert.Contains("ProgressLabel \"1/3\"", list);
            // The grid holds three quest rows.
            Assert.Equal(3, Commands.Find(grid).transform.childCount);

            // The done quest comes first and can be taken; the other is still in progress.
            Assert.Contains("Label \"" + fcGameText.Instance.GetText("GT_Playing") + "\"", list);
            Click(grid + "/Quest_Item/Btn_GetReward");
            // reward_step moves from 0 to 1 once the server accepts the claim.
            for (int i = 0; i < 500 && fcSingleton<fcQuestManager>.Instance.p_quest_list[fcE_QUEST_TYPE.NormalMissionClear].reward_step == 0; i++)
                Host.Run(EngineHost.FrameStep);
            Assert.Equal(1, fcSingleton<fcQuestManager>.Instance.p_quest_list[fcE_QUEST_TYPE.NormalMissionClear].reward_step);
            // The NormalMissionClear quest's reward is 500 gold.
            Assert.Equal(gold + 500, fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold);

            // The day's stamina row (DailyStaminaTime: all day, 30) is taken once.
            Click(Play.PathOf(fcUIManager.Instance.p_quest_ui.p_scr.p_daily_stamina.transform) + "/Btn_GetReward");
            // 90 is the normal stamina expected once the row's 30 has been added.
            for (int i = 0; i < 500 && fcSingleton<fcPlayerInfo>.Instance.p_base_info._stamina[(int)fcE_STAMINA_TYPE.Normal] != 90; i++)
                Host.Run(EngineHost.FrameStep);
            Assert.Equal(90, fcSingleton<fcPlayerInfo>.Instance.p_base_info._stamina[(int)fcE_STAMINA_TYPE.Normal]);
            // The daily stamina data is cleared once it has been taken.
            Assert.Null(fcSingleton<fcPlayerInfo>.Instance.p_daily_stamina_data);
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    // A gold pouch (a random box) from the operator's item command, used from the hero's inventory;
    // back to the main menu.
    static void OpenPouch()
    {
        // Item 1010 is the gold pouch; InvenCell finds its inventory cell by that number.
        ItemsJobTests.Admin("@item 1010");
        Click(Main + "Btn_Hero");
        const string inven = "UI_Root/Camera/UIM_HeroInfo_Scene_Equip/UIM_HeroInfo_View_Base/Control_Pos/Center_View/UIM_HeroInfo_View_Inven/";
        Click(ItemsJobTests.InvenCell(inven + "ScrollView_Inven/", 1010));
        // The long action button of the item popup opens the pouch, and the reward popup it brings
        // up is closed next.
        Click(inven + "UIM_Popup_ItemInfo/Btn_Action_Long");
        Click("UI_Global/Camera/UIG_RewardPopup/UI/Btn_OK");
        Click("UI_Global/Camera/UIM_TitleBar/Btn_Home");
        Play.Until(Main + "StartButton");
    }

    // A reinforce counts for the chained quest "reinforce once" (ItemReinforce): the main menu shows
    // it 1/1 and its reward (100 gold) is taken on the chained quests' screen.
    [Fact]
    public void TheReinforceQuestIsDoneByAReinforceAndGivesItsReward()
    {
        try
        {
            Begin("Quest2");
            // The chained quest's main menu line is the quest text, then a literal backslash-n,
            // then 0/1, as the screen dump renders it.
            Assert.Contains("SimpleContents_Label \"" + fcGameText.Instance.GetText("GT_Quest_ItemReinforce") + "\\n0/1\"", Play.Screen(Main + "QuestInfo"));
            // The Knight Blade once, for its two stones and 100 gold (from the operator).
            ItemsJobTests.Admin("@gold 100");
            const string smithing = "UI_Root/Camera/UIM_HeroInfo_Scene_Smithing/";
            Click(Main + "Btn_Hero");
            Click("UI_Root/Camera/UIM_HeroInfo_Scene_Equip/UIM_HeroInfo_View_Base/Btn_Smithing");
            Click(smithing + "UIM_HeroInfo_View_Menu/Tab_Equip/Btn_Reinforce");
            Click(ItemsJobTests.InvenCell(smithing + "UIM_HeroInfo_View_Base/Control_Pos/Center_View/UIM_HeroInfo_View_Inven/ScrollView_Inven/", 1006));
            Click(smithing + "UIM_Popup_ItemInfo/Btn_Action_Long");
            Click(smithing + "UIM_HeroInfo_View_Base/Control_Pos/Center_View/UIM_HeroInfo_View_Smithing_Reinforce/Btn_Process");
            ItemsJobTests.RunUntil(() => fcPlayerInfo.Instance.p_inven_item_manamger.FindItem(1006).p_reinforce_level == 1, "+1");
            // Clicking the talk box background dismisses it so the title bar can be reached.
            Click("UI_Global/Camera/UIG_TalkBox/CollisionBG");
            Click("UI_Global/Camera/UIM_TitleBar/Btn_Home");
            ItemsJobTests.RunUntil(() => Play.Screen(Main + "QuestInfo").Contains("\\n1/1"), "the quest at 1/1");

            const string quest = "UI_Root/Camera/UIM_ContinuityQuest/ScrollView/Grid/UIG_ContinuityQuest_Item/";
            Click(Main + "QuestInfo/Btn_ContinuityQuest");
            Play.Until(quest + "Btn_GetReward");
            Assert.Contains("Complete_Label \"1/1\"", Play.Screen(quest.TrimEnd('/')));
            Click(quest + "Btn_GetReward");
            // The command's 100 gold is spent on the reinforce, so a balance of 100 here has to
            // come from the quest reward.
            ItemsJobTests.RunUntil(() => fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold == 100, "the reward's 100 gold");
            // The server-side record of quest 1 must show reward step 1 as well.
            Assert.Equal(1, GameServer.GameState.Instance.PlayerByName("Quest2").Quests[1].RewardStep);
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    [Fact]
    public void ContinuityQuestScreenShowsTheCurrentQuestAndHomeLeavesIt()
    {
        try
        {
            Begin("Chain1");
            Click(Main + "QuestInfo/Btn_ContinuityQuest");
            const string row = "UI_Root/Camera/UIM_ContinuityQuest/ScrollView/Grid/UIG_ContinuityQuest_Item";
            // The first quest of the chain (reinforce an item once), not yet done.
            PartyJobTests.RunUntil(() => Play.Screen(row).Contains("Complete_Label \"0/1\""));
            string quest = Play.Screen(row);
            Assert.Contains("Title_Label \"" + fcGameText.Instance.GetText("GT_Quest_ItemReinforce").Replace("{Value}", "1") + "\"", quest);
            Assert.Contains("Complete_Label \"0/1\"", quest);
            Assert.Contains("Label \"" + fcGameText.Instance.GetText("GT_Playing") + "\"", quest);

            Play.Click("UI_Global/Camera/UIM_TitleBar/Btn_Home");
            Play.Until(Main + "StartButton");
            // Home must deactivate the continuity screen, not only show the main menu over it.
            Assert.False(Commands.Find("UI_Root/Camera/UIM_ContinuityQuest").activeInHierarchy);
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    [Fact]
    public void ProfileChangesTheNameAndRefusesAOneLetterName()
    {
        try
        {
            Begin("Name1");
            const string input = "UI_Global/Camera/UIG_InputBox/UI/";

            // Too short: the game's own message, nothing is sent.
            Click(Main + "CharacterInfo/Btn_PlayerInfo");
            Click(Main + "Tween_PlayerInfo/PlayerInfo/Btn_PlayerNameChange");
            // The purchase window's Ok confirms starting a name change before the input box
            // appears.
            Click("UI_Global/Camera/UIG_Purchase/PurchaseWindow/BG/Btn_Ok");
            Play.Type(input + "Input", "N");
            Click(input + "Buttons/OKButton");
            // The refusal text has {Value} set to 2, the shortest name the message gives.
            string refusal = fcGameText.Instance.GetText("GT_Name_System_Message_02").Replace("{Value}", "2");
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            // Only the message is checked; the player name on the server is left unchecked for
            // this case.
            Assert.Contains("Message \"" + refusal + "\"", Play.Screen(Play.MessageBox.TrimEnd('/')));
            Click(Play.MessageBox + "Buttons/CenterButton");

            Click(Main + "CharacterInfo/Btn_PlayerInfo");
            Click(Main + "Tween_PlayerInfo/PlayerInfo/Btn_PlayerNameChange");
            Click("UI_Global/Camera/UIG_Purchase/PurchaseWindow/BG/Btn_Ok");
            Play.Type(input + "Input", "Renamed1");
            Click(input + "Buttons/OKButton");
            Click(Play.MessageBox + "Buttons/OKButton");
            PartyJobTests.RunUntil(() => Play.Screen("UI_Root/Camera/UIM_Main").Contains("PlayerName_Label \"Renamed1\""));
            // The rename must reach the server, which now knows the player by the new name.
            Assert.NotNull(GameServer.GameState.Instance.PlayerByName("Renamed1"));
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    [Fact]
    public void ACouponGivesItsRewardOnceAndIsRefusedWhenUsedAgain()
    {
        try
        {
            Begin("Coupon1");
            int gold = fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold;
            Play.Click("UI_Global/Camera/UIM_TitleBar/Btn_Option");
            Click(Option + "AccountLinking");
            // The same code is entered twice, first expecting the success text and then error 3.
            for (int use = 0; use < 2; use++)
            {
                Play.Type(Option + "Option_Account/Coupon/Input", "WELCOME6001");
                Click(Option + "Option_Account/Coupon/Btn_Coupon");
                Play.Until(Play.MessageBox + "Buttons/CenterButton");
                string key = use == 0 ? "GT_Coupon_Succes" : "GT_Coupon_Error_3";
                Assert.Contains("Message \"" + fcGameText.Instance.GetText(key) + "\"", Play.Screen(Play.MessageBox.TrimEnd('/')));
                Click(Play.MessageBox + "Buttons/CenterButton");
                // Checked after both uses, and it stays at gold + 500, so the second use added
                // nothing.
                Assert.Equal(gold + 500, fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold);
            }
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    [Fact]
    public void AdminCommandsFromTheChatLineGiveGoldAndCarat()
    {
        try
        {
            Begin("Admin1");
            int gold = fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold;
            // A chat line that starts with "@" is an operator command (fcGameAdmin), sent as AdminCommandReq.
            ItemsJobTests.Admin("@gold 1000");
            ItemsJobTests.Admin("@carat 30");
            // The wait is on the carat, the second command, and the gold is then checked without a
            // wait of its own.
            for (int i = 0; i < 500 && fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_reward_carat != 30; i++)
                Host.Run(EngineHost.FrameStep);
            Assert.Equal(gold + 1000, fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold);
            Assert.Equal(30, fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_reward_carat);
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    [Fact]
    public void ServerChangeGoesToTheServerSelectAndBackIntoTheSamePlayer()
    {
        try
        {
            Begin("Switch1");
            Click(Main + "CharacterInfo/Btn_PlayerInfo");
            Click(Main + "Tween_PlayerInfo/PlayerInfo/Btn_ServerChange");
            Play.Until("UI_Root/Camera/UIS_ServerSelect/Btn_Enter");
            // The game scene switches to SelectServerScene before Enter leads back to the main
            // menu.
            Assert.Equal(fcE_GAMESCENE_TYPE.SelectServerScene, fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType);
            Play.Click("UI_Root/Camera/UIS_ServerSelect/Btn_Enter");
            Play.Until(Main + "StartButton");
            // Entering again lands on the same player, shown by its name label.
            Assert.Contains("PlayerName_Label \"Switch1\"", Play.Screen("UI_Root/Camera/UIM_Main"));
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    [Fact]
    public void TheEventScreenListsTheComingEventsOfTheWebApi()
    {
        try
        {
            Begin("Event1");
            // The button shows while a web event is in its notice period.
            Click(Main + "Btn_Event");
            const string grid = "UI_Root/Camera/UIM_Notify/Notify_ScrollView/Grid";
            // The grid can be missing or still filling right after the click, so the wait checks
            // both that it exists and that it has two rows.
            PartyJobTests.RunUntil(() => Commands.Find(grid) != null && Commands.Find(grid).transform.childCount == 2);
            string list = Play.Screen(grid);
            Assert.Equal(2, Commands.Find(grid).transform.childCount);
            Assert.Contains("Title_Label \"" + fcGameText.Instance.GetText("GT_Event_Title_AddMissionGold") + "\"", list);
            Assert.Contains("Title_Label \"" + fcGameText.Instance.GetText("GT_Event_Title_AddExp") + "\"", list);
            // The NoEvent placeholder is hidden when events are listed.
            Assert.False(Commands.Find("UI_Root/Camera/UIM_Notify/NoEvent").activeSelf);
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    // Back into the same player through the server select (the game's own path), as after a restart.
    static void ReEnter()
    {
        // The player info panel opens unless it is open already (as the flag tutorial leaves it).
        if (!Commands.Find(Main + "Tween_PlayerInfo/PlayerInfo").activeInHierarchy)
            Click(Main + "CharacterInfo/Btn_PlayerInfo");
        // Server change and then Enter rebuild the main menu, which is where the tutorial
        // condition is checked.
        Click(Main + "Tween_PlayerInfo/PlayerInfo/Btn_ServerChange");
        Play.Click("UI_Root/Camera/UIS_ServerSelect/Btn_Enter");
        Play.Until(Main + "StartButton");
    }

    [Fact]
    public void TheFlagTutorialRunsItsStepsIsCompletedAndDoesNotComeBack()
    {
        try
        {
            Begin("Tuto1");
            // The tutorial comes once the hero has reached its level (TutorialCondition 6001: HeroLevel 5,
            // here by the operator's command) and the main menu is entered.
            GameServer.Player player = GameServer.GameState.Instance.PlayerByName("Tuto1");
            // Before the hero reaches level 5, the tutorial object is absent.
            Assert.Null(Commands.Find(Tutorial));
            ItemsJobTests.Admin("@hlevel 5");
            // The wait makes sure the client has the new hero level before ReEnter.
            ItemsJobTests.RunUntil(() => fcPlayerInfo.Instance.m_PlayerHero.p_level == 5, "hero level 5");
            ReEnter();

            const string talk = "UI_Global/Camera/UIG_TalkBox/";
            Play.Until(talk + "CollisionBG");
            Assert.Contains("Message \"" + fcGameText.Instance.GetText("GT_Tutorial_28_1") + "\"", Play.Screen(talk.TrimEnd('/')));
            Click(talk + "CollisionBG");
            // Steps 2 and 3 are objects under the tutorial root, and clicking them stands in for
            // the highlighted target's click.
            Click(Tutorial + "/Step2/CharacterInfo");
            Click(Tutorial + "/Step3/Btn_PlayerFlagChange");
            Play.Until(Main + "FlagChange/Base");
            Play.Until(talk + "CollisionBG");
            Click(talk + "CollisionBG");
            // The tutorial root is destroyed once the last talk is closed, and this waits for
            // that.
            for (int i = 0; i < 500 && Commands.Find(Tutorial) != null; i++)
                Host.Run(EngineHost.FrameStep);
            Assert.Null(Commands.Find(Tutorial));
            Assert.True(fcSingleton<fcTutorialManager>.Instance.IsComplete(6001));
            // Completion is stored on the server player too, which is why it survives the next
            // entry.
            Assert.Contains(6001u, player.Tutorials);

            // Entering again, the completed tutorial stays done.
            Play.Click(Main + "FlagChange/Base/Btn_Exit");
            ReEnter();
            Host.Run(1f);
            Assert.True(fcSingleton<fcTutorialManager>.Instance.IsComplete(6001));
            // After the second entry, the tutorial is neither running nor shown again.
            Assert.False(fcSingleton<fcTutorialManager>.Instance.p_is_running);
            Assert.Null(Commands.Find(Tutorial));
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    [Fact]
    public void AttendanceGivesTodaysMonthlyRewardOnceAndThePlayTimeRewardOncePlayedLongEnough()
    {
        try
        {
            Begin("Attend1");
            int gold = fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold;
            const string reward = "UI_Root/Camera/UIM_Reward/";
            const string monthly = reward + "Part_AttendanceMonthly/";
            Click(Main + "RewardTable/Btn_MonthAttendence");
            Play.Until(monthly + "ScrollView/Items/UIM_Attendance_Item");
            // The monthly list holds three reward items, and the first shows a count of 1.
            Assert.Equal(3, Commands.Find(monthly + "ScrollView/Items").transform.childCount);
            Assert.Contains("Count_Label \"1\"", Play.Screen(monthly + "ScrollView/Items"));
            Assert.False(Commands.Find(monthly + "Disable").activeSelf);

            Click(monthly + "Btn_Get");
            for (int i = 0; i < 500 && fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold != gold + 100; i++)
                Host.Run(EngineHost.FrameStep);
            Assert.Equal(gold + 100, fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold);
            Assert.True(fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._is_attendance);
            // The Disable cover turning on marks today's reward as taken.
            Assert.True(Commands.Find(monthly + "Disable").activeSelf);
            // Taken today: the game's own guard (the Disable cover) sends nothing more.
            Click(monthly + "Btn_Get");
            Host.Run(0.5f);
            Assert.Equal(gold + 100, fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold);

            // Eleven minutes played: the first play-time step (10 minutes) can be taken.
            GameServer.Player player = GameServer.GameState.Instance.PlayerByName("Attend1");
            // GameState is shared with the server, so PlayingSince is changed under its Sync lock.
            lock (GameServer.GameState.Instance.Sync)
                player.PlayingSince = System.DateTime.UtcNow.AddMinutes(-11);
            const string playtime = reward + "Part_AttendancePlayTime/";
            Click(reward + "PartScrollView/Grid/Btn_Part_AttendancePlayTime");
            // Waits for the play-time part's Disable cover to clear once the server reports the
            // play time.
            for (int i = 0; i < 500 && Commands.Find(playtime + "Disable").activeSelf; i++)
                Host.Run(EngineHost.FrameStep);
            Assert.False(Commands.Find(playtime + "Disable").activeSelf);
            Assert.Equal(10, fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_receive_time);
            Click(playtime + "BTN_Get");
            for (int i = 0; i < 500 && fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold != gold + 400; i++)
                Host.Run(EngineHost.FrameStep);
            // Worked total: 100 from the monthly reward plus 300 from the play-time step gives
            // gold + 400.
            Assert.Equal(gold + 400, fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold);
            Assert.Equal(10, fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_received_time);
            // After 10 is received, the next step to take becomes 30.
            Assert.Equal(30, fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_receive_time);
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    [Fact]
    public void TheNoticeBoardShowsTheServersNoticesAndClearsTheNewNoticeMark()
    {
        try
        {
            Begin("Notice1");
            // The newest notice number (web API) differs from the one last seen: the mark shows.
            Play.Until(Main + "Btn_Notice/NewNotice");
            Click(Main + "Btn_Notice");
            string page = Play.Screen("WebViewObject");
            // The board page path ends in the player's world number, so the web page is for this
            // world.
            Assert.Contains("Board/Notice/BoardList/" + fcSingleton<fcPlayerInfo>.Instance.p_world_no + " \"", page);
            Assert.Contains("New heroes", page);
            Assert.Contains("Server maintenance", page);
            // Opening the board stores the server's newest notice number, and that is what hides
            // the mark.
            Assert.Equal(GameServer.GameState.Instance.NewestNoticeNo(), fcSingleton<fcUserConfig>.Instance.p_new_notice_number);
            Assert.False(Commands.Find(Main + "Btn_Notice/NewNotice").activeSelf);
            // The web view's close button hides the page.
            Commands.Execute("click OnGUI/" + fcGameText.Instance.GetText("GT_Close"), Play.Output);
            Assert.DoesNotContain("New heroes", Play.Screen("WebViewObject"));
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    [Fact]
    public void TheFlagWindowShowsThePlayersFlagAndRefusesChangingToIt()
    {
        try
        {
            Begin("Flag1");
            const string window = Main + "FlagChange/Base/";
            // A new player has the flag "All": the window shows it, changing to it is the game's own refusal.
            Assert.Equal(6001, fcSingleton<fcPlayerInfo>.Instance._user_country);
            Click(Main + "CharacterInfo/Btn_PlayerInfo");
            Click(Main + "Tween_PlayerInfo/PlayerInfo/Btn_PlayerFlagChange");
            Assert.Contains("Country_Contents_Label \"" + fcGameText.Instance.GetText("GT_Flag_6001_ALL") + "\"", Play.Screen(window.TrimEnd('/')));
            Click(window + "Btn_Change");
            Click("UI_Global/Camera/UIG_Purchase/PurchaseWindow/BG/Btn_Ok");
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            Assert.Contains("Message \"" + fcGameText.Instance.GetText("GT_Change_User_Country_Error_2") + "\"", Play.Screen(Play.MessageBox.TrimEnd('/')));
            // The refusal leaves the server's nation code at 6001.
            Assert.Equal(6001u, GameServer.GameState.Instance.PlayerByName("Flag1").NationCode);
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    [Fact]
    public void TheFlagListOpensAndThePickedFlagBecomesThePlayersFlag()
    {
        try
        {
            Begin("Flag2");
            const string window = Main + "FlagChange/Base/";
            Click(Main + "CharacterInfo/Btn_PlayerInfo");
            Click(Main + "Tween_PlayerInfo/PlayerInfo/Btn_PlayerFlagChange");
            Click(window + "Btn_More");
            Play.Until(window + "Tween/ScrollView/Grid/UIM_FlagItem");
            Transform grid = Commands.Find(window + "Tween/ScrollView/Grid").transform;
            // The flag list holds three entries.
            Assert.Equal(3, grid.childCount);
            Assert.Contains("Name_Label \"" + fcGameText.Instance.GetText("GT_Flag_6002") + "\"", Play.Screen(window + "Tween/ScrollView/Grid"));

            // The picked flag is previewed and the list closes; Change asks the server, which keeps it.
            Play.Click(window + "Tween/ScrollView/Grid/UIM_FlagItem[1]/BG");
            // The 1.5 seconds lets the list's tween close before the preview is checked.
            Host.Run(1.5f);
            Assert.False(Commands.Find(window + "Tween").activeSelf);
            Assert.Contains("Country_Contents_Label \"" + fcGameText.Instance.GetText("GT_Flag_6002") + "\"", Play.Screen(window.TrimEnd('/')));
            Click(window + "Btn_Change");
            Click("UI_Global/Camera/UIG_Purchase/PurchaseWindow/BG/Btn_Ok");
            for (int i = 0; i < 500 && fcSingleton<fcPlayerInfo>.Instance._user_country != 6002; i++)
                Host.Run(EngineHost.FrameStep);
            Assert.Equal(6002, fcSingleton<fcPlayerInfo>.Instance._user_country);
            // Both the client country and the server's nation code must be 6002.
            Assert.Equal(6002u, GameServer.GameState.Instance.PlayerByName("Flag2").NationCode);
            // Opened again, the window shows the player's new flag.
            Host.Run(1f);
            Click(Main + "Tween_PlayerInfo/PlayerInfo/Btn_PlayerFlagChange");
            Assert.Contains("Country_Contents_Label \"" + fcGameText.Instance.GetText("GT_Flag_6002") + "\"", Play.Screen(window.TrimEnd('/')));
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    [Fact]
    public void TheFrameWindowListsTheOwnedFramesAndThePickedOneIsKept()
    {
        try
        {
            Begin("Frame1");
            // The golden frame of the shop's gold tab (its fifth offer, 300 gold; the gold from the
            // operator's command).
            GameServer.Player player = GameServer.GameState.Instance.PlayerByName("Frame1");
            ItemsJobTests.Admin("@gold 300");
            ItemsJobTests.RunUntil(() => fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold == 300, "the gold");
            Click(Main + "Btn_Shop");
            Click("UI_Root/Camera/UIM_Shop/Part_ScrollView/Grid/UIM_Shop_RartItem/Background");
            // UIM_Shop_Item[4] is the fifth offer of the gold tab, named in the comment above.
            Click("UI_Root/Camera/UIM_Shop/ScrollView/Grid/UIM_Shop_Item[4]/Btn_Purchase");
            Play.Click("UI_Global/Camera/UIG_CountingBox/Tween/BTN_Ok");
            Play.Click("UI_Global/Camera/UIG_RewardPopup/UI/Btn_OK");
            Click("UI_Global/Camera/UIM_TitleBar/Btn_Home");

            const string window = Main + "FrameWindow/Base/";
            Click(Main + "Btn_ChangeFrame");
            Play.Until(window + "HaveScrollView/Items/UIM_Frame_Item");
            Transform have = Commands.Find(window + "HaveScrollView/Items").transform;
            // After the purchase, both frames are owned, and none are listed as not owned.
            Assert.Equal(2, have.childCount);
            Assert.Equal(0, Commands.Find(window + "NoneScrollView/Items").transform.childCount);
            Assert.Contains("Name \"" + fcGameText.Instance.GetText("GT_ITEM_NAME_6002") + "\"", Play.Screen(window + "HaveScrollView/Items"));
            Play.Click(window + "HaveScrollView/Items/UIM_Frame_Item[1]/Icon");
            Host.Run(0.3f);
            // The picked item's Select marker shows on child 1, the one clicked by
            // UIM_Frame_Item[1].
            Assert.True(have.GetChild(1).Find("Select").gameObject.activeSelf);

            // Leaving the window keeps the picked frame.
            Click(window + "Btn_Exit");
            // Leaving the window sends the pick, and the loop waits until frame key 6002 is
            // reflected on the client.
            for (int i = 0; i < 500 && fcSingleton<fcPlayerInfo>.Instance.p_base_info.p_frame_key != 6002; i++)
                Host.Run(EngineHost.FrameStep);
            Assert.Equal(6002, fcSingleton<fcPlayerInfo>.Instance.p_base_info.p_frame_key);
            // The server player's FrameNo must match the picked frame.
            Assert.Equal(6002ul, player.FrameNo);
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    [Fact]
    public void APlayerIsMadeInTheSecondWorldAndTheServerSelectsPlayerListSwitchesBack()
    {
        try
        {
            Begin("Select1");
            // The server change lists the two worlds; the second takes a new player.
            Click(Main + "CharacterInfo/Btn_PlayerInfo");
            Click(Main + "Tween_PlayerInfo/PlayerInfo/Btn_ServerChange");
            const string select = "UI_Root/Camera/UIS_ServerSelect/";
            Play.Click(select + "Btn_ChangeServer");
            Transform worlds = Play.Until(select + "ChangeWindow/Base/ScrollView/Items/UIS_ServerItem").transform.parent;
            // The world list fills after the window opens, so the test waits for both worlds.
            PartyJobTests.RunUntil(() => worlds.childCount == 2);
            Assert.Contains("Name_Label \"Group 1 World 2\"", Play.Screen(select + "ChangeWindow/Base/ScrollView"));
            Click(select + "ChangeWindow/Base/ScrollView/Items/UIS_ServerItem[1]/SelectBG");
            Play.Click(select + "ChangeWindow/Base/Btn_SelectEnter");
            Play.Type("UI_Root/Camera/UIM_NickName/InputNickName", "Select2");
            Play.Click("UI_Root/Camera/UIM_NickName/CreateButton");
            Play.Click(Play.MessageBox + "Buttons/OKButton");
            Play.Click("UI_Root/Camera/UIM_CreateHero/BTN_Create");
            // A new player: its first battle is tutorial 1.
            Play.Tutorial1();
            PartyJobTests.RunUntil(() => Play.Screen(Main + "CharacterInfo").Contains("Server \"Group 1 World 2\""));
            string info = Play.Screen(Main + "CharacterInfo");
            Assert.Contains("ID \"Lv.1 Select2\"", info);
            Assert.Contains("Server \"Group 1 World 2\"", info);

            // The server select's list of the account's players (one a world) goes back to the first.
            Click(Main + "CharacterInfo/Btn_PlayerInfo");
            Click(Main + "Tween_PlayerInfo/PlayerInfo/Btn_ServerChange");
            Play.Click(select + "Btn_ServerSearch");
            string players = select + "SearchServerWindow/Base/ScrollView/Grid";
            // The search list shows the account's players in every world, and the test waits until
            // the new one appears.
            PartyJobTests.RunUntil(() => Play.Screen(players).Contains("Character_Label \"Select2\""));
            string list = Play.Screen(players);
            Assert.Contains("Character_Label \"Select1\"", list);
            Assert.Contains("Character_Label \"Select2\"", list);
            Play.Click(players + "/UIS_SearchServerItem/Btn_Start");
            Play.Until(Main + "StartButton");
            PartyJobTests.RunUntil(() => Play.Screen(Main + "CharacterInfo").Contains("Server \"Group 1 World 1\""));
            info = Play.Screen(Main + "CharacterInfo");
            Assert.Contains("ID \"Lv.1 Select1\"", info);
            Assert.Contains("Server \"Group 1 World 1\"", info);
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    [Fact]
    public void TheGameServerSendsTheEventsActiveNowAtEntry()
    {
        try
        {
            Begin("ActEvt1");
            // Waits for the event list the server sends at entry before reading it.
            for (int i = 0; i < 500 && !fcSingleton<fcEventManager>.Instance.p_is_get_event_info; i++)
                Host.Run(EngineHost.FrameStep);
            // Events.txt: 6001 (mission gold +50) runs since yesterday, 6002 (exp) starts tomorrow.
            int value = 0;
            // Only the event running now is active, with a value of 50, while the one starting
            // tomorrow stays off.
            Assert.True(fcSingleton<fcEventManager>.Instance.GetEvent(fcE_EVENT_REWARD_TYPE.AddMissionGold, ref value));
            Assert.Equal(50, value);
            Assert.False(fcSingleton<fcEventManager>.Instance.GetEvent(fcE_EVENT_REWARD_TYPE.AddExp, ref value));
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    [Fact]
    public void TheNewPlayersAttendanceGivesTheFirstDaysReward()
    {
        try
        {
            Begin("NewAtt1");
            int gold = fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold;
            const string part = "UI_Root/Camera/UIM_Reward/Part_AttendanceNew/";
            // The main menu shows the button while a day can be taken.
            Click(Main + "RewardTable/Btn_NewAttendence");
            Play.Until(part + "ScrollView/Grid/UIM_Attendance_Item2");
            Transform grid = Commands.Find(part + "ScrollView/Grid").transform;
            // The new player's attendance shows three days, and the first day's label is GT_Days
            // with {Value} set to 1.
            Assert.Equal(3, grid.childCount);
            string day1 = fcGameText.Instance.GetText("GT_Days").Replace("{Value}", "1");
            Assert.Contains("Title_Label \"" + day1 + "\"", Play.Screen(part + "ScrollView/Grid"));
            Assert.Contains("Count_Label \"" + day1 + "\"", Play.Screen(part + "Slot1"));
            // Day one is still open to take, so its Disable cover is off.
            Assert.False(grid.GetChild(0).Find("Disable").gameObject.activeSelf);

            Play.Click(Play.PathOf(grid.GetChild(0).Find("BTN_Get")));
            // Waits for both the 1000 gold and Slot1's check mark, since they can arrive in
            // different frames.
            PartyJobTests.RunUntil(() => fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold == gold + 1000 && Commands.Find(part + "Slot1/Check").activeSelf);
            Assert.Equal(gold + 1000, fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold);
            Assert.True(fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._new_is_attendance);
            Assert.True(Commands.Find(part + "Slot1/Check").activeSelf);
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    [Fact]
    public void TheCaratUseQuestShowsItsProgressAndGivesItsReward()
    {
        try
        {
            Begin("Carat1");
            // 100 carat (from the operator) spent on twenty inventory slots (quest 6003: steps of 100 and 300).
            GameServer.Player player = GameServer.GameState.Instance.PlayerByName("Carat1");
            ItemsJobTests.Admin("@carat 100");
            Click(Main + "Btn_Hero");
            const string counting = "UI_Global/Camera/UIG_CountingBox/Tween/";
            Click("UI_Root/Camera/UIM_HeroInfo_Scene_Equip/UIM_HeroInfo_View_Base/Control_Pos/Center_View/UIM_HeroInfo_View_Inven/Btn_AddInventory");
            Click(counting + "Btn_Max");
            Click(counting + "BTN_Ok");
            // Max in the counting box spends the 100 carat, and the inventory reaches 50 slots.
            ItemsJobTests.RunUntil(() => fcPlayerInfo.Instance.m_PlayerHero.p_info_max_inven == 50, "50 slots");
            Click("UI_Global/Camera/UIM_TitleBar/Btn_Home");
            int carat = fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_reward_carat;

            Click(Main + "RewardTable/Btn_UseCarat");
            const string grid = "UI_Root/Camera/UIM_Reward/Part_UseCaratQuest/ScrollView/Grid";
            // 100 spent of the first step's 100 shows as 100/100, with the title's {Value} set to
            // 100.
            PartyJobTests.RunUntil(() => Play.Screen(grid).Contains("ProgressLabel \"100/100\""));
            string list = Play.Screen(grid);
            Assert.Contains("Title_Label \"" + fcGameText.Instance.GetText("GT_Quest_6003").Replace("{Value}", "100") + "\"", list);
            Assert.Contains("ProgressLabel \"100/100\"", list);

            Click(grid + "/Quest_Item/Btn_GetReward");
            for (int i = 0; i < 500 && fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_reward_carat != carat + 10; i++)
                Host.Run(EngineHost.FrameStep);
            Assert.Equal(carat + 10, fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_reward_carat);
            // The server-side quest 6003 moves to reward step 1.
            Assert.Equal(1, player.Quests[6003].RewardStep);
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }
}
