using UnityEngine;
using Xunit;

// Jobs of issue 17: options, account, quests, profile, events, tutorial, coupon, admin.
public class QuestsJobTests
{
    const string Option = "UI_Root/Camera/UIM_Option/";
    const string Main = "UI_Root/Camera/UIM_Main/";

    // A button of the game's sends its click after a short delay (fcUIEventButton).
    static void Click(string path)
    {
        Play.Click(path);
        Host.Run(0.3f);
    }

    // A run of this test's own account (STANDIN_ACCOUNT) from the start to the main menu.
    static void Begin(string nickname)
    {
        System.Environment.SetEnvironmentVariable("STANDIN_ACCOUNT", "j17-" + System.Guid.NewGuid().ToString("N"));
        Play.Start();
        Play.ToMainMenu(nickname);
    }

    static void End()
    {
        // The game's sockets are closed before the servers stop, so none reports into the next launch;
        // the device's sign-in (it lives for the process) is signed out.
        fcSingleton<fcNetManager>.Instance.NetClose();
        fcSingleton<fcNetManager>.Instance.NetClose_chat();
        fcJalvetixSDK.Logout_JalvetixSDK();
        GameRun.Stop();
        System.Environment.SetEnvironmentVariable("STANDIN_ACCOUNT", null);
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
            Assert.True(fcSingleton<fcUserConfig>.Instance._option_info._game_quality_use_sleep == false);

            Play.Click(Option + "Sound");
            Play.Click(Option + "Option_Sound/MuteToggle");
            Assert.True(fcSingleton<fcUserConfig>.Instance._option_info._sound_mute);

            // The screen hides its language tab; the part is opened as the tab would open it.
            fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Option, (int)fcE_UI_PART.Language);
            Assert.Equal("设置", fcGameText.Instance.GetText("GT_Option"));
            Play.Click(Option + "Option_Language/Option_ScrollView/Grid/Option_Item/ToggleBox");
            Play.Click(Play.MessageBox + "Buttons/OKButton");
            for (int i = 0; i < 2000 && fcSingleton<fcUserConfig>.Instance._option_info._language != fcE_LANGUAGE_TYPE.ENG; i++)
                Host.Run(EngineHost.FrameStep);
            Assert.Equal(fcE_LANGUAGE_TYPE.ENG, minoNiaerviceType.LANGUAGE_TYPE);
            Assert.Equal("Options", fcGameText.Instance.GetText("GT_Option"));
            Assert.Contains("Title_Label \"Options\"", Play.Screen("UI_Root/Camera/UIM_Option"));

