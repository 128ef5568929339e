/*
 * Drives the whole game client through its screens, frame by frame, and checks social features
 * both on screen and in the server's GameState, which some tests also seed directly. Each test
 * signs a fresh account in with Enter, clicks and types by scene path through Play, waits with
 * RunUntil or Play.Until, and then compares Play.Screen text with server records. The finally
 * always calls Leave, so the next test starts signed out with the account variable cleared. Second
 * devices are OtherPlayer instances that a using block disposes. The residents Aria, Borin and
 * Cyra and the guilds Dawn and Iron are shared by all tests.
 */
using System;
using GameServer;
using UnityEngine;
using Xunit;

// Jobs of the social screens: mail, friends, chat, rankings, guild, another player's info.
public class SocialJobTests
{
    /// <summary>
    /// Root path of the mailbox screen; sub-paths are joined to it with "/".
    /// </summary>
    const string Mail = "UI_Root/Camera/UIM_MailBox";

    // A new account (its own STANDIN_ACCOUNT) with a new player of a name no other test uses.
    static string Enter(string prefix)
    {
        // The prefix plus the first four hex digits of a new Guid, for example "Ml" + "3f9c" gives
        // "Ml3f9c"; the prefix keeps each test's players apart.
        string nickname = prefix + Guid.NewGuid().ToString("N").Substring(0, 4);
        // A new account id per call makes the server create a fresh account. That fresh account is
        // why each test sees the welcome presents and the residents' friend requests.
        Environment.SetEnvironmentVariable("STANDIN_ACCOUNT", "social-" + Guid.NewGuid().ToString("N"));
        // The device's sign-in outlives a launch in this process: sign out so this one signs in anew.
        com.unity3d.player.UnityPlayer.currentActivity.Logout_JalvetixSDK();
        // Start launches the game; ToMainMenu takes the new account through nickname and hero
        // creation to the main menu.
        Play.Start();
        Play.ToMainMenu(nickname);
        return nickname;
    }

    static void RunUntil(Func<bool> done)
    {
        // Up to 5000 frames, each run only while done() is still false, so a condition that is
        // already true costs no frame.
        for (int i = 0; i < 5000 && !done(); ++i)
            Host.Run(EngineHost.FrameStep);
        // done() is checked once more after the loop, so a wait that runs out fails the test here
        // instead of later.
        Assert.True(done());
    }

    static void Leave()
    {
        // The player signs out through the game, so the next launch signs in anew.
        fcJalvetixSDK.Logout_JalvetixSDK();
        // The game is stopped only after its own sign-out, so that sign-out runs while the game
        // still runs.
        GameRun.Stop();
        com.unity3d.player.UnityPlayer.currentActivity.Logout_JalvetixSDK();
        // Clearing the variable keeps a later launch from reusing this test's account.
        Environment.SetEnvironmentVariable("STANDIN_ACCOUNT", null);
    }

    [Fact]
    public void MailListsTwoPresentsAndOpeningTheGoldOneAddsItsGold()
    {
        try
        {
            // The returned nickname is what the welcome text and the server lookups use.
            string me = Enter("Ml");
            // The welcome presents arrive with the game's new-present notice: the menu marks the mailbox.
            Play.Until("UI_Root/Camera/UIM_Main/Btn_MailBox/NewMaile");
            Play.Click("UI_Root/Camera/UIM_Main/Btn_MailBox");
            Play.Until(Mail + "/MailBox_ScrollView/Grid/MailBox_Item");
            // Screen gives a text dump in which each label appears as its name followed by its
            // text in quotes, so the asserts include the quotes to match whole texts.
            string list = Play.Screen(Mail);
            // The welcome present's text has {Value} replaced by the player's nickname.
            Assert.Contains("Contents_Label \"" + fcGameText.Instance.GetText("GT_MailBox_Message_5001").Replace("{Value}", me) + "\"", list);
            // The reward is shown with a leading space, an X and a thousands separator.
            Assert.Contains("Reward_Value \" X1,000\"", list);
            // The client keeps both presents in its mailbox list (p_mailbax_ui as the code names
            // it).
            Assert.Equal(2, fcSingleton<fcUIManager>.Instance.p_mailbax_ui.p_present_list.Count);

            // The newest (gold) present comes first; opening it shows the reward and removes the row.
            Play.Click(Mail + "/MailBox_ScrollView/Grid/MailBox_Item/Btn_Get");
            Play.Until("UI_Global/Camera/UIG_RewardPopup/UI");
            // Opening the present reaches the client's gold only after the server answers, so the
            // test waits for 1000.
            RunUntil(() => fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold == 1000);
            Assert.Single(fcSingleton<fcUIManager>.Instance.p_mailbax_ui.p_present_list);
            Assert.Equal(1000, fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold);
            // The server's record of the player also has one present left.
            Assert.Single(GameState.Instance.PlayerByName(me).Presents);
        }
        finally
        {
            Leave();
        }
    }

    /// <summary>
    /// Root path of the friend screen.
    /// </summary>
    const string Friend = "UI_Root/Camera/UIM_Friend";

    [Fact]
    public void FriendsAcceptTwoRequestsListTwoFriendsAndSendARequest()
    {
        try
        {
            string me = Enter("Fr");
            Play.Click("UI_Root/Camera/UIM_Main/Btn_FriendInfo");
            Play.Until(Friend + "/Friend_GameFriend");
            // A new player starts with no friends in the client's list.
            Assert.Empty(fcSingleton<fcPlayerInfo>.Instance.p_game_friend_list);

            // Two residents of the world asked this new player to be friends: accept both.
            Play.Click(Friend + "/Notify");
            Play.Click(Friend + "/Friend_Notify/Tab_ReceiveList");
            string received = Friend + "/Friend_Notify/ReceiveList_ScrollView/Grid/UIM_Friend_Player_Item";
            // Until returns the row's GameObject, kept so the test can watch for the redraw that
            // destroys it.
            GameObject held = Play.Until(received);
            // A received row reads "Lv." plus level plus name; Borin is level 25.
            Assert.Contains("Name_Label \"Lv.25 Borin\"", Play.Screen(Friend + "/Friend_Notify/ReceiveList_ScrollView"));
            // The part's tabs, the search field's hint and its buttons carry their texts.
            string notify = Play.Screen(Friend + "/Friend_Notify");
            // Each key's text must appear as some label's whole text in the part's dump.
            foreach (string key in new[] { "GT_Friend_RecommendList", "GT_Friend_ReceiveList", "GT_Friend_RequestList", "GT_Input_UserName", "GT_Search", "GT_Refresh" })
                Assert.Contains("Label \"" + fcGameText.Instance.GetText(key) + "\"", notify);
            // The tab draws the requests it holds, and draws them again when the server's list comes.
            RunUntil(() => held == null);
            // A request's row offers no help points (the friends' Btn_Send).
            RunUntil(() => Play.Screen(Friend + "/Friend_Notify/ReceiveList_ScrollView").Contains("Lv.25 Borin"));
            // Neither the row nor anything else in the received list has a Btn_Send object.
            Assert.DoesNotContain("Btn_Send", Play.Screen(Friend + "/Friend_Notify/ReceiveList_ScrollView"));
            // Each pass accepts the first row and waits for one fewer. With one row left the dump
            // splits into 2 pieces, and with none into 1, so 2 - i gives 2 and then 1.
            for (int i = 0; i < 2; ++i)
            {
                // The accepted row is removed, so the same first-row path reaches the other
                // request on the next pass.
                Play.Click(received + "/BG");
                Play.Click(Friend + "/UIM_Friend_Popup/Btn_Accept");
                RunUntil(() => Play.Screen(Friend + "/Friend_Notify/ReceiveList_ScrollView/Grid").Split("UIM_Friend_Player_Item").Length == 2 - i);
            }
            // The client's received list is empty once both are accepted.
            Assert.Empty(fcSingleton<fcPlayerInfo>.Instance.p_friend_info._receive_friend_list);

            // The friends tab lists both.
            Play.Click(Friend + "/GameFriend");
            // The friends tab fills from the server's list, so the test waits for Borin's row
            // before reading.
            RunUntil(() => Play.Screen(Friend + "/Friend_GameFriend/GameFriend_ScrollView").Contains("Name_Label \"Lv.25 Borin\""));
            string friends = Play.Screen(Friend + "/Friend_GameFriend/GameFriend_ScrollView");
            Assert.Contains("Name_Label \"Lv.20 Aria\"", friends);
            Assert.Contains("Name_Label \"Lv.25 Borin\"", friends);
            // Aria (level 20) and Borin (level 25) are both in the client's friend list.
            Assert.Equal(2, fcSingleton<fcPlayerInfo>.Instance.p_game_friend_list.Count);

            // Help to the first friend: its row waits out the cooldown and that friend may receive it.
            Play.Click(Friend + "/Friend_GameFriend/GameFriend_ScrollView/Grid/UIM_Friend_Player_Item/FriendList/Btn_Send");
            // Blind covers the row once help is sent and stays for the cooldown.
            Play.Until(Friend + "/Friend_GameFriend/GameFriend_ScrollView/Grid/UIM_Friend_Player_Item/FriendList/Blind");
            Player mine = GameState.Instance.PlayerByName(me);
            // The server records exactly one help sent by this player.
            Assert.Single(mine.HelpSent);

            // A request to the third resident, found by name among the recommended players.
            Play.Click(Friend + "/Notify");
            Play.Click(Friend + "/Friend_Notify/Tab_RecommendFriend");
            // The recommended list must be drawn before the search field is used.
            Play.Until(Friend + "/Friend_Notify/RecommendFriend_ScrollView/Grid/UIM_Friend_Player_Item");
            // Borin asked already: he is not recommended.
            Assert.DoesNotContain("Borin", Play.Screen(Friend + "/Friend_Notify/RecommendFriend_ScrollView"));
            // Typing the name before the click fills the search field that the search reads.
            Play.Type(Friend + "/Friend_Notify/Search_Input", "Cyra");
            Play.Click(Friend + "/Friend_Notify/Btn_Search");
            // The list shows the one found (the recommended players, Cyra among them, until the answer comes).
            RunUntil(() => Names(Recommended) == "Lv.30 Cyra;");
            // The found player's row offers the request.
            Play.Click(Friend + "/Friend_Notify/RecommendFriend_ScrollView/Grid/UIM_Friend_Player_Item/RecommendFriend/Btn_FriendRequest");
            // MessageBox ends with "/", so button paths are joined straight to it, and TrimEnd
            // gives the box itself for Screen.
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            // The confirmation is the name followed at once by the GT_Friend_RequestContents text.
            Assert.Contains("Cyra" + fcGameText.Instance.GetText("GT_Friend_RequestContents"), Play.Screen(Play.MessageBox.TrimEnd('/')));
            Player cyra = GameState.Instance.PlayerByName("Cyra");
            // The request is visible on the server as this player's uid among Cyra's received
            // requests.
            Assert.Contains(GameState.Instance.PlayerByName(me).Uid, cyra.BuddyRequestsReceived);
        }
        finally
        {
            Leave();
        }
    }

    /// <summary>
    /// Root path of the global chat window.
    /// </summary>
    const string Chat = "UI_Global/Camera/UIG_Chat";

