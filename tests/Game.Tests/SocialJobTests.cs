using System;
using GameServer;
using UnityEngine;
using Xunit;

// Jobs of issue 16: mail, friends, chat, rankings, guild, another player's info.
public class SocialJobTests
{
    const string Mail = "UI_Root/Camera/UIM_MailBox";

    // A new account (its own STANDIN_ACCOUNT) with a new player of a name no other test uses.
    static string Enter(string prefix)
    {
        string nickname = prefix + Guid.NewGuid().ToString("N").Substring(0, 4);
        Environment.SetEnvironmentVariable("STANDIN_ACCOUNT", "j16-" + Guid.NewGuid().ToString("N"));
        // The device's sign-in outlives a launch in this process: sign out so this one signs in anew.
        com.unity3d.player.UnityPlayer.currentActivity.Logout_JalvetixSDK();
        Play.Start();
        Play.ToMainMenu(nickname);
        return nickname;
    }

    static void RunUntil(Func<bool> done)
    {
        for (int i = 0; i < 5000 && !done(); ++i)
            Host.Run(EngineHost.FrameStep);
        Assert.True(done());
    }

    static void Leave()
    {
        // The player signs out through the game, so the next launch signs in anew.
        fcJalvetixSDK.Logout_JalvetixSDK();
        GameRun.Stop();
        com.unity3d.player.UnityPlayer.currentActivity.Logout_JalvetixSDK();
        Environment.SetEnvironmentVariable("STANDIN_ACCOUNT", null);
    }

    [Fact]
    public void MailListsTwoPresentsAndOpeningTheGoldOneAddsItsGold()
    {
        try
        {
            string me = Enter("Ml");
            // The welcome presents arrive with the game's new-present notice: the menu marks the mailbox.
            Play.Until("UI_Root/Camera/UIM_Main/Btn_MailBox/NewMaile");
            Play.Click("UI_Root/Camera/UIM_Main/Btn_MailBox");
            Play.Until(Mail + "/MailBox_ScrollView/Grid/MailBox_Item");
            string list = Play.Screen(Mail);
            Assert.Contains("Contents_Label \"" + fcGameText.Instance.GetText("GT_MailBox_Message_5001").Replace("{Value}", me) + "\"", list);
            Assert.Contains("Reward_Value \" X1,000\"", list);
            Assert.Equal(2, fcSingleton<fcUIManager>.Instance.p_mailbax_ui.p_present_list.Count);

            // The newest (gold) present comes first; opening it shows the reward and removes the row.
            Play.Click(Mail + "/MailBox_ScrollView/Grid/MailBox_Item/Btn_Get");
            Play.Until("UI_Global/Camera/UIG_RewardPopup/UI");
            Host.Run(0.1f);
            Assert.Single(fcSingleton<fcUIManager>.Instance.p_mailbax_ui.p_present_list);
            Assert.Equal(1000, fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold);
            Assert.Single(GameState.Instance.PlayerByName(me).Presents);
        }
        finally
        {
            Leave();
        }
    }

    const string Friend = "UI_Root/Camera/UIM_Friend";