            // Leaving saves the options and returns to the main menu.
            Play.Click(Option + "BlackBG");
            Play.Until(Main + "StartButton");
        }
        finally
        {
            End();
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
            Click(Main + "Btn_PlayerInfo");
            Click(Main + "Tween_PlayerInfo/PlayerInfo/Btn_Logout");
            Play.Click(Play.MessageBox + "Buttons/OKButton");
            Play.Until("UI_Root/Camera/UIL_JalvetixLogin");
            Assert.Equal(fcE_GAMESCENE_TYPE.LoginScene, fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType);
            Assert.False(fcGameConfig.Get("Account", ref account));
            Assert.Equal(0, fcSingleton<fcPlayerInfo>.Instance.p_auth_credentials);
        }
        finally
        {
            End();
        }
    }

    [Fact]
    public void QuestListShowsTheQuestsAndADoneQuestGivesItsReward()
    {
        try
        {
            Begin("Quest1");
            // What the player did elsewhere: one normal mission cleared, one random box of three opened.
            GameServer.Player player = GameServer.GameState.Instance.PlayerByName("Quest1");
            lock (GameServer.GameState.Instance.Sync)
            {
                player.CountQuest(6001, 1);
                player.CountQuest(6002, 1);
            }
            int gold = fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold;

            Click(Main + "Btn_Achievement");
            const string grid = "UI_Root/Camera/UIM_Quest/ScrollView/Grid";
            Play.Until(grid + "/Quest_Item");
            for (int i = 0; i < 500 && !fcSingleton<fcQuestManager>.Instance.p_quest_list.ContainsKey(fcE_QUEST_TYPE.UseRandomBox); i++)
                Host.Run(EngineHost.FrameStep);
            Host.Run(0.1f);
            string list = Play.Screen(grid);
            Assert.Contains("Title_Label \"" + fcGameText.Instance.GetText("GT_Quest_6001").Replace("{Value}", "1") + "\"", list);
            Assert.Contains("ProgressLabel \"1/3\"", list);
            Assert.Equal(2, Commands.Find(grid).transform.childCount);

            // The done quest comes first and can be taken; the other is still in progress.
            Assert.Contains("Label \"" + fcGameText.Instance.GetText("GT_Playing") + "\"", list);
            Click(grid + "/Quest_Item/Btn_GetReward");
            for (int i = 0; i < 500 && fcSingleton<fcQuestManager>.Instance.p_quest_list[fcE_QUEST_TYPE.NormalMissionClear].reward_step == 0; i++)
                Host.Run(EngineHost.FrameStep);
            Assert.Equal(1, fcSingleton<fcQuestManager>.Instance.p_quest_list[fcE_QUEST_TYPE.NormalMissionClear].reward_step);
            Assert.Equal(gold + 500, fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold);
        }
        finally
        {
            End();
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
            Click(Main + "Btn_PlayerInfo");
            Click(Main + "Tween_PlayerInfo/PlayerInfo/Btn_PlayerNameChange");
            Click("UI_Global/Camera/UIG_Purchase/PurchaseWindow/BG/Btn_Ok");
            Play.Type(input + "Input", "N");
            Click(input + "Buttons/OKButton");
            string refusal = fcGameText.Instance.GetText("GT_Name_System_Message_02").Replace("{Value}", "2");
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            Assert.Contains("Message \"" + refusal + "\"", Play.Screen(Play.MessageBox.TrimEnd('/')));
            Click(Play.MessageBox + "Buttons/CenterButton");

            Click(Main + "Btn_PlayerInfo");
            Click(Main + "Tween_PlayerInfo/PlayerInfo/Btn_PlayerNameChange");
            Click("UI_Global/Camera/UIG_Purchase/PurchaseWindow/BG/Btn_Ok");
            Play.Type(input + "Input", "Renamed1");
            Click(input + "Buttons/OKButton");
            Click(Play.MessageBox + "Buttons/OKButton");
            for (int i = 0; i < 500 && fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_name != "Renamed1"; i++)
                Host.Run(EngineHost.FrameStep);
            Host.Run(0.1f);
            Assert.Contains("PlayerName_Label \"Renamed1\"", Play.Screen("UI_Root/Camera/UIM_Main"));
            Assert.NotNull(GameServer.GameState.Instance.PlayerByName("Renamed1"));
        }
        finally
        {
            End();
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
            for (int use = 0; use < 2; use++)
            {
                Play.Type(Option + "Option_Account/Coupon/Input", "WELCOME6001");
                Click(Option + "Option_Account/Coupon/Btn_Coupon");
                Play.Until(Play.MessageBox + "Buttons/CenterButton");
                string key = use == 0 ? "GT_Coupon_Succes" : "GT_Coupon_Error_3";
                Assert.Contains("Message \"" + fcGameText.Instance.GetText(key) + "\"", Play.Screen(Play.MessageBox.TrimEnd('/')));
                Click(Play.MessageBox + "Buttons/CenterButton");
                Assert.Equal(gold + 500, fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold);
            }
        }
        finally
        {
            End();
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
            Assert.False(fcSingleton<fcGameAdmin>.Instance.ProcessAdmin("@gold 1000"));
            Assert.False(fcSingleton<fcGameAdmin>.Instance.ProcessAdmin("@carat 30"));
            for (int i = 0; i < 500 && fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_reward_carat != 30; i++)
                Host.Run(EngineHost.FrameStep);
            Assert.Equal(gold + 1000, fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold);
            Assert.Equal(30, fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_reward_carat);
        }
        finally
        {
            End();
        }
    }

    [Fact]
    public void ServerChangeGoesToTheServerSelectAndBackIntoTheSamePlayer()
    {
        try
        {
            Begin("Switch1");
            Click(Main + "Btn_PlayerInfo");
            Click(Main + "Tween_PlayerInfo/PlayerInfo/Btn_ServerChange");
            Play.Until("UI_Root/Camera/UIS_ServerSelect/Btn_Enter");
            Assert.Equal(fcE_GAMESCENE_TYPE.SelectServerScene, fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType);
            Play.Click("UI_Root/Camera/UIS_ServerSelect/Btn_Enter");
            Play.Until(Main + "StartButton");
            Assert.Contains("PlayerName_Label \"Switch1\"", Play.Screen("UI_Root/Camera/UIM_Main"));
        }
        finally
        {
            End();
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
            Play.Until(grid + "/UIM_Notify_Item");
            Host.Run(0.1f);
            string list = Play.Screen(grid);
            Assert.Equal(2, Commands.Find(grid).transform.childCount);
            Assert.Contains("Title_Label \"" + fcGameText.Instance.GetText("GT_Event_Title_AddMissionGold") + "\"", list);
            Assert.Contains("Title_Label \"" + fcGameText.Instance.GetText("GT_Event_Title_AddExp") + "\"", list);
            Assert.False(Commands.Find("UI_Root/Camera/UIM_Notify/NoEvent").activeSelf);
        }
        finally
        {
            End();
        }
    }
}