    [Fact]
    public void ChatSendsTwoWorldMessagesOverTheChatSocket()
    {
        try
        {
            string me = Enter("Ch");
            // The chat socket has to be open before lines can be sent.
            ConnectChat();

            Play.Click(Chat + "/SimpleChatUI/Btn_ShowChatUI");
            // Typing into InputChat sends the line; the world view then shows it.
            Play.Type(Chat + "/ChatUI/InputChat", "hello");
            // 1.5 seconds keep "world" outside the one-second delay between lines that "again"
            // trips below.
            Host.Run(1.5f);
            Play.Type(Chat + "/ChatUI/InputChat", "world");
            // Chat lines read name, a full-width colon, then text; the closing quote makes sure
            // the text ends there.
            RunUntil(() => Play.Screen(Chat + "/ChatUI/ChatView_All").Contains(me + "：world\""));
            string view = Play.Screen(Chat + "/ChatUI/ChatView_All");
            Assert.Contains(me + "：hello\"", view);
            Assert.Contains(me + "：world\"", view);

            // A second line within the second is refused with the game's own notice.
            Play.Type(Chat + "/ChatUI/InputChat", "again");
            // Only half a second passes, so the game's delay check refuses "again".
            Host.Run(0.5f);
            view = Play.Screen(Chat + "/ChatUI/ChatView_All");
            Assert.Contains(fcGameText.Instance.GetText("GT_Chat_Delay_Msg"), view);
            // The refused line never reaches the view.
            Assert.DoesNotContain("again", view);
        }
        finally
        {
            Leave();
        }
    }

    // A new player's first battle is tutorial 1 (the tutorial map the server starts for the new
    // hero): the chat stays closed until it is complete; once the server has it, the game
    // connects the chat and a world line is shown.
    [Fact]
    public void ANewPlayerChatsOnlyAfterTutorialOne()
    {
        try
        {
            // Same nickname pattern as Enter, but the flow below goes by hand so the tutorial can
            // be checked before chat.
            string nickname = "Tu" + Guid.NewGuid().ToString("N").Substring(0, 4);
            Environment.SetEnvironmentVariable("STANDIN_ACCOUNT", "social-" + Guid.NewGuid().ToString("N"));
            // Sign out first so the launch signs in with the new account.
            com.unity3d.player.UnityPlayer.currentActivity.Logout_JalvetixSDK();
            Play.Start();
            // Confirms the first message box shown after launch, then signs in, selects the first
            // server and enters.
            Play.Click("UI_Global/Camera/UIS_MessageBox/UI/Buttons/OKButton");
            Play.Click("UI_Root/Camera/UIL_JalvetixLogin/View_Login/Btn_ChanceLogin");
            Play.Click("UI_Root/Camera/UIS_ServerSelect/Btn_Enter");
            Play.Click("UI_Root/Camera/UIS_ServerSelect/ChangeWindow/Base/ScrollView/Items/UIS_ServerItem/SelectBG");
            Play.Click("UI_Root/Camera/UIS_ServerSelect/ChangeWindow/Base/Btn_SelectEnter");
            // The nickname is typed, created and confirmed; the hero is then created, which starts
            // tutorial 1.
            Play.Type("UI_Root/Camera/UIM_NickName/InputNickName", nickname);
            Play.Click("UI_Root/Camera/UIM_NickName/CreateButton");
            Play.Click(Play.MessageBox + "Buttons/OKButton");
            Play.Click("UI_Root/Camera/UIM_CreateHero/BTN_Create");
            // Play.Tutorial is the path prefix of the tutorial UI; its Step1 shows the tutorial
            // battle is running.
            Play.Until(Play.Tutorial + "Step1");
            Assert.Equal(fcE_MISSION_TYPE.Tutorial, fcBattleManager.Instance._mission_data._mission_type);
            // Neither the player's chat flag nor the chat client's connection is set while the
            // tutorial runs.
            Assert.False(fcPlayerInfo.Instance.p_connect_chat);
            Assert.False(fcNetManager.Instance._net_client_chat.p_IsConnected);

            Play.Tutorial1();
            // The server has tutorial 1 among the player's completed tutorials.
            Assert.Contains(1u, GameState.Instance.PlayerByName(nickname).Tutorials);
            Assert.True(fcTutorialManager.Instance.IsComplete(1));
            // Only after that does ConnectChat find the channel notice.
            ConnectChat();

            Play.Click(Chat + "/SimpleChatUI/Btn_ShowChatUI");
            Play.Type(Chat + "/ChatUI/InputChat", "hi all");
            RunUntil(() => Play.Screen(Chat + "/ChatUI/ChatView_All").Contains(nickname + "：hi all\""));
            Assert.Contains(nickname + "：hi all\"", Play.Screen(Chat + "/ChatUI/ChatView_All"));
        }
        finally
        {
            Leave();
        }
    }

    /// <summary>
    /// Root path of the ranking screen.
    /// </summary>
    const string Ranking = "UI_Root/Camera/UIM_Ranking";

    [Fact]
    public void RankingShowsTheWorldsPlayersOnABoard()
    {
        try
        {
            Enter("Rk");
            Play.Click("UI_Root/Camera/UIM_Main/Btn_Rank");
            // The first part item's Background opens that part's board.
            Play.Click(Ranking + "/Part_ScrollView/Part_ScrollView/Grid/UIM_Ranking_PartItem/Background");
            // The board fills from the server, so the test waits for Borin's row.
            RunUntil(() => Play.Screen(Ranking + "/ScrollView").Contains("Name_Label \"Borin\""));
            string board = Play.Screen(Ranking + "/ScrollView");
            Assert.Contains("Name_Label \"Aria\"", board);
            Assert.Contains("Name_Label \"Borin\"", board);

            // The level board ranks by level: the highest resident first.
            fcUIManager.Instance.p_ranking_ui.SelectRanking(fcE_RANKING_TYPE.PlayerLevelTotal);
            // A path with no index reads the first row. Cyra at level 30 is above Borin at 25 and
            // Aria at 20, so she must be first.
            RunUntil(() => Play.Screen(Ranking + "/ScrollView/Grid/UIM_Ranking_Item").Contains("Name_Label \"Cyra\""));
            Assert.Contains("Name_Label \"Cyra\"", Play.Screen(Ranking + "/ScrollView/Grid/UIM_Ranking_Item"));
        }
        finally
        {
            Leave();
        }
    }

    /// <summary>
    /// Root path of the guild list screen.
    /// </summary>
    const string GuildList = "UI_Root/Camera/UIM_Guild_GuildList";

    [Fact]
    public void GuildListShowsTheResidentsGuilds()
    {
        try
        {
            string me = Enter("Gd");
            Play.Click("UI_Root/Camera/UIM_Main/Btn_Guild");
            // The list writes "Lv 1" without a dot, unlike the guild info's "Lv.1".
            RunUntil(() => Play.Screen(GuildList + "/Guild_ScrollView").Contains("GuildName_Label \"Lv 1 Iron\""));
            string list = Play.Screen(GuildList + "/Guild_ScrollView");
            Assert.Contains("GuildName_Label \"Lv 1 Dawn\"", list);
            Assert.Contains("GuildName_Label \"Lv 1 Iron\"", list);
            // The master label is the GT_Guild_MASTER text, " : ", then the master's name.
            Assert.Contains(fcGameText.Instance.GetText("GT_Guild_MASTER") + " : Borin", list);

            // A search without a name is refused with the game's own message.
            Play.Click(GuildList + "/Btn_Search");
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            Assert.Contains(fcGameText.Instance.GetText("GT_Guild_Error_Message_10"), Play.Screen(Play.MessageBox.TrimEnd('/')));
            Play.Click(Play.MessageBox + "Buttons/CenterButton");

            // A search by name lists only the guild found.
            Play.Type(GuildList + "/Input", "iro");
            Play.Click(GuildList + "/Btn_Search");
            // The old list may still be drawn, so the wait needs Iron present and Dawn gone.
            RunUntil(() => Play.Screen(GuildList + "/Guild_ScrollView").Contains("Iron") && !Play.Screen(GuildList + "/Guild_ScrollView").Contains("Dawn"));
            list = Play.Screen(GuildList + "/Guild_ScrollView");
            Assert.Contains("GuildName_Label \"Lv 1 Iron\"", list);
            Assert.DoesNotContain("Dawn", list);
        }
        finally
        {
            Leave();
        }
    }

    [Fact]
    public void GuildCreateRefusesATooShortAndATakenName()
    {
        try
        {
            string me = Enter("Gc");
            Play.Click("UI_Root/Camera/UIM_Main/Btn_Guild");
            Play.Until(GuildList + "/Guild_ScrollView/Grid/UIM_Guild_List_Item");
            Play.Click(GuildList + "/Btn_Create");
            // Prefix of the create window's controls; it ends in "/" so names join directly.
            string window = GuildList + "/CreateWindow/BG/";

            // The game's own length rule, before anything is sent.
            Play.Type(window + "Input", "D");
            Play.Click(window + "Btn_Create");
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            // The refusal is GT_Name_System_Message_02 with {Value} replaced by 2, the minimum the
            // game shows.
            string refusal = fcGameText.Instance.GetText("GT_Name_System_Message_02").Replace("{Value}", "2");
            Assert.Contains(refusal, Play.Screen(Play.MessageBox.TrimEnd('/')));
            Play.Click(Play.MessageBox + "Buttons/CenterButton");

            // A resident's guild name: the server refuses it and the game shows its message.
            Play.Type(window + "Input", "Dawn");
            Play.Click(window + "Btn_Create");
            // Dawn is a resident's guild, so the refusal comes from the server's answer and needs
            // frames to arrive.
            RunUntil(() => Play.Screen(Play.MessageBox.TrimEnd('/')).Contains(fcGameText.Instance.GetText("GT_Guild_Error_Message_2")));
            // A GuildNo of 0 means the player has no guild on the server.
            Assert.Equal(0, GameState.Instance.PlayerByName(me).GuildNo);
        }
        finally
        {
            Leave();
        }
    }
    /// <summary>
    /// Root path of the guild info part, shared by the guild tests and the helpers below.
    /// </summary>
    const string Guild = "UI_Root/Camera/UIM_Guild/Part_GuildInfo";

    // Another player of this world: an account of its own, signed in on another device up to the
    // main menu (a new hero and tutorial 1), then gone (the server notes when its link closed).
    static Player Other(string name)
    {
        // Taken before the other device closes, so a logout time later than this one can only come
        // from this departure.
        DateTime left;
        using (OtherPlayer other = new OtherPlayer("social-" + Guid.NewGuid().ToString("N")))
        {
            // The other device goes through nickname, hero and tutorial 1 to the main menu.
            other.ToMainMenu(name);
            left = DateTime.UtcNow;
        }
        // Leaving the using block closes the link; the wait lasts until the server notes the
        // logout, strictly after the time taken.
        RunUntil(() => GameState.Instance.PlayerByName(name).LastLogout > left);
        return GameState.Instance.PlayerByName(name);
    }

    // A new player's guild from the guild list's create window (a rule picked before, if given,
    // in a first opening that is closed; no rule given: the window's own).
    static GameServer.Guild CreateGuild(string me, string joinRule, string pickedBefore = null)
    {
        // Opens the guild list and waits for a row, so that the create button belongs to a drawn
        // list.
        Play.Click("UI_Root/Camera/UIM_Main/Btn_Guild");
        Play.Until(GuildList + "/Guild_ScrollView/Grid/UIM_Guild_List_Item");
        Play.Click(GuildList + "/Btn_Create");
        // With pickedBefore, a rule is clicked in a first opening that is then closed, and the
        // window is opened anew.
        if (pickedBefore != null)
        {
            Play.Click(GuildList + "/CreateWindow/BG/" + pickedBefore);
            Play.Click(GuildList + "/CreateWindow/BG/Btn_Exit");
            // The window must be inactive before it is reopened, or the second click would hit the
            // still open window.
            RunUntil(() => !Commands.Find(GuildList + "/CreateWindow").activeInHierarchy);
            Play.Click(GuildList + "/Btn_Create");
        }
        // A null joinRule keeps whatever the window shows on opening.
        if (joinRule != null)
            Play.Click(GuildList + "/CreateWindow/BG/" + joinRule);
        // The guild is named "G" plus the nickname, for example "GGi3f9c" for "Gi3f9c".
        Play.Type(GuildList + "/CreateWindow/BG/Input", "G" + me);
        Play.Click(GuildList + "/CreateWindow/BG/Btn_Create");
        // The member list of the new guild appears, then its master label must show this player.
        Play.Until(Guild + "/Guild_ScrollView/Grid/UIM_Guild_PlayerList_Item");
        RunUntil(() => Play.Screen(Guild).Contains("GuildMasterName_Label \"" + me + "\""));
        // The guild is fetched from the server by the player's guild number there.
        return GameState.Instance.Guild(GameState.Instance.PlayerByName(me).GuildNo);
    }