    [Fact]
    public void FriendsAcceptTwoRequestsListTwoFriendsAndSendARequest()
    {
        try
        {
            string me = Enter("Fr");
            Play.Click("UI_Root/Camera/UIM_Main/Btn_FriendInfo");
            Play.Until(Friend + "/Friend_GameFriend");
            Assert.Empty(fcSingleton<fcPlayerInfo>.Instance.p_game_friend_list);

            // Two residents of the world asked this new player to be friends: accept both.
            Play.Click(Friend + "/Notify");
            Play.Click(Friend + "/Friend_Notify/Tab_ReceiveList");
            string received = Friend + "/Friend_Notify/ReceiveList_ScrollView/Grid/UIM_Friend_Player_Item";
            Play.Until(received);
            Host.Run(0.5f);
            Assert.Contains("Name_Label \"Lv.25 Borin\"", Play.Screen(Friend + "/Friend_Notify/ReceiveList_ScrollView"));
            for (int i = 0; i < 2; ++i)
            {
                Play.Click(received + "/BG");
                Play.Click(Friend + "/UIM_Friend_Popup/Btn_Accept");
                Host.Run(0.5f);
            }
            Assert.Empty(fcSingleton<fcPlayerInfo>.Instance.p_friend_info._receive_friend_list);

            // The friends tab lists both.
            Play.Click(Friend + "/GameFriend");
            Play.Until(Friend + "/Friend_GameFriend/GameFriend_ScrollView/Grid/UIM_Friend_Player_Item");
            Host.Run(0.1f);
            string friends = Play.Screen(Friend + "/Friend_GameFriend/GameFriend_ScrollView");
            Assert.Contains("Name_Label \"Lv.20 Aria\"", friends);
            Assert.Contains("Name_Label \"Lv.25 Borin\"", friends);
            Assert.Equal(2, fcSingleton<fcPlayerInfo>.Instance.p_game_friend_list.Count);

            // Help to the first friend: its row waits out the cooldown and that friend may receive it.
            Play.Click(Friend + "/Friend_GameFriend/GameFriend_ScrollView/Grid/UIM_Friend_Player_Item/FriendList/Btn_Send");
            Play.Until(Friend + "/Friend_GameFriend/GameFriend_ScrollView/Grid/UIM_Friend_Player_Item/FriendList/Blind");
            Player mine = GameState.Instance.PlayerByName(me);
            Assert.Single(mine.HelpSent);

            // A request to the third resident, found by name among the recommended players.
            Play.Click(Friend + "/Notify");
            Play.Click(Friend + "/Friend_Notify/Tab_RecommendFriend");
            Play.Until(Friend + "/Friend_Notify/RecommendFriend_ScrollView/Grid/UIM_Friend_Player_Item");
            Host.Run(0.5f);
            Assert.Contains("Name_Label \"Lv.30 Cyra\"", Play.Screen(Friend + "/Friend_Notify/RecommendFriend_ScrollView"));
            Play.Type(Friend + "/Friend_Notify/Search_Input", "Cyra");
            Play.Click(Friend + "/Friend_Notify/Btn_Search");
            Host.Run(0.5f);
            string found = Play.Screen(Friend + "/Friend_Notify/RecommendFriend_ScrollView");
            Assert.Contains("Cyra", found);
            Assert.DoesNotContain("Borin", found);
            Play.Click(Friend + "/Friend_Notify/RecommendFriend_ScrollView/Grid/UIM_Friend_Player_Item/BG");
            Play.Click(Friend + "/UIM_Friend_Popup/Btn_Friend");
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            Assert.Contains("Cyra" + fcGameText.Instance.GetText("GT_Friend_RequestContents"), Play.Screen(Play.MessageBox.TrimEnd('/')));
            Player cyra = GameState.Instance.PlayerByName("Cyra");
            Assert.Contains(GameState.Instance.PlayerByName(me).Uid, cyra.BuddyRequestsReceived);
        }
        finally
        {
            Leave();
        }
    }

    const string Chat = "UI_Global/Camera/UIG_Chat";

    [Fact]
    public void ChatSendsTwoWorldMessagesOverTheChatSocket()
    {
        try
        {
            string me = Enter("Ch");
            // The chat socket opens once the first tutorial is done: the game reports it, then
            // connects as its login does for such a player.
            fcNetManager.Instance.m_PacketHandler_System.Packet_TutorialCompleteReq(1);
            RunUntil(() => fcPlayerInfo.Instance.p_connect_chat);
            fcNetManager.Instance.m_packetHandler_Community.ConnectChat();
            RunUntil(() => fcNetManager.Instance._net_client_chat.p_IsConnected);
            Host.Run(1f);

            Play.Click(Chat + "/SimpleChatUI/Btn_ShowChatUI");
            Play.Type(Chat + "/ChatUI/InputChat", "hello");
            Host.Run(1.5f);
            Play.Type(Chat + "/ChatUI/InputChat", "world");
            Host.Run(0.5f);
            string view = Play.Screen(Chat + "/ChatUI/ChatView_All");
            Assert.Contains(me + "hello\"", view);
            Assert.Contains(me + "world\"", view);

            // A second line within the second is refused with the game's own notice.
            Play.Type(Chat + "/ChatUI/InputChat", "again");
            Host.Run(0.5f);
            view = Play.Screen(Chat + "/ChatUI/ChatView_All");
            Assert.Contains(fcGameText.Instance.GetText("GT_Chat_Delay_Msg"), view);
            Assert.DoesNotContain("again", view);
        }
        finally
        {
            Leave();
        }
    }

