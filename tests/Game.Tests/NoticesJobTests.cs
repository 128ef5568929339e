using System;
using UnityEngine;
using Xunit;

// Jobs of the notices — a new present while signed in, the world's announcements, the chat's top notices.
public class NoticesJobTests
{
    const string Main = "UI_Root/Camera/UIM_Main/";
    const string Mail = "UI_Root/Camera/UIM_MailBox/";
    const string Chat = "UI_Global/Camera/UIG_Chat/";

    // A run of this test's own account (STANDIN_ACCOUNT) from the start to the main menu.
    static string Begin(string prefix)
    {
        string nickname = prefix + Guid.NewGuid().ToString("N").Substring(0, 4);
        ItemsJobTests.Start("notices-" + Guid.NewGuid().ToString("N"));
        Play.ToMainMenu(nickname);
        return nickname;
    }

    [Fact]
    public void APresentSentWhileSignedInMarksTheMailboxAndOpensIntoGold()
    {
        try
        {
            string me = Begin("Ps");
            // The welcome presents are seen: the mark goes once the mailbox was opened.
            Play.Until(Main + "Btn_MailBox/NewMaile");
            Play.Click(Main + "Btn_MailBox");
            Play.Until(Mail + "MailBox_ScrollView/Grid/MailBox_Item");
            Play.Click(Mail + "BlackBG");
            Play.Until(Main + "StartButton");
            Assert.False(Commands.Find(Main + "Btn_MailBox/NewMaile").activeSelf);

            // The operators' present command on the chat line: the server's new-present notice marks the mailbox.
            ItemsJobTests.Admin("@present Gold 500");
            Play.Until(Main + "Btn_MailBox/NewMaile");
            Assert.Equal(3, GameServer.GameState.Instance.PlayerByName(me).Presents.Count);

            // The new present comes first; opening it adds its gold.
            int gold = fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold;
            Play.Click(Main + "Btn_MailBox");
            ItemsJobTests.RunUntil(() => Play.Screen(Mail + "MailBox_ScrollView").Contains("Reward_Value \" X500\""), "the 500 gold present");
            string list = Play.Screen(Mail + "MailBox_ScrollView");
            Assert.Contains("Contents_Label \"" + fcGameText.Instance.GetText("GT_MailBox_Message_5500") + "\"", list);
            Assert.Contains("Reward_Value \" X500\"", list);
            Assert.Equal(3, fcSingleton<fcUIManager>.Instance.p_mailbax_ui.p_present_list.Count);
            Play.Click(Mail + "MailBox_ScrollView/Grid/MailBox_Item/Btn_Get");
            Play.Until("UI_Global/Camera/UIG_RewardPopup/UI");
            ItemsJobTests.RunUntil(() => fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold == gold + 500, "the 500 gold");
            Assert.Equal(2, GameServer.GameState.Instance.PlayerByName(me).Presents.Count);
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    // The operators' present of an item (@present Item count key): opened, it goes to the hero's
    // inventory (AddItemAck) and the reward popup names it.
    [Fact]
    public void AnItemPresentOpensIntoTheItem()
    {
        try
        {
            Begin("Pi");
            ItemsJobTests.Admin("@present Item 1 1011");
            Play.Until(Main + "Btn_MailBox/NewMaile");
            Play.Click(Main + "Btn_MailBox");
            Play.Until(Mail + "MailBox_ScrollView/Grid/MailBox_Item");
            Host.Run(0.1f);
            Play.Click(Mail + "MailBox_ScrollView/Grid/MailBox_Item/Btn_Get");
            Play.Until("UI_Global/Camera/UIG_RewardPopup/UI");
            ItemsJobTests.RunUntil(() => fcPlayerInfo.Instance.p_inven_item_manamger.FindItem(1011) != null, "the relic in the inventory");
            Assert.Contains(fcGameText.Instance.GetText("GT_ITEM_NAME_1011") + " x1", Play.Screen("UI_Global/Camera/UIG_RewardPopup/UI/NameInfo"));
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    [Fact]
    public void TheWorldsTwoAnnouncementsReachTheChatOnEntry()
    {
        try
        {
            Begin("An");
            // A returning player's entry (a new one's comes before its first battle, tutorial 1).
            ShopJobTests.ReEnter();
            // Each shows on the notice line and as a system line of the chat.
            string notify = Play.Screen("UI_Global/Camera/UIG_Notify");
            Assert.Contains("The servers restart at 06:00 for maintenance.", notify);
            Assert.Contains("The new world Aurora opens today.", notify);
            Play.Click(Chat + "SimpleChatUI/Btn_ShowChatUI");
            Play.Until(Chat + "ChatUI/ChatView_All");
            string view = Play.Screen(Chat + "ChatUI/ChatView_All");
            Assert.Contains("The servers restart at 06:00 for maintenance.", view);
            Assert.Contains("The new world Aurora opens today.", view);
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    [Fact]
    public void TheChatShowsTheTwoTopNoticesOfTheWebApi()
    {
        try
        {
            Begin("Tn");
            Play.Click(Chat + "SimpleChatUI/Btn_ShowChatUI");
            // The notices part shows once the web API's list is in.
            Play.Until(Chat + "ChatUI/ChatUI_Notices");
            string view = Play.Screen(Chat + "ChatUI/ChatView_Notices");
            Assert.Contains("Double gold in the daily dungeons this weekend.", view);
            Assert.Contains("The guild war season starts on Monday.", view);
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }
}