    [Fact]
    public void AnotherPlayerAsksFromTheListIsAcceptedAndTheTwoChatInTheGuild()
    {
        try
        {
            string me = Enter("Gi");
            // The chat must be connected before the guild exists; the guild chat further down
            // depends on it.
            ConnectChat();
            // Btn_Accept makes a guild that takes members by approval.
            GameServer.Guild guild = CreateGuild(me, "Btn_Accept");
            string info = Play.Screen(Guild);
            Assert.Contains("GuildName_Label \"Lv.1 G" + me + "\"", info);
            Assert.Contains("GuildMasterName_Label \"" + me + "\"", info);
            // One member of fifty places.
            Assert.Contains("GuildPersonsCount_Label \"1/50\"", info);
            Assert.Equal(fcE_GUILD_MEMBER_GRADE.MASTER, fcUIManager.Instance.p_guild_ui.p_my_grade);
            // The options: askers' leader heroes must be level 5.
            Play.Click(Guild + "/Guild_btn/Btn_Option");
            string option = Guild + "/Option/Base/";
            // The level typed in the option window becomes the guild's AcceptableLevel once saved.
            Play.Type(option + "Input", "5");
            Play.Click(option + "Btn_Save");
            // The info part shows the required level as " 5 Lv".
            RunUntil(() => Play.Screen(Guild).Contains(" 5 Lv\""));
            Assert.Equal(5, guild.AcceptableLevel);
            Assert.Contains(" 5 Lv\"", Play.Screen(Guild));

            // A second device with its own new account; the using block signs it out at the end.
            using (OtherPlayer other = new OtherPlayer("social-" + Guid.NewGuid().ToString("N")))
            {
                // Another player finds the guild (it takes members by approval) by name and asks:
                // its level 1 hero is refused by the guild's rule.
                other.ToMainMenu("B" + me);
                // The other device's chat must be connected for its guild chat further down.
                ConnectChat(other);
                other.Click("UI_Root/Camera/UIM_Main/Btn_Guild");
                other.Type(GuildList + "/Input", "G" + me);
                other.Click(GuildList + "/Btn_Search");
                // Polls the other device up to 20 times, half a second apart, until exactly one
                // row is listed, which splits the dump into 2 pieces.
                for (int i = 0; i < 20 && other.Screen(GuildList + "/Guild_ScrollView/Grid").Split("UIM_Guild_List_Item").Length != 2; i++)
                    other.Do("wait 0.5");
                other.Click(GuildList + "/Guild_ScrollView/Grid/UIM_Guild_List_Item/BG");
                // The request steps are kept in one action because the player asks twice.
                Action ask = () =>
                {
                    other.Click(Guild + "/Btn_Register");
                    other.Type(Guild + "/RegisterWindow/BG/Input", "let me in");
                    other.Click(Guild + "/RegisterWindow/BG/Btn_Send");
                };
                ask();
                // The other device's Until returns text, so the button's text and the box's dump
                // are searched together for the refusal.
                Assert.Contains(fcGameText.Instance.GetText("GT_Guild_Request_Error_5"), other.Until(Play.MessageBox + "Buttons/CenterButton") + other.Screen(Play.MessageBox.TrimEnd('/')));
                other.Click(Play.MessageBox + "Buttons/CenterButton");
                // The refused request never reaches the server.
                Assert.Empty(guild.Requests);

                // The master lowers the level to 1; the player asks again.
                if (!Commands.Find(Guild + "/Option/Base").activeInHierarchy)
                    Play.Click(Guild + "/Guild_btn/Btn_Option");
                // The option window may have closed after its first save, so it is opened again if
                // needed before typing 1.
                Play.Type(option + "Input", "1");
                Play.Click(option + "Btn_Save");
                // The new level must reach the server before the second request, or it would be
                // refused again.
                RunUntil(() => guild.AcceptableLevel == 1);
                ask();
                // Dismisses the confirmation of the sent request on the other device.
                other.Click(Play.MessageBox + "Buttons/CenterButton");

                // The master, online, learns of it at once and accepts.
                RunUntil(() => fcPlayerInfo.Instance.p_guild_info._new_guild_request);
                Play.Click(Guild + "/Guild_btn/Btn_RequestList");
                string rows = Guild + "/Request/BG/Request_ScrollView/Grid";
                // The request's message "let me in" appears in its row.
                RunUntil(() => Play.Screen(rows).Contains("Contents_Label \"let me in\""));
                Assert.Contains("Contents_Label \"let me in\"", Play.Screen(rows));
                // Btn_Ok on the only row accepts that request.
                Play.Click(rows + "/UIM_Guild_Request_List_Item/Btn_Ok");
                // The client's request list empties once the server confirms.
                RunUntil(() => fcUIManager.Instance.p_guild_ui.p_guild_info.p_request_list.p_scroll.p_item_list.Count == 0);
                Assert.Empty(fcUIManager.Instance.p_guild_ui.p_guild_info.p_request_list.p_scroll.p_item_list);
                // The other player now belongs to this guild on the server.
                Assert.Equal(guild.No, GameState.Instance.PlayerByName("B" + me).GuildNo);

                // The new member writes in the guild's chat and the master reads it; the master answers.
                // Its game learns it from the server's notice: the chat offers the guild tab, drawn as a tab is chosen.
                other.Click(Chat + "/SimpleChatUI/Btn_ShowChatUI");
                // Switches between the whisper and all tabs, up to 20 times half a second apart,
                // so the tabs are drawn anew until the guild tab appears.
                for (int i = 0; i < 20 && !other.Screen(Chat + "/ChatUI/Tabs").Contains("Btn_Guild"); i++)
                {
                    other.Do("wait 0.5");
                    other.Click(Chat + "/ChatUI/Tabs/Btn_" + (i % 2 == 0 ? "Whisper" : "All"));
                }
                // With the guild tab shown, the other device opens the guild view and writes
                // there.
                other.Click(Chat + "/ChatUI/Tabs/Btn_Guild");
                other.Until(Chat + "/ChatUI/ChatView_Guild");
                other.Type(Chat + "/ChatUI/InputChat", "hello guild");
                Play.Click(Chat + "/SimpleChatUI/Btn_ShowChatUI");
                Play.Click(Chat + "/ChatUI/Tabs/Btn_Guild");
                // Up to 50 steps of 0.1 seconds for the line to reach the master.
                for (int i = 0; i < 50 && !Play.Screen(Chat + "/ChatUI/ChatView_Guild").Contains("B" + me + "：hello guild"); ++i)
                    Host.Run(0.1f);
                // On failure, the message shows both devices' chat screens, separated by a dashed
                // line.
                Assert.True(Play.Screen(Chat + "/ChatUI/ChatView_Guild").Contains("B" + me + "：hello guild"), Play.Screen(Chat) + "\n----\n" + other.Screen(Chat));
                Play.Type(Chat + "/ChatUI/InputChat", "welcome");
                // The other device's Until waits for the given text in that view and returns it.
                Assert.Contains(me + "：welcome", other.Until(Chat + "/ChatUI/ChatView_Guild", me + "：welcome"));
            }
            // The master's chat is closed before it goes back to the guild screens.
            Play.Click(Chat + "/ChatUI/Btn_Close");

            // Back to the menu and in again: the guild lists both members.
            Play.Click(Guild + "/Request/BG/Btn_back");
            Play.Click("UI_Global/Camera/UIM_TitleBar/Btn_Home");
            Play.Click("UI_Root/Camera/UIM_Main/Btn_Guild");
            // The count is drawn on reopening, so the test waits for it to read 2/50.
            RunUntil(() => Play.Screen(Guild).Contains("GuildPersonsCount_Label \"2/50\""));
            info = Play.Screen(Guild);
            Assert.Contains("GuildPersonsCount_Label \"2/50\"", info);
            Assert.Contains("B" + me, info);

            // The master may not leave a guild that has members: the game's own refusal.
            Play.Click(Guild + "/Guild_btn/Btn_Secede");
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            Assert.Contains(fcGameText.Instance.GetText("GT_Guild_Error_Message_8"), Play.Screen(Play.MessageBox.TrimEnd('/')));
            // The refusal leaves both members in the guild on the server.
            Assert.Equal(2, guild.Members.Count);
        }
        finally
        {
            Leave();
        }
    }
    // The row under the parent whose label shows the text.
    static Transform Row(Transform rows, string label, string text)
    {
        // Takes the first active child whose label contains the text. Every active child must have
        // that label, since it is read without a null check.
        for (int i = 0; i < rows.childCount; ++i)
        {
            Transform row = rows.GetChild(i);
            if (row.gameObject.activeInHierarchy && row.Find(label).GetComponent<UILabel>().text.Contains(text))
                return row;
        }
        // When no row matches, each child's name, active flag and label text, or "-" without a
        // label, goes into the exception message.
        string seen = "";
        for (int i = 0; i < rows.childCount; ++i)
        {
            UILabel shown = rows.GetChild(i).Find(label) != null ? rows.GetChild(i).Find(label).GetComponent<UILabel>() : null;
            seen += rows.GetChild(i).name + " " + rows.GetChild(i).gameObject.activeInHierarchy + " " + (shown != null ? shown.text : "-") + "\n";
        }
        throw new Exception("no row " + text + "\n" + seen);
    }

    // Clicks the button of that row (as the Player's click does).
    static void ClickRow(Transform row, string button)
    {
        // The button is clicked by its scene path, the same way any other click in these tests is
        // made.
        Play.Click(Play.PathOf(row.Find(button)));
    }

    static void ClickRow(string grid, string label, string text, string button)
    {
        // Waits for the grid to exist, then finds the row by its label and clicks the button under
        // it.
        ClickRow(Row(Play.Until(grid).transform, label, text), button);
    }

    static void ClickMember(string name, string button)
    {
        // Members are found by their nickname label in the guild's member grid.
        ClickRow(Guild + "/Guild_ScrollView/Grid", "PlayerNickName_Label", name, button);
    }