    const string Ranking = "UI_Root/Camera/UIM_Ranking";

    [Fact]
    public void RankingShowsTheWorldsPlayersOnABoard()
    {
        try
        {
            Enter("Rk");
            Play.Click("UI_Root/Camera/UIM_Main/Btn_Rank");
            Play.Click(Ranking + "/Part_ScrollView/Part_ScrollView/Grid/UIM_Ranking_PartItem/Background");
            Play.Until(Ranking + "/ScrollView/Grid/UIM_Ranking_Item");
            Host.Run(0.5f);
            string board = Play.Screen(Ranking + "/ScrollView");
            Assert.Contains("Name_Label \"Aria\"", board);
            Assert.Contains("Name_Label \"Borin\"", board);

            // The level board ranks by level: the highest resident first.
            fcUIManager.Instance.p_ranking_ui.SelectRanking(fcE_RANKING_TYPE.PlayerLevelTotal);
            Host.Run(1f);
            Assert.Contains("Name_Label \"Cyra\"", Play.Screen(Ranking + "/ScrollView/Grid/UIM_Ranking_Item"));
        }
        finally
        {
            Leave();
        }
    }

    const string GuildList = "UI_Root/Camera/UIM_Guild_GuildList";

    [Fact]
    public void GuildListShowsTheResidentsGuilds()
    {
        try
        {
            string me = Enter("Gd");
            Play.Click("UI_Root/Camera/UIM_Main/Btn_Guild");
            Play.Until(GuildList + "/Guild_ScrollView/Grid/UIM_Guild_List_Item");
            Host.Run(0.5f);
            string list = Play.Screen(GuildList + "/Guild_ScrollView");
            Assert.Contains("GuildName_Label \"Lv 1 Dawn\"", list);
            Assert.Contains("GuildName_Label \"Lv 1 Iron\"", list);
            Assert.Contains(fcGameText.Instance.GetText("GT_Guild_MASTER") + " : Borin", list);

            // A search without a name is refused with the game's own message.
            Play.Click(GuildList + "/Btn_Search");
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            Assert.Contains(fcGameText.Instance.GetText("GT_Guild_Error_Message_10"), Play.Screen(Play.MessageBox.TrimEnd('/')));
            Play.Click(Play.MessageBox + "Buttons/CenterButton");

            // A search by name lists only the guild found.
            Play.Type(GuildList + "/Input", "iro");
            Play.Click(GuildList + "/Btn_Search");
            Host.Run(1f);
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
            string window = GuildList + "/CreateWindow/BG/";

            // The game's own length rule, before anything is sent.
            Play.Type(window + "Input", "D");
            Play.Click(window + "Btn_Create");
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            string refusal = fcGameText.Instance.GetText("GT_Name_System_Message_02").Replace("{Value}", "2");
            Assert.Contains(refusal, Play.Screen(Play.MessageBox.TrimEnd('/')));
            Play.Click(Play.MessageBox + "Buttons/CenterButton");

            // A resident's guild name: the server refuses it and the game shows its message.
            Play.Type(window + "Input", "Dawn");
            Play.Click(window + "Btn_Create");
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            Host.Run(0.5f);
            Assert.Contains(fcGameText.Instance.GetText("GT_Guild_Error_Message_2"), Play.Screen(Play.MessageBox.TrimEnd('/')));
            Assert.Equal(0, GameState.Instance.PlayerByName(me).GuildNo);
        }
        finally
        {
            Leave();
        }
    }
}