    [Fact]
    public void GuildMasterWritesTheNoticeMakesAStaffAndHandsOver()
    {
        try
        {
            string me = Enter("Gm");
            // Btn_Auto makes an open guild that takes members at once.
            GameServer.Guild guild = CreateGuild(me, "Btn_Auto");
            using (OtherPlayer other = new OtherPlayer("social-" + Guid.NewGuid().ToString("N")))
            {
                // Another player joins the open guild from the list at once.
                other.ToMainMenu("S" + me);
                other.Click("UI_Root/Camera/UIM_Main/Btn_Guild");
                other.Type(GuildList + "/Input", "G" + me);
                other.Click(GuildList + "/Btn_Search");
                for (int i = 0; i < 20 && other.Screen(GuildList + "/Guild_ScrollView/Grid").Split("UIM_Guild_List_Item").Length != 2; i++)
                    other.Do("wait 0.5");
                other.Click(GuildList + "/Guild_ScrollView/Grid/UIM_Guild_List_Item/BG");
                // In an open guild Register joins at once, and the box only confirms it.
                other.Click(Guild + "/Btn_Register");
                other.Click(Play.MessageBox + "Buttons/CenterButton");
                // Btn_Secede shows the other device is now a member.
                other.Until(Guild + "/Guild_btn/Btn_Secede");
            }
            Player staff = GameState.Instance.PlayerByName("S" + me);
            // Home, so that the main menu loads the guild's log.
            Play.Click("UI_Global/Camera/UIM_TitleBar/Btn_Home");

            // The main menu fetches the guild's log from the web API: the chat shows who joined.
            Play.Until("UI_Root/Camera/UIM_Main");
            Play.Click(Chat + "/SimpleChatUI/Btn_ShowChatUI");
            // The join notice is GT_Guild_System_Message_CAST_ADD_GUILD_MEMBER with {Value} set to
            // the new member's name.
            RunUntil(() => Play.Screen(Chat + "/ChatUI/ChatView_All").Contains(fcGameText.Instance.GetText("GT_Guild_System_Message_CAST_ADD_GUILD_MEMBER").Replace("{Value}", "S" + me)));
            Play.Click(Chat + "/ChatUI/Btn_Close");
            // The small chat bar returns once the window has closed.
            Play.Until(Chat + "/SimpleChatUI");
            Play.Click("UI_Root/Camera/UIM_Main/Btn_Guild");
            // Reopening the guild shows the new count.
            RunUntil(() => Play.Screen(Guild).Contains("GuildPersonsCount_Label \"2/50\""));

            // The guild's rank tab lists the other by guild points, the player's own entry apart.
            Play.Click("UI_Root/Camera/UIM_Guild/GuildRank");
            // The player's own entry is drawn apart in the rank part with its own Player_Label.
            RunUntil(() => Play.Screen("UI_Root/Camera/UIM_Guild/Part_GuildRank").Contains("Player_Label \"" + me + "\""));
            string rank = Play.Screen("UI_Root/Camera/UIM_Guild/Part_GuildRank");
            Assert.Contains("S" + me, rank);
            Assert.Contains("Player_Label \"" + me + "\"", rank);
            Play.Click("UI_Root/Camera/UIM_Guild/GuildInfo");
            // The info tab has to be back before the notice can be clicked.
            Play.Until(Guild + "/Notice_Input");

            // The notice: the master clicks it, writes and saves.
            Play.Click(Guild + "/Notice_Input/ScrollView/Notice");
            Play.Type(Guild + "/Notice_Input", "Raid at nine");
            Play.Click(Guild + "/Btn_IntroSave");
            // The notice is saved on the server.
            RunUntil(() => guild.Notice == "Raid at nine");
            Assert.Equal("Raid at nine", guild.Notice);
            Assert.Contains("Notice \"Raid at nine\"", Play.Screen(Guild + "/Notice_Input"));

            // One member becomes staff through the grade window.
            ClickMember("S" + me, "BG");
            // Prefix of the master's buttons in the popup opened by a member's row.
            string popup = "UI_Root/Camera/UIM_Guild/UIM_Guild_Popup_Item/UIM_Guild_MasterButton/button/";
            Play.Click(popup + "Btn_Grade");
            // Btn_PartMaster picks staff; the OK box confirms the change.
            Play.Click(Guild + "/ClassChange/BG/Btn_PartMaster");
            Play.Click(Guild + "/ClassChange/BG/Btn_Confirm");
            Play.Click(Play.MessageBox + "Buttons/OKButton");
            // The grade reaches the server record; the center button then closes the result.
            RunUntil(() => staff.GuildGrade == (byte)fcE_GUILD_MEMBER_GRADE.STAFF);
            Play.Click(Play.MessageBox + "Buttons/CenterButton");

            // The master hands the guild over to the staff member and becomes staff.
            ClickMember("S" + me, "BG");
            Play.Click(popup + "Btn_Grade");
            // Btn_Master hands the mastership to that member.
            Play.Click(Guild + "/ClassChange/BG/Btn_Master");
            Play.Click(Guild + "/ClassChange/BG/Btn_Confirm");
            Play.Click(Play.MessageBox + "Buttons/OKButton");
            // The old master's client reads its own grade as staff afterwards.
            RunUntil(() => fcUIManager.Instance.p_guild_ui.p_my_grade == fcE_GUILD_MEMBER_GRADE.STAFF);
            // On the server, the guild's master is the former staff member.
            Assert.Equal(staff.Uid, guild.MasterNo);
            Assert.Equal(fcE_GUILD_MEMBER_GRADE.STAFF, fcUIManager.Instance.p_guild_ui.p_my_grade);
        }
        finally
        {
            Leave();
        }
    }
    [Fact]
    public void APlayerAsksOneGuildJoinsAnOpenOneAndQuitsIt()
    {
        try
        {
            string me = Enter("Gj");
            Play.Click("UI_Root/Camera/UIM_Main/Btn_Guild");
            // The grid of the guild list, searched by name for each visit.
            string rows = GuildList + "/Guild_ScrollView/Grid";
            RunUntil(() => Play.Screen(rows).Contains("Iron"));
            Player mine = GameState.Instance.PlayerByName(me);
            // Iron is found as the guild of its resident member Borin.
            GameServer.Guild iron = GameState.Instance.Guild(GameState.Instance.PlayerByName("Borin").GuildNo);

            // The guild by approval: a visit, the register window, a message; the request waits.
            ClickRow(rows, "GuildName_Label", "Iron", "BG");
            // Visiting Iron shows its introduction text.
            RunUntil(() => Play.Screen(Guild + "/Introduction_Input").Contains("Welcome to Iron."));
            Play.Click(Guild + "/Btn_Register");
            Play.Type(Guild + "/RegisterWindow/BG/Input", "hello Iron");
            Play.Click(Guild + "/RegisterWindow/BG/Btn_Send");
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            // GT_Guild_Message_3 confirms the request was sent and now waits.
            Assert.Contains(fcGameText.Instance.GetText("GT_Guild_Message_3"), Play.Screen(Play.MessageBox.TrimEnd('/')));
            Play.Click(Play.MessageBox + "Buttons/CenterButton");
            // The server holds a request from this player carrying the typed message.
            Assert.Contains(iron.Requests, r => r.PlayerNo == mine.Uid && r.Message == "hello Iron");
            Assert.Equal(0, mine.GuildNo);

            // The open guild takes the player at once and opens as the player's own.
            Play.Click("UI_Global/Camera/UIM_TitleBar/Btn_Home");
            Play.Click("UI_Root/Camera/UIM_Main/Btn_Guild");
            RunUntil(() => Play.Screen(rows).Contains("Dawn"));
            ClickRow(rows, "GuildName_Label", "Dawn", "BG");
            Play.Click(Guild + "/Btn_Register");
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            Play.Click(Play.MessageBox + "Buttons/CenterButton");
            // Joining opens Dawn as the player's own guild, whose member list shows the player.
            RunUntil(() => Play.Screen(Guild + "/Guild_ScrollView").Contains(me));
            GameServer.Guild dawn = GameState.Instance.Guild(mine.GuildNo);
            Assert.Equal("Dawn", dawn.Name);
            // Joining Dawn removes the pending request to Iron on the server.
            Assert.DoesNotContain(iron.Requests, r => r.PlayerNo == mine.Uid);
            // The client grade is plain member.
            Assert.Equal(fcE_GUILD_MEMBER_GRADE.MEMBER, fcUIManager.Instance.p_guild_ui.p_my_grade);
            Assert.Contains(me, Play.Screen(Guild + "/Guild_ScrollView"));

            // A member leaves the guild and is back at the main menu without one.
            Play.Click(Guild + "/Guild_btn/Btn_Secede");
            // OK confirms leaving.
            Play.Click(Play.MessageBox + "Buttons/OKButton");
            RunUntil(() => fcPlayerInfo.Instance.p_guild_info._guild_no == 0);
            Assert.Equal(0, mine.GuildNo);
            // The server drops the player from Dawn's members too.
            Assert.DoesNotContain(mine.Uid, dawn.Members);
            Assert.Equal(0, fcPlayerInfo.Instance.p_guild_info._guild_no);
        }
        finally
        {
            Leave();
        }
    }
    [Fact]
    public void AMasterAloneDisbandsTheGuild()
    {
        try
        {
            string me = Enter("Gx");
            // Accept picked, the window closed and opened again: it shows Auto, and the guild is open.
            GameServer.Guild guild = CreateGuild(me, null, "Btn_Accept");
            // The reopened window falls back to Auto, so the guild is open.
            Assert.Contains("Type_Label \"" + fcGameText.Instance.GetText("GT_Guild_AUTO") + "\"", Play.Screen(Guild));
            Play.Click(Guild + "/Guild_btn/Btn_Secede");
            Play.Until(Play.MessageBox + "Buttons/OKButton");
            // Leaving alone offers GT_Guild_Message_9 before OK.
            Assert.Contains(fcGameText.Instance.GetText("GT_Guild_Message_9"), Play.Screen(Play.MessageBox.TrimEnd('/')));
            Play.Click(Play.MessageBox + "Buttons/OKButton");
            RunUntil(() => fcPlayerInfo.Instance.p_guild_info._guild_no == 0);
            // The server no longer has a guild with that number, so the lookup gives null.
            Assert.Null(GameState.Instance.Guild(guild.No));
            Assert.Equal(0, GameState.Instance.PlayerByName(me).GuildNo);
            Assert.Equal(0, fcPlayerInfo.Instance.p_guild_info._guild_no);
        }
        finally
        {
            Leave();
        }
    }
    [Fact]
    public void GuildLevelsUpRaisesASkillWithItsPointsAndRefusesWhenTooFew()
    {
        try
        {
            string me = Enter("Gl");
            GameServer.Guild guild = CreateGuild(me, "Btn_Auto");
            // The guild has earned 500 points (what its members' play brings in).
            guild.Point = 500;
            Play.Click("UI_Global/Camera/UIM_TitleBar/Btn_Home");
            Play.Click("UI_Root/Camera/UIM_Main/Btn_Guild");
            // Reopening makes the client load the new points.
            Play.Until(Guild + "/Guild_ScrollView/Grid/UIM_Guild_PlayerList_Item");
            Play.Click("UI_Root/Camera/UIM_Guild/GuildSkill");
            string skills = "UI_Root/Camera/UIM_Guild/Part_GuildSkill";
            Play.Until(skills + "/ScrollView/Items/UIM_Guild_GuildSkill_Item");
            Assert.Contains("Level_Label \"Lv.1\"", Play.Screen(skills));
            // The skill part shows level 1 and 500 points.
            Assert.Contains("Point_Label \"500\"", Play.Screen(skills));

            // Level 2 costs 300 guild points.
            string purchase = "UI_Global/Camera/UIG_Purchase/PurchaseWindow/BG/";
            Play.Click(skills + "/Btn_LevelUp");
            // The purchase window's OK sends the level up.
            Play.Click(purchase + "Btn_Ok");
            RunUntil(() => Play.Screen(skills).Contains("Level_Label \"Lv.2\""));
            Assert.Equal(2, guild.Level);
            Assert.Contains("Level_Label \"Lv.2\"", Play.Screen(skills));
            // 500 minus the level cost of 300 leaves 200.
            Assert.Contains("Point_Label \"200\"", Play.Screen(skills));

            // The skill's first level costs 100.
            Play.Click(skills + "/ScrollView/Items/UIM_Guild_GuildSkill_Item/Plus/Btn_Plus");
            Play.Click(skills + "/PurchaseWindow/BG/Btn_Ok");
            // One of three levels.
            RunUntil(() => Play.Screen(skills).Contains("Count_Label \"1 / 3\""));
            Assert.Equal((ushort)1, guild.Skills[5001]);
            // 200 minus 100 leaves 100 on the server.
            Assert.Equal(100, guild.Point);
            Assert.Contains("Count_Label \"1 / 3\"", Play.Screen(skills));

            // Level 3 costs 1000: the game's own check refuses it before anything is sent.
            Play.Click(skills + "/Btn_LevelUp");
            // 100 points are fewer than the 1000 needed, so the client refuses before sending.
            Play.Click(purchase + "Btn_Ok");
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            Assert.Contains(fcGameText.Instance.GetText("GT_Guild_Faild_UseGuildPoint"), Play.Screen(Play.MessageBox.TrimEnd('/')));
            // The server level stays 2.
            Assert.Equal(2, guild.Level);
        }
        finally
        {
            Leave();
        }
    }
    // The chat socket opens once tutorial 1 is complete (Play.ToMainMenu runs it on each device):
    // the game connects by itself on the main menu, and its chat's world view tells the channel entered.
    internal static void ConnectChat(OtherPlayer other = null)
    {
        // Keeps the part of the text before its first "{", so the check matches whatever channel
        // fills the placeholder; a text without "{" is kept whole.
        string entered = fcGameText.Instance.GetText("GT_Enter_Chat_Channel").Split('{')[0];
        // With another device, the same check runs through that device's own clicks and waits.
        if (other != null)
        {
            other.Click(Chat + "/SimpleChatUI/Btn_ShowChatUI");
            other.Until(Chat + "/ChatUI/ChatView_All", entered);
            other.Click(Chat + "/ChatUI/Btn_Close");
            return;
        }
        Play.Click(Chat + "/SimpleChatUI/Btn_ShowChatUI");
        // The notice appears only after the client has connected by itself, which takes frames.
        RunUntil(() => Play.Screen(Chat + "/ChatUI/ChatView_All").Contains(entered));
        Play.Click(Chat + "/ChatUI/Btn_Close");
    }

    [Fact]
    public void GuildChatReachesTheGuildAndWhispersAreRefusedByTheGamesChecks()
    {
        try
        {
            string me = Enter("Gt");
            // The chat is connected before the guild is made, so the new guild can add the
            // player's chat link.
            ConnectChat();
            // A new guild registers the player's chat link to the guild's group.
            CreateGuild(me, "Btn_Auto");

            Play.Click(Chat + "/SimpleChatUI/Btn_ShowChatUI");
            Play.Click(Chat + "/ChatUI/Tabs/Btn_Guild");
            // The guild view appears once its tab is chosen.
            Play.Until(Chat + "/ChatUI/ChatView_Guild");
            Play.Type(Chat + "/ChatUI/InputChat", "hello guild");
            // The player's own guild line comes back from the server.
            RunUntil(() => Play.Screen(Chat + "/ChatUI/ChatView_Guild").Contains(me + "：hello guild"));

            // A whisper to a player who is not online: the server says so and the game shows it.
            Play.Click(Chat + "/ChatUI/Tabs/Btn_Whisper");
            // Aria is a resident who is not online.
            Play.Type(Chat + "/ChatUI/ChatUI_Whisper/InputName", "Aria");
            // 1.5 seconds pass before the line so the chat delay does not refuse it.
            Host.Run(1.5f);
            Play.Type(Chat + "/ChatUI/InputChat", "hi Aria");
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            // The server's not-connected answer shows as GT_Not_Connect_Player.
            Assert.Contains(fcGameText.Instance.GetText("GT_Not_Connect_Player"), Play.Screen(Play.MessageBox.TrimEnd('/')));
            Play.Click(Play.MessageBox + "Buttons/CenterButton");

            // A whisper to oneself is refused before anything is sent.
            Play.Type(Chat + "/ChatUI/ChatUI_Whisper/InputName", me);
            Host.Run(1.5f);
            Play.Type(Chat + "/ChatUI/InputChat", "hi me");
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            // The game's own check shows GT_Same_Name.
            Assert.Contains(fcGameText.Instance.GetText("GT_Same_Name"), Play.Screen(Play.MessageBox.TrimEnd('/')));
        }
        finally
        {
            Leave();
        }
    }
    [Fact]
    public void FriendsRefuseOneRequestAcceptTheOtherAndDeleteThatFriend()
    {
        try
        {
            string me = Enter("Fd");
            // The server record, read again after each step.
            Player mine = GameState.Instance.PlayerByName(me);
            Play.Click("UI_Root/Camera/UIM_Main/Btn_FriendInfo");
            Play.Until(Friend + "/Friend_GameFriend");
            Play.Click(Friend + "/Notify");
            Play.Click(Friend + "/Friend_Notify/Tab_ReceiveList");
            string received = Friend + "/Friend_Notify/ReceiveList_ScrollView/Grid";
            GameObject held = Play.Until(received + "/UIM_Friend_Player_Item");
            // Waits until the first drawn rows are destroyed, which shows the server's list has
            // been drawn.
            RunUntil(() => held == null);

            // Refuse Aria's request, accept Borin's.
            ClickRow(received, "Name_Label", "Aria", "BG");
            Play.Click(Friend + "/UIM_Friend_Popup/Btn_Refuse");
            RunUntil(() => !Play.Screen(received).Contains("Aria"));
            string list = Play.Screen(received);
            Assert.DoesNotContain("Aria", list);
            Assert.Contains("Borin", list);
            // The refusal removes Aria's uid from the requests the player received on the server.
            Assert.DoesNotContain(GameState.Instance.PlayerByName("Aria").Uid, mine.BuddyRequestsReceived);
            ClickRow(received, "Name_Label", "Borin", "BG");
            Play.Click(Friend + "/UIM_Friend_Popup/Btn_Accept");
            // Accepting Borin gives the server record exactly one buddy.
            RunUntil(() => mine.Buddies.Count == 1);

            // The friends tab lists Borin only; deleting him empties it.
            Play.Click(Friend + "/GameFriend");
            string friends = Friend + "/Friend_GameFriend/GameFriend_ScrollView/Grid";
            RunUntil(() => Play.Screen(friends).Contains("Borin"));
            Assert.DoesNotContain("Aria", Play.Screen(friends));
            // Borin's row opens the popup with the delete button.
            ClickRow(friends, "Name_Label", "Borin", "BG");
            Play.Click(Friend + "/UIM_Friend_Popup/Btn_Delete");
            // The client list empties once the server confirms.
            RunUntil(() => fcPlayerInfo.Instance.p_game_friend_list.Count == 0);
            Assert.Empty(mine.Buddies);
            Assert.Empty(fcPlayerInfo.Instance.p_game_friend_list);
            // The grid no longer shows Borin.
            Assert.DoesNotContain("Borin", Play.Screen(friends));
        }
        finally
        {
            Leave();
        }
    }
    [Fact]
    public void GuildBoardsRankTheWorldsGuildsAndTheGuildsMembers()
    {
        try
        {
            string me = Enter("Gb");
            // An open guild, so the other device joins it at once.
            CreateGuild(me, "Btn_Auto");
            // Another player, on another device, finds the open guild by its name and joins it.
            using (OtherPlayer other = new OtherPlayer("social-" + Guid.NewGuid().ToString("N")))
            {
                other.ToMainMenu("M" + me);
                other.Click("UI_Root/Camera/UIM_Main/Btn_Guild");
                other.Type(GuildList + "/Input", "G" + me);
                other.Click(GuildList + "/Btn_Search");
                // Same poll as elsewhere: up to 20 half-second waits for exactly one listed row.
                for (int i = 0; i < 20 && other.Screen(GuildList + "/Guild_ScrollView/Grid").Split("UIM_Guild_List_Item").Length != 2; i++)
                    other.Do("wait 0.5");
                other.Click(GuildList + "/Guild_ScrollView/Grid/UIM_Guild_List_Item/BG");
                other.Click(Guild + "/Btn_Register");
                other.Click(Play.MessageBox + "Buttons/CenterButton");
                // Btn_Secede shows the other device has joined.
                other.Until(Guild + "/Guild_btn/Btn_Secede");
            }
            // The Knight's blade (equip point 20) equipped on the hero screen.
            Play.Click("UI_Global/Camera/UIM_TitleBar/Btn_Home");
            Play.Click("UI_Root/Camera/UIM_Main/Btn_Hero");
            string inven = "UI_Root/Camera/UIM_HeroInfo_Scene_Equip/UIM_HeroInfo_View_Base/Control_Pos/Center_View/UIM_HeroInfo_View_Inven/";
            // InvenCell finds the inventory cell holding item 1006.
            Play.Click(ItemsJobTests.InvenCell(inven + "ScrollView_Inven/", 1006));
            Play.Click(inven + "UIM_Popup_ItemInfo/Btn_Action");
            // The blade's equip point brings the battle point to 20.
            RunUntil(() => fcPlayerInfo.Instance.GetBattlePoint() == 20);
            Play.Click("UI_Global/Camera/UIM_TitleBar/Btn_Home");
            Play.Click("UI_Root/Camera/UIM_Main/Btn_Rank");
            string parts = Ranking + "/Part_ScrollView/Part_ScrollView/Grid";
            Play.Until(parts + "/UIM_Ranking_PartItem");
            // Half a second lets the parts finish drawing.
            Host.Run(0.5f);

            // The level part's guild board: guilds by their members' levels.
            Transform part = Row(Play.Until(parts).transform, "Part_Label", fcGameText.Instance.GetText("GT_Ranking_Tab_PlayerLevel"));
            ClickRow(part, "Background");
            Host.Run(0.5f);
            // The sub-part list sits under the part's Tween; its guild entry is chosen by label.
            ClickRow(Row(part.Find("Tween"), "SubPart_Label", fcGameText.Instance.GetText("GT_Ranking_SubTab_PlayerLevelGuild")), "Background");
            RunUntil(() => Play.Screen(Ranking + "/ScrollView").Contains("G" + me));
            string board = Play.Screen(Ranking + "/ScrollView");
            Assert.Contains("G" + me, board);
            // The board holds this guild and the resident guild Dawn.
            Assert.Contains("Dawn", board);

            // The battle power part's member board: the two members by their power (the player's
            // own row first, in its info), with the guild's level.
            part = Row(Play.Until(parts).transform, "Part_Label", fcGameText.Instance.GetText("GT_Ranking_Tab_BattlePoint"));
            ClickRow(part, "Background");
            Host.Run(0.5f);
            ClickRow(Row(part.Find("Tween"), "SubPart_Label", fcGameText.Instance.GetText("GT_Ranking_SubTab_BattlePointTotalGuildMember")), "Background");
            // (the total board, asked for when the part opened, may come first: it lists the residents)
            RunUntil(() => Play.Screen(Ranking + "/ScrollView").Contains("M" + me) && !Play.Screen(Ranking + "/ScrollView").Contains("Borin"));
            string power = fcGameText.Instance.GetText("GT_Power_Score");
            // The member row is found by its Player/Name_Label, and its Player object holds the
            // fields read below.
            Transform member = Row(Commands.Find(Ranking + "/ScrollView/Grid").transform, "Player/Name_Label", "M" + me).Find("Player");
            Assert.Equal("Lv 1 G" + me, member.Find("GuildName_Label").GetComponent<UILabel>().text);
            // The other member has no equipment, so its power reads with {Value} set to 0.
            Assert.Equal(power.Replace("{Value}", "0"), member.Find("Player_Point_Label").GetComponent<UILabel>().text);
            string mine = Play.Screen(Ranking + "/Info");
            // The player's own info shows first place with a power of 20.
            Assert.Contains("Rank_Label \"" + fcGameText.Instance.GetText("GT_Th").Replace("{Value}", "1") + "\"", mine);
            Assert.Contains("Point_Label \"" + power.Replace("{Value}", "20") + "\"", mine);
        }
        finally
        {
            Leave();
        }
    }
    [Fact]
    public void AnotherPlayersInfoShowsTheirHeroLevelAndGuild()
    {
        try
        {
            Enter("Op");
            Play.Click("UI_Root/Camera/UIM_Main/Btn_FriendInfo");
            Play.Until(Friend + "/Friend_GameFriend");
            Play.Click(Friend + "/Notify");
            Play.Click(Friend + "/Friend_Notify/Tab_ReceiveList");
            string received = Friend + "/Friend_Notify/ReceiveList_ScrollView/Grid";
            GameObject held = Play.Until(received + "/UIM_Friend_Player_Item");
            RunUntil(() => held == null);
            // Aria's received request row opens the popup with the info button.
            ClickRow(received, "Name_Label", "Aria", "BG");
            Play.Click(Friend + "/UIM_Friend_Popup/Btn_Info");

            string window = "UI_Global/Camera/UIM_TitleBar/UIM_OtherPlayerInfo";
            // The window fills from the server, so the test waits for Dawn.
            RunUntil(() => Play.Screen(window).Contains("GuildName_Label \"Dawn\""));
            string info = Play.Screen(window);
            Assert.Contains("PlayerName_Label \"Lv.20 Aria\"", info);
            Assert.Contains("GuildName_Label \"Dawn\"", info);
            // The client keeps the other hero's info keyed by the uid as ulong; its name is
            // converted to text with ConvertString.
            Assert.Equal("Aria", fcNetManager.ConvertString(fcPlayerInfo.Instance.p_other_hero_info[(ulong)GameState.Instance.PlayerByName("Aria").Uid].player_name));

            // The background closes the window.
            Play.Click(window + "/Back");
            // One second for the window to close.
            Host.Run(1f);
            // Find returns null once the window is gone.
            Assert.Null(Commands.Find(window));
        }
        finally
        {
            Leave();
        }
    }
    // Another player, on another device, finds this one among the recommended players and asks friendship.
    static OtherPlayer AsksFriendship(string me, string name)
    {
        // The caller owns the returned device and disposes it.
        OtherPlayer other = new OtherPlayer("social-" + Guid.NewGuid().ToString("N"));
        other.ToMainMenu(name);
        other.Click("UI_Root/Camera/UIM_Main/Btn_FriendInfo");
        other.Until(Friend + "/Friend_GameFriend");
        other.Click(Friend + "/Notify");
        other.Click(Friend + "/Friend_Notify/Tab_RecommendFriend");
        // The other device searches by this player's nickname among recommended players.
        other.Type(Friend + "/Friend_Notify/Search_Input", me);
        other.Click(Friend + "/Friend_Notify/Btn_Search");
        // Polls up to 20 times until exactly one row is shown.
        for (int i = 0; i < 20 && other.Screen(Friend + "/Friend_Notify/RecommendFriend_ScrollView/Grid").Split("UIM_Friend_Player_Item").Length != 2; i++)
            other.Do("wait 0.5");
        other.Click(Friend + "/Friend_Notify/RecommendFriend_ScrollView/Grid/UIM_Friend_Player_Item/BG");
        // Btn_Friend in the popup sends the request; the center button dismisses its confirmation.
        other.Click(Friend + "/UIM_Friend_Popup/Btn_Friend");
        other.Click(Play.MessageBox + "Buttons/CenterButton");
        return other;
    }

    // The other player's help to its one friend, from its friends tab.
    static void Helps(OtherPlayer other)
    {
        other.Click(Friend + "/GameFriend");
        // The other device has exactly one friend, so the first row is that friend.
        other.Until(Friend + "/Friend_GameFriend/GameFriend_ScrollView/Grid/UIM_Friend_Player_Item");
        other.Click(Friend + "/Friend_GameFriend/GameFriend_ScrollView/Grid/UIM_Friend_Player_Item/FriendList/Btn_Send");
        // Blind on the row shows the help was sent.
        other.Until(Friend + "/Friend_GameFriend/GameFriend_ScrollView/Grid/UIM_Friend_Player_Item/FriendList/Blind");
    }

    [Fact]
    public void AFriendsHelpIsReceivedAsFriendPoints()
    {
        try
        {
            string me = Enter("Fh");
            // The server record, read at the end.
            Player mine = GameState.Instance.PlayerByName(me);
            using OtherPlayer other = AsksFriendship(me, "H" + me);
            Play.Click("UI_Root/Camera/UIM_Main/Btn_FriendInfo");
            Play.Until(Friend + "/Friend_GameFriend");
            Play.Click(Friend + "/Notify");
            Play.Click(Friend + "/Friend_Notify/Tab_ReceiveList");
            string received = Friend + "/Friend_Notify/ReceiveList_ScrollView/Grid";
            GameObject held = Play.Until(received + "/UIM_Friend_Player_Item");
            RunUntil(() => held == null);
            // The request from the new friend, found by name.
            ClickRow(received, "Name_Label", "H" + me, "BG");
            Play.Click(Friend + "/UIM_Friend_Popup/Btn_Accept");
            // The server gets one buddy when the request is accepted.
            RunUntil(() => mine.Buddies.Count == 1);

            // The new friend helps this player; this player helps back, then takes the help with the
            // all-points button, which now says it collects.
            Helps(other);
            Play.Click(Friend + "/GameFriend");
            string friends = Friend + "/Friend_GameFriend/GameFriend_ScrollView/Grid";
            RunUntil(() => Play.Screen(friends).Contains("H" + me));
            Transform row = Row(Play.Until(friends).transform, "Name_Label", "H" + me);
            // The row's buttons are under FriendList.
            ClickRow(row.Find("FriendList"), "Btn_Send");
            // Btn_Receive is shown once a help is waiting.
            RunUntil(() => row.Find("FriendList/Btn_Receive").gameObject.activeInHierarchy);
            // The all-points button's label changes to GT_AllReceive.
            RunUntil(() => Play.Screen(Friend + "/Friend_GameFriend/Btn_AllPoint").Contains("Label \"" + fcGameText.Instance.GetText("GT_AllReceive") + "\""));
            Play.Click(Friend + "/Friend_GameFriend/Btn_AllPoint");
            // One help is worth the data's friend help point.
            int help = fcDataManager.Instance._other_data._friend_help_point;
            // The player's BuddyPoint count reaches exactly one help.
            RunUntil(() => fcPlayerInfo.Instance.FindItemCount(fcE_ITEM_GAMEPOINT_TYPE.BuddyPoint) == help);
            // The reward label starts with the points text, the count and " / ".
            Assert.Contains(fcGameText.Instance.GetText("GT_Friend_FriendPoint") + " " + help + " / ", Play.Screen(Friend + "/Friend_GameFriend/Reward_Label"));
            // No help waits on the server any longer.
            Assert.Empty(mine.HelpWaiting);
        }
        finally
        {
            Leave();
        }
    }
    [Fact]
    public void TheMasterRenamesTheGuildFromItsOptions()
    {
        try
        {
            string me = Enter("Go");
            GameServer.Guild guild = CreateGuild(me, "Btn_Auto");
            // The option window's name field and save; the purchase window asks (the name costs
            // GuildNameChangeCost carat, none in the data) and the guild takes the name.
            Play.Click(Guild + "/Guild_btn/Btn_Option");
            string option = Guild + "/Option/Base/";
            Play.Type(option + "NameInput", "N" + me);
            Play.Click(option + "Btn_GuildNameSave");
            // The name costs carat, so the purchase window's OK is needed.
            Play.Click("UI_Global/Camera/UIG_Purchase/PurchaseWindow/BG/Btn_Ok");
            RunUntil(() => Play.Screen(Guild).Contains("GuildName_Label \"Lv.1 N" + me + "\""));
            // The server guild takes the new name.
            Assert.Equal("N" + me, guild.Name);
            Assert.Contains("GuildName_Label \"Lv.1 N" + me + "\"", Play.Screen(Guild));

            // Another guild's name is refused with the game's message.
            if (!Commands.Find(Guild + "/Option/Base").activeInHierarchy)
                Play.Click(Guild + "/Guild_btn/Btn_Option");
            // Dawn belongs to a resident.
            Play.Type(option + "NameInput", "Dawn");
            Play.Click(option + "Btn_GuildNameSave");
            Play.Click("UI_Global/Camera/UIG_Purchase/PurchaseWindow/BG/Btn_Ok");
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            // The server refuses the taken name with GT_Guild_Error_Message_2.
            Assert.Contains(fcGameText.Instance.GetText("GT_Guild_Error_Message_2"), Play.Screen(Play.MessageBox.TrimEnd('/')));
            // The guild keeps its previous name.
            Assert.Equal("N" + me, guild.Name);
        }
        finally
        {
            Leave();
        }
    }
    [Fact]
    public void TheAdvancedSearchFindsTheGuildInTheLevelRangeThenNone()
    {
        try
        {
            string me = Enter("Ga");
            // Another player's guild that takes no one, for leader heroes of level 3 and up.
            Player master = Other("A" + me);
            // The guild is built straight on the server with a new uid, its name and its master's
            // uid.
            GameServer.Guild guild = new GameServer.Guild(GameState.Instance.NewUid(), "S" + me, master.Uid);
            guild.JoinType = 2;
            // Only leader heroes of level 3 or higher.
            guild.AcceptableLevel = 3;
            master.GuildNo = guild.No;
            master.GuildGrade = 2;
            // Once added, the server lists the guild.
            GameState.Instance.Guilds.Add(guild);
            Play.Click("UI_Root/Camera/UIM_Main/Btn_Guild");
            Play.Until(GuildList + "/Guild_ScrollView/Grid/UIM_Guild_List_Item");
            // The search window: guilds that take no one, levels 3 to 60, find it alone.
            string window = GuildList + "/SearchWindow/BG/";
            Play.Click(GuildList + "/Btn_HighSearch");
            // The filter for guilds that take no one.
            Play.Click(window + "DISABLE");
            // The first plus shows 2, so the minimum starts at 1. At 2 nothing is searched. At 3
            // the search finds the guild, since its level 3 is in range. At 4 the previous result
            // is checked first, then the window is reopened, raised to 4 and searched again.
            for (int min = 2; min <= 4; ++min)
            {
                if (min == 4)
                {
                    RunUntil(() => Play.Screen(GuildList + "/Guild_ScrollView/Grid").Contains("S" + me));
                    // Exactly one row is found, which splits the dump into 2 pieces.
                    Assert.Equal(2, Play.Screen(GuildList + "/Guild_ScrollView/Grid").Split("UIM_Guild_List_Item").Length);
                    Play.Click(GuildList + "/Btn_HighSearch");
                }
                Play.Click(window + "Btn_MinPlus");
                // Each plus is waited for on the label before the next step.
                RunUntil(() => Play.Screen(window + "Min_Label").Contains("\"" + min + "\""));
                if (min >= 3)
                    Play.Click(window + "Btn_HighSearch");
            }
            // Levels 4 to 60: none, and the game says so.
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            // At a minimum of 4 the guild is out of range, and GT_Guild_Error_Message_10 reports
            // none.
            Assert.Contains(fcGameText.Instance.GetText("GT_Guild_Error_Message_10"), Play.Screen(Play.MessageBox.TrimEnd('/')));
        }
        finally
        {
            Leave();
        }
    }

    [Fact]
    public void TheMasterSetsTheWorldFlagShownInTheGuildsInfo()
    {
        try
        {
            string me = Enter("Gn");
            // The player's flag becomes the second nation's (the flag window), then the player's guild shows it.
            const string flags = "UI_Root/Camera/UIM_Main/FlagChange/Base/";
            // Opens the player's info, then its flag change window.
            Play.Click("UI_Root/Camera/UIM_Main/CharacterInfo/Btn_PlayerInfo");
            Play.Click("UI_Root/Camera/UIM_Main/Tween_PlayerInfo/PlayerInfo/Btn_PlayerFlagChange");
            Play.Click(flags + "Btn_More");
            // [1] is the second flag item.
            Play.Click(flags + "Tween/ScrollView/Grid/UIM_FlagItem[1]/BG");
            Play.Click(flags + "Btn_Change");
            // The flag change costs, so the purchase window's OK is needed.
            Play.Click("UI_Global/Camera/UIG_Purchase/PurchaseWindow/BG/Btn_Ok");
            // Waits for the client's country to read 6002.
            RunUntil(() => fcPlayerInfo.Instance._user_country == 6002);
            GameServer.Guild guild = CreateGuild(me, "Btn_Auto");
            // The options: the world flag, saved and confirmed; opened again, they show it kept.
            Play.Click(Guild + "/Guild_btn/Btn_Option");
            string option = Guild + "/Option/Base/";
            Play.Until(option + "Btn_FlagSettingSave");
            // On opening, the flag setting's On button shows Master_Select.
            Assert.Contains("Master_Select", Play.Screen(option + "Btn_On"));
            Play.Click(option + "Btn_Off");
            // Off is saved and confirmed with OK.
            Play.Click(option + "Btn_FlagSettingSave");
            Play.Click(Play.MessageBox + "Buttons/OKButton");
            // The server's guild nation is expected to read 6001 after saving Off.
            RunUntil(() => guild.NationCode == 6001);
            Play.Click(option + "Btn_back");
            // The option window must close before it is reopened.
            RunUntil(() => !Commands.Find(Guild + "/Option").activeSelf);
            Play.Click(Guild + "/Guild_btn/Btn_Option");
            Play.Until(option + "Btn_Off/ALL_Select");
            // Reopened, Off is shown selected, and Master_Select appears nowhere in the window.
            Assert.DoesNotContain("Master_Select", Play.Screen(option.TrimEnd('/')));
            // The guild info shows its flag.
            Assert.True(Commands.Find(Guild + "/Flag").activeInHierarchy);
        }
        finally
        {
            Leave();
        }
    }
    [Fact]
    public void AMemberTakesOverAGuildWhoseMasterIsLongAway()
    {
        try
        {
            string me = Enter("Gv");
            // A guild whose master last played eight days ago (beyond the member's seven).
            Player master = Other("V" + me);
            // The last logout is moved eight days back on the server.
            master.LastLogout = DateTime.UtcNow.AddDays(-8);
            GameServer.Guild guild = new GameServer.Guild(GameState.Instance.NewUid(), "W" + me, master.Uid);
            master.GuildNo = guild.No;
            master.GuildGrade = 2;
            // Master and guild are linked on the server before the player searches.
            GameState.Instance.Guilds.Add(guild);
            // The player finds it by name and joins (it takes members at once).
            Play.Click("UI_Root/Camera/UIM_Main/Btn_Guild");
            Play.Until(GuildList + "/Guild_ScrollView/Grid/UIM_Guild_List_Item");
            Play.Type(GuildList + "/Input", "W" + me);
            Play.Click(GuildList + "/Btn_Search");
            // Exactly one row, which splits the dump into 2 pieces.
            RunUntil(() => Play.Screen(GuildList + "/Guild_ScrollView/Grid").Split("UIM_Guild_List_Item").Length == 2);
            ClickRow(GuildList + "/Guild_ScrollView/Grid", "GuildName_Label", "W" + me, "BG");
            // The guild takes the player at once; the center button closes the notice.
            Play.Click(Guild + "/Btn_Register");
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            Play.Click(Play.MessageBox + "Buttons/CenterButton");
            // Btn_ChangeMaster appears in the guild buttons once the player is a member of a guild
            // whose master is long away.
            RunUntil(() => Play.Screen(Guild + "/Guild_btn").Contains("Btn_ChangeMaster"));
            // On failure, the guild info dump is the message.
            Assert.True(Commands.Find(Guild + "/Guild_btn/Btn_ChangeMaster").activeInHierarchy, Play.Screen(Guild));
            Play.Click(Guild + "/Guild_btn/Btn_ChangeMaster");
            // OK confirms taking over.
            Play.Click(Play.MessageBox + "Buttons/OKButton");
            RunUntil(() => fcUIManager.Instance.p_guild_ui.p_my_grade == fcE_GUILD_MEMBER_GRADE.MASTER);
            // The server's master is now this player.
            Assert.Equal(GameState.Instance.PlayerByName(me).Uid, guild.MasterNo);
            // The old master's grade byte becomes 1.
            Assert.Equal((byte)1, master.GuildGrade);
            Assert.Equal(fcE_GUILD_MEMBER_GRADE.MASTER, fcUIManager.Instance.p_guild_ui.p_my_grade);
        }
        finally
        {
            Leave();
        }
    }
    [Fact]
    public void WhispersGoBetweenTwoOnlinePlayers()
    {
        try
        {
            string me = Enter("Wh");
            // Both devices need their chat connected before either whispers.
            ConnectChat();
            using (OtherPlayer other = new OtherPlayer("social-" + Guid.NewGuid().ToString("N")))
            {
                // Another device signs in as another account; each whispers through its chat screen.
                other.ToMainMenu("K" + me);
                ConnectChat(other);
                Play.Click(Chat + "/SimpleChatUI/Btn_ShowChatUI");
                Play.Click(Chat + "/ChatUI/Tabs/Btn_Whisper");
                Play.Type(Chat + "/ChatUI/ChatUI_Whisper/InputName", "K" + me);
                // 1.5 seconds keep the line outside the chat delay.
                Host.Run(1.5f);
                Play.Type(Chat + "/ChatUI/InputChat", "hi there");
                // The sender's own whisper view shows the line.
                RunUntil(() => Play.Screen(Chat + "/ChatUI/ChatView_Whisper").Contains("hi there"));

                other.Click(Chat + "/SimpleChatUI/Btn_ShowChatUI");
                other.Click(Chat + "/ChatUI/Tabs/Btn_Whisper");
                // The other device's Until returns the whisper view's text, which must contain the
                // line.
                Assert.Contains("hi there", other.Until(Chat + "/ChatUI/ChatView_Whisper"));
                other.Type(Chat + "/ChatUI/ChatUI_Whisper/InputName", me);
                // The other device waits 1.5 seconds before its line.
                other.Do("wait 1.5");
                other.Type(Chat + "/ChatUI/InputChat", "hello back");
                // The answer reaches this player's whisper view.
                RunUntil(() => Play.Screen(Chat + "/ChatUI/ChatView_Whisper").Contains("hello back"));
            }
        }
        finally
        {
            Leave();
        }
    }
    [Fact]
    public void PartyChatReachesTheRaidPartyInItsBattle()
    {
        try
        {
            string me = Enter("Pc");
            // Two more accounts that have signed in and left exist before the raid.
            Other("Q" + me);
            Other("R" + me);
            ConnectChat();

            // The raid from the PVE menu, auto matching on: the server makes the party and its battle starts.
            Play.Click("UI_Root/Camera/UIM_Main/Btn_PVE");
            string items = "UI_Root/Camera/UIM_Main/QuickMenu/Base/ScrollView/Items";
            // The quick menu row titled with the 3002 mission name; its Slot opens that mission.
            ClickRow(Row(Play.Until(items).transform, "Title_Label", fcGameText.Instance.GetText("GT_Mission_3002_Name")), "Slot");
            Play.Click("UI_Root/Camera/UIM_Stage/UI_Confirm/PopupAni/OKButton");
            Play.Until("UI_Root/Camera/UIM_Raid/Btn_Start");
            // Six tenths of a second pass before the auto toggle.
            Host.Run(0.6f);
            // Auto matching on; Start then sends the player in.
            Play.Click("UI_Root/Camera/UIM_Raid/AutoWindow/AutoToggle_On");
            Play.Click("UI_Root/Camera/UIM_Raid/Btn_Start");
            // The skill select's OK starts the battle.
            Play.Click("UI_Global/Camera/UIG_SelectSkill/UI_SelectSkill/Btn_OK");
            Play.Until("BattleSceneObject");
            // The party number is set once the server has made the party.
            RunUntil(() => fcPartyManager.Instance.p_party_info._no != 0);

            Play.Click(Chat + "/SimpleChatUI/Btn_ShowChatUI");
            Play.Click(Chat + "/ChatUI/Tabs/Btn_Party");
            // The party tab has its own input.
            Play.Type(Chat + "/ChatUI/InputPartyChat", "go go");
            // The line comes back in the party view.
            RunUntil(() => Play.Screen(Chat + "/ChatUI/ChatView_Party").Contains(me + "：go go"));
        }
        finally
        {
            Leave();
        }
    }

    /// <summary>
    /// The request part of the friend screen.
    /// </summary>
    const string Notify = Friend + "/Friend_Notify";
    /// <summary>
    /// The grid of the recommended players, searched by the tests below.
    /// </summary>
    const string Recommended = Notify + "/RecommendFriend_ScrollView/Grid";

    // The friend screen's request part, on its recommend tab, with the server's list shown.
    static void OpenRecommend()
    {
        Play.Click("UI_Root/Camera/UIM_Main/Btn_FriendInfo");
        Play.Until(Friend + "/Friend_GameFriend");
        // Notify opens on the recommend tab; the wait for a row shows the server's list has been
        // drawn.
        Play.Click(Friend + "/Notify");
        Play.Until(Recommended + "/UIM_Friend_Player_Item");
    }

    // The texts of the shown rows' names, in order.
    static string Names(string grid)
    {
        string names = "";
        // Waits for the grid before reading it.
        Transform rows = Play.Until(grid).transform;
        for (int i = 0; i < rows.childCount; ++i)
        {
            // Only active rows count; each adds its name label and ";", so two rows read "Lv.1
            // A;Lv.1 B;".
            if (rows.GetChild(i).gameObject.activeInHierarchy)
                names += rows.GetChild(i).Find("Name_Label").GetComponent<UILabel>().text + ";";
        }
        return names;
    }

    // A friend request from the recommended player's row; the game confirms it.
    static void AskRecommended(string name)
    {
        // The row's request button is found by name.
        ClickRow(Recommended, "Name_Label", name, "RecommendFriend/Btn_FriendRequest");
        Play.Until(Play.MessageBox + "Buttons/CenterButton");
        // The confirmation is the name followed at once by GT_Friend_RequestContents.
        Assert.Contains(name + fcGameText.Instance.GetText("GT_Friend_RequestContents"), Play.Screen(Play.MessageBox.TrimEnd('/')));
        Play.Click(Play.MessageBox + "Buttons/CenterButton");
        // The box must close before the next ask, or that ask's wait would find the old box.
        RunUntil(() => !Commands.Find(Play.MessageBox + "Buttons/CenterButton").activeInHierarchy);
    }

    [Fact]
    public void FriendsSearchByNameShowsTheTwoPlayersFound()
    {
        try
        {
            string me = Enter("Fs");
            // Two new players whose names contain this player's nickname.
            Other("X" + me);
            Other("Y" + me);
            OpenRecommend();
            // Both names contain the player's own, which the search leaves out.
            Play.Type(Notify + "/Search_Input", me);
            Play.Click(Notify + "/Btn_Search");
            // Both are found, X then Y; the player's own name, which also matches, is left out.
            RunUntil(() => Names(Recommended) == "Lv.1 X" + me + ";Lv.1 Y" + me + ";");
        }
        finally
        {
            Leave();
        }
    }

    [Fact]
    public void FriendsSearchForOneselfFindsNoOneAndTheGameSaysSo()
    {
        try
        {
            string me = Enter("Fo");
            OpenRecommend();
            // Only the player's own name matches, so the search finds no one.
            Play.Type(Notify + "/Search_Input", me);
            Play.Click(Notify + "/Btn_Search");
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            // The game shows GT_Friend_Seach_Error.
            Assert.Contains(fcGameText.Instance.GetText("GT_Friend_Seach_Error"), Play.Screen(Play.MessageBox.TrimEnd('/')));
        }
        finally
        {
            Leave();
        }
    }

    [Fact]
    public void FriendsRecommendTheTwoNewestPlayersAndBothAreAskedFromTheirRows()
    {
        try
        {
            string me = Enter("Fm");
            // Other returns each player's server record once it has signed out.
            Player x = Other("X" + me);
            Player y = Other("Y" + me);
            OpenRecommend();
            // The most recently active players come first: the two just made, the newer first.
            Assert.StartsWith("Lv.1 Y" + me + ";Lv.1 X" + me + ";", Names(Recommended));
            // Asking X first, then Y.
            AskRecommended(x.Name);
            AskRecommended(y.Name);
            // Both asked players have left the recommended list.
            Assert.DoesNotContain(me, Names(Recommended));
            long mine = GameState.Instance.PlayerByName(me).Uid;
            // Each of them holds this player's uid among received requests.
            Assert.Contains(mine, x.BuddyRequestsReceived);
            Assert.Contains(mine, y.BuddyRequestsReceived);
        }
        finally
        {
            Leave();
        }
    }

    [Fact]
    public void FriendsCancelOneOfTwoSentRequests()
    {
        try
        {
            string me = Enter("Fc");
            Player mine = GameState.Instance.PlayerByName(me);
            Player x = Other("X" + me);
            Player y = Other("Y" + me);
            OpenRecommend();
            AskRecommended(x.Name);
            AskRecommended(y.Name);

            // The sent-requests tab lists both; cancelling X's leaves Y's.
            Play.Click(Notify + "/Tab_RequestList");
            // The grid of sent requests.
            string sent = Notify + "/RequestList_ScrollView/Grid";
            // The list is drawn from the server, so the test waits for Y.
            RunUntil(() => Names(sent).Contains("Y" + me));
            Assert.Contains("X" + me, Names(sent));
            Assert.Contains("Y" + me, Names(sent));
            ClickRow(sent, "Name_Label", x.Name, "BG");
            // Btn_Cancel in the popup cancels the request to X.
            Play.Click(Friend + "/UIM_Friend_Popup/Btn_Cancel");
            RunUntil(() => !Names(sent).Contains("X" + me));
            Assert.Contains("Y" + me, Names(sent));
            // The server's sent list holds only Y's uid.
            Assert.Equal(new[] { y.Uid }, mine.BuddyRequestsSent.ToArray());
            Assert.DoesNotContain(mine.Uid, x.BuddyRequestsReceived);
            // The client's request list has one entry left.
            Assert.Single(fcPlayerInfo.Instance.p_request_friend_list);
        }
        finally
        {
            Leave();
        }
    }

    // Another Knight of the world, signed in on another device: the skill stones of the operator
    // command @angel typed in its chat, all put in its normal deck on the skill select before the
    // first stage's mission, whose OK keeps the deck (UpdateDeckInfoReq); then gone.
    static void KnightDeck(string name, params int[] skills)
    {
        using (OtherPlayer other = new OtherPlayer("social-" + Guid.NewGuid().ToString("N")))
        {
            // The other device is connected to chat before it types commands.
            other.ToMainMenu(name);
            ConnectChat(other);
            other.Click(Chat + "/SimpleChatUI/Btn_ShowChatUI");
            // One @angel command per skill key.
            foreach (int key in skills)
                other.Type(Chat + "/ChatUI/InputChat", "@angel " + key);
            other.Click(Chat + "/ChatUI/Btn_Close");
            string stage = "UI_Root/Camera/UIM_Stage/";
            // Starts the first stage's first mission and confirms.
            other.Click("UI_Root/Camera/UIM_Main/StartButton");
            other.Click(stage + "SV_WorldMap/WorldMap/Stage1/Enter_Stage1");
            other.Click(stage + "UI_Mission/UI/SV_Mission/Grid/MissionItem");
            other.Click(stage + "UI_Confirm/PopupAni/OKButton");
            string select = "UI_Global/Camera/UIG_SelectSkill/UI_SelectSkill/";
            // Skill i+1 from the list goes into deck slot i, so the first skill fills Skill_0.
            for (int i = 0; i < skills.Length; ++i)
            {
                other.Click(select + "SkillList_Grid/SkillItem" + (i + 1));
                other.Click(select + "Skill_" + i);
            }
            // OK keeps the deck; the battle scene shows it went through.
            other.Click(select + "Btn_OK");
            other.Until("BattleSceneObject");
        }
    }

    [Fact]
    public void SkillBoardRanksTheSkillsOfTheWorldsKnightDecks()
    {
        try
        {
            string me = Enter("Sb");
            // 2001 in two decks (other tests' decks may add to it) ranks above 5001 in one.
            KnightDeck("A" + me, 2001, 5001);
            // B's deck holds 2001 only.
            KnightDeck("B" + me, 2001);

            // The skill select before a stage's mission; its recommend button opens the board.
            string stage = "UI_Root/Camera/UIM_Stage/";
            Play.Click("UI_Root/Camera/UIM_Main/StartButton");
            Play.Click(stage + "SV_WorldMap/WorldMap/Stage1/Enter_Stage1");
            Play.Click(stage + "UI_Mission/UI/SV_Mission/Grid/MissionItem");
            Play.Click(stage + "UI_Confirm/PopupAni/OKButton");
            string select = "UI_Global/Camera/UIG_SelectSkill/UI_SelectSkill/";
            // Recommend opens the board on the skill select.
            Play.Click(select + "Btn_Recommend");
            string board = select + "UIG_Select_Skill_Recommend";
            Play.Until(board + "/SkillList/Grid/RecommendSkillItem");
            // A short wait lets the board's rows draw.
            Host.Run(0.2f);
            Assert.Contains("Title \"" + fcGameText.Instance.GetText("GT_Recommend_Skill_Title") + "\"", Play.Screen(board));
            Transform rows = Play.Until(board + "/SkillList/Grid").transform;
            // 2001 ranks first because it is in more decks.
            string[] expected = { "GT_Skill_Name_2001", "GT_Skill_Name_5001" };
            for (int i = 0; i < expected.Length; ++i)
            {
                Transform item = rows.GetChild(i);
                // Each rank label is GT_DeathMatch_Rank with {n} set to 1, then 2.
                Assert.Equal(fcGameText.Instance.GetText("GT_DeathMatch_Rank").Replace("{n}", (i + 1).ToString()), item.Find("Rank_Label").GetComponent<UILabel>().text);
                Assert.Equal(fcGameText.Instance.GetText(expected[i]), item.Find("SkillItemPos/SkillItem/SkillName").GetComponent<UILabel>().text);
            }
            Play.Click(board + "/BTN_Close");
            // The board is closed before Leave.
            RunUntil(() => !Commands.Find(board).activeSelf);
        }
        finally
        {
            Leave();
        }
    }

    /// <summary>
    /// The reward window under the friends tab.
    /// </summary>
    const string RewardWindow = Friend + "/Friend_GameFriend/UIM_Friend_RewardWindow";

    [Fact]
    public void FriendPointsBuyAFriendshipDrawShownInTheRewardWindow()
    {
        try
        {
            // Shares its prefix with another test; the Guid digits keep the names apart.
            string me = Enter("Fd");
            Player mine = GameState.Instance.PlayerByName(me);
            // A new friend (the request accepted) who helps this player; this player helps back.
            using OtherPlayer other = AsksFriendship(me, "D" + me);
            Play.Click("UI_Root/Camera/UIM_Main/Btn_FriendInfo");
            Play.Until(Friend + "/Friend_GameFriend");
            Play.Click(Friend + "/Notify");
            Play.Click(Friend + "/Friend_Notify/Tab_ReceiveList");
            GameObject held = Play.Until(Friend + "/Friend_Notify/ReceiveList_ScrollView/Grid/UIM_Friend_Player_Item");
            RunUntil(() => held == null);
            ClickRow(Friend + "/Friend_Notify/ReceiveList_ScrollView/Grid", "Name_Label", "D" + me, "BG");
            Play.Click(Friend + "/UIM_Friend_Popup/Btn_Accept");
            RunUntil(() => mine.Buddies.Count == 1);
            Helps(other);
            Play.Click(Friend + "/GameFriend");
            string friends = Friend + "/Friend_GameFriend/GameFriend_ScrollView/Grid";
            RunUntil(() => Play.Screen(friends).Contains("D" + me));
            // Help is sent first, then received.
            ClickRow(friends, "Name_Label", "D" + me, "FriendList/Btn_Send");
            ClickRow(friends, "Name_Label", "D" + me, "FriendList/Btn_Receive");
            // The draw's cost in friend points comes from the data.
            int cost = fcDataManager.Instance._other_data._friend_gamble_point;
            // One help must equal the cost, since the count is waited on to match.
            RunUntil(() => fcPlayerInfo.Instance.FindItemCount(fcE_ITEM_GAMEPOINT_TYPE.BuddyPoint) == cost);
            Assert.Equal(cost, fcPlayerInfo.Instance.FindItemCount(fcE_ITEM_GAMEPOINT_TYPE.BuddyPoint));

            // Enough points: the draw's button is not covered; the draw spends them for one prize of its group.
            Play.Click(Friend + "/Friend_GameFriend/Btn_Reward");
            // Rock sits next to the draw button; with enough points it is not active.
            Assert.False(Play.Until(RewardWindow + "/Ani/Reward/Btn_UsePoint").transform.parent.Find("Rock").gameObject.activeSelf);
            Play.Click(RewardWindow + "/Ani/Reward/Btn_UsePoint");
            // The prize window appears after the draw.
            Play.Until(RewardWindow + "/Ani/GetRewardWindow");
            // The window's points read 0 after the draw.
            RunUntil(() => Play.Screen(RewardWindow).Contains("Point_Label \"0\""));
            // The server record tells which prize came: gold 300 or carat 5.
            bool gold = mine.GoldReward > 0;
            Assert.True(gold ? mine.CaratReward == 0 && fcPlayerInfo.Instance.p_base_info.m_gold == 300 : mine.CaratReward == 5);
            string prize = Play.Screen(RewardWindow);
            // The dump writes the label's line break as backslash n between the prize text and its
            // amount.
            Assert.Contains("Value_Label \"" + fcGameText.Instance.GetText(gold ? "GT_Gold" : "GT_CaratReward") + "\\n" + (gold ? 300 : 5) + "\"", prize);
            Assert.Contains("Point_Label \"0\"", prize);
            // The points are spent.
            Assert.Equal(0, fcPlayerInfo.Instance.FindItemCount(fcE_ITEM_GAMEPOINT_TYPE.BuddyPoint));
            // No points left: the game covers the button again.
            Assert.True(Commands.Find(RewardWindow + "/Ani/Reward/Rock").activeInHierarchy);
        }
        finally
        {
            Leave();
        }
    }

    [Fact]
    public void AFriendshipDrawWithTooFewPointsIsCoveredAndRefused()
    {
        try
        {
            // A new player has no friend points.
            Enter("Fz");
            Play.Click("UI_Root/Camera/UIM_Main/Btn_FriendInfo");
            Play.Until(Friend + "/Friend_GameFriend");
            Play.Click(Friend + "/Friend_GameFriend/Btn_Reward");
            // The reward window opens whatever the points are.
            Play.Until(RewardWindow + "/Ani/RewardWindow");
            // The game's own check: without the points the draw button stays covered.
            Assert.True(Commands.Find(RewardWindow + "/Ani/Reward/Rock").activeInHierarchy);
        }
        finally
        {
            Leave();
        }
    }
}
