using UnityEngine;
using Xunit;

// Jobs of the rewards: the level-up and purchase reward parts of the reward screen (fcUIM_Reward).
public class RewardsJobTests
{
    const string Main = "UI_Root/Camera/UIM_Main/";
    const string Reward = "UI_Root/Camera/UIM_Reward/";
    const string LevelUp = Reward + "Part_LevelUpRewardQuest/";

    // A button of the game's sends its click after a short delay (fcUIEventButton).
    static void Click(GameObject button)
    {
        Play.Click(Play.PathOf(button.transform));
        Host.Run(0.3f);
    }

    // The rows of a quest list once the quest list of the server is shown (rows are built again then).
    static Transform Rows(string grid, int count)
    {
        Transform rows = Play.Until(grid).transform;
        ItemsJobTests.RunUntil(() => rows.childCount == count, count + " rows in " + grid);
        Host.Run(0.1f);
        return rows;
    }

    static string Text(Transform row, string label)
    {
        return row.Find(label).GetComponent<UILabel>().text;
    }

    // The hero's level from the operator's command (@hlevel).
    static void HeroLevel(int level)
    {
        ItemsJobTests.Admin("@hlevel " + level);
        ItemsJobTests.RunUntil(() => fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level == level, "hero level " + level);
    }

    static int Gold()
    {
        return fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold;
    }

    [Fact]
    public void LevelUpRewardsListTheLevelsTakeTheReachedOneAndRefuseTheOther()
    {
        ItemsJobTests.Start("rewards-" + System.Guid.NewGuid().ToString("N"));
        try
        {
            Play.ToMainMenu("Rw6501");
            // The hero reaches level 5 (of the steps 5 and 10) by the operator's command.
            GameServer.Player player = GameServer.GameState.Instance.PlayerByName("Rw6501");
            HeroLevel(5);
            int gold = Gold();

            Click(Play.Until(Main + "RewardTable/Btn_LevelUp"));
            Transform rows = Rows(LevelUp + "LevelUpRewardQuest/ScrollView/Grid", 2);
            string get = fcGameText.Instance.GetText("GT_Get");
            string playing = fcGameText.Instance.GetText("GT_Playing");
            Assert.Contains("Title_Label \"" + fcGameText.Instance.GetText("GT_Quest_6501").Replace("{Value}", "5") + "\"", Play.Screen(Reward + "Part_LevelUpRewardQuest"));
            Assert.Equal(get, Text(rows.GetChild(0), "Btn_GetReward/Label"));
            Assert.Equal(playing, Text(rows.GetChild(1), "Btn_GetReward/Label"));
            // The package is not bought: its cover shows.
            Assert.True(Commands.Find(LevelUp + "LevelUpPackageQuest/Disble").activeSelf);

            Click(rows.GetChild(0).Find("Btn_GetReward").gameObject);
            ItemsJobTests.RunUntil(() => Gold() == gold + 1000, "the level 5 reward");
            Assert.Equal(1, player.Quests[6501].RewardStep);
            Assert.True(rows.GetChild(0).Find("Complete").gameObject.activeSelf);

            // Level 10 is not reached: the game sends nothing for its row.
            Click(rows.GetChild(1).Find("Btn_GetReward").gameObject);
            Host.Run(0.5f);
            Assert.Equal(gold + 1000, Gold());
            Assert.Equal(1, player.Quests[6501].RewardStep);
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    [Fact]
    public void PurchaseRewardsSendToTheShopUntilAPurchaseThenGiveTheFirstAndTheTotalsReachedStep()
    {
        ItemsJobTests.Start("rewards-" + System.Guid.NewGuid().ToString("N"));
        try
        {
            Play.ToMainMenu("Rw6502");
            GameServer.Player player = GameServer.GameState.Instance.PlayerByName("Rw6502");
            const string first = Reward + "Part_FirstPurchaseQuest/";
            string sendShop = fcGameText.Instance.GetText("GT_SendShop");

            // Nothing bought: the first purchase's button sends to the shop.
            Click(Play.Until(Main + "RewardTable/Btn_FirstPurchase"));
            ItemsJobTests.RunUntil(() => Play.Screen(first + "Btn_GetReward").Contains("Label \"" + sendShop + "\""), "the shop's button");
            Click(Commands.Find(first + "Btn_GetReward"));
            Play.Until("UI_Root/Camera/UIM_Shop/ScrollView/Grid/UIM_Shop_Item");
            Assert.False(player.Quests.ContainsKey(6511));

            // A paid purchase of 60 carat.
            com.unity3d.player.UnityPlayerActivity.PayAnswersPaid = true;
            Play.Click("UI_Root/Camera/UIM_Shop/ScrollView/Grid/UIM_Shop_Item/Btn_Purchase");
            Play.Click("UI_Global/Camera/UIG_Purchase/PurchaseWindow/BG/Btn_Ok");
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            Play.Click(Play.MessageBox + "Buttons/CenterButton");
            Click(Play.Until("UI_Global/Camera/UIM_TitleBar/Btn_Home"));

            // Now the first purchase's reward, a box of two things, is taken.
            Click(Play.Until(Main + "RewardTable/Btn_FirstPurchase"));
            Transform box = Rows(first + "ScrollView/Grid", 2);
            Assert.Equal(" X1,000", Text(box.GetChild(0), "Reward_Label"));
            ItemsJobTests.RunUntil(() => Commands.Find(first + "Btn_GetReward/Label").GetComponent<UILabel>().text == fcGameText.Instance.GetText("GT_Get"), "the first purchase's reward to take");
            Click(Commands.Find(first + "Btn_GetReward"));
            ItemsJobTests.RunUntil(() => fcSingleton<fcPlayerInfo>.Instance.p_inven_item_manamger.p_item_list.Exists(i => i.p_key == 6501), "the first purchase's box");
            Assert.True(Commands.Find(first + "Complete").activeSelf);
            Assert.Equal(1, player.Quests[6511].RewardStep);

            // The total: 60 of the steps 60 and 300; the first is taken, the second is still playing.
            int gold = Gold();
            Click(Commands.Find(Reward + "PartScrollView/Grid/Btn_Part_StackPurchaseQuest"));
            Transform rows = Rows(Reward + "Part_StackPurchaseQuest/ScrollView/Grid", 2);
            Assert.Equal(fcGameText.Instance.GetText("GT_Quest_6512").Replace("{Value}", "300"), Text(rows.GetChild(1), "Title_Label"));
            Assert.Equal("60/60", Text(rows.GetChild(0), "ProgressLabel"));
            Assert.Equal(fcGameText.Instance.GetText("GT_Playing"), Text(rows.GetChild(1), "Btn_GetReward/Label"));
            Click(rows.GetChild(0).Find("Btn_GetReward").gameObject);
            ItemsJobTests.RunUntil(() => Gold() == gold + 500, "the total's first reward");
            Assert.Equal(1, player.Quests[6512].RewardStep);

            // The day's purchase of 60 is reached too.
            Click(Commands.Find(Reward + "PartScrollView/Grid/Btn_Part_DailyPurchaseQuest"));
            rows = Rows(Reward + "Part_DailyPurchaseQuest/ScrollView/Grid", 1);
            Assert.Equal("60/60", Text(rows.GetChild(0), "ProgressLabel"));
            Assert.Equal(fcGameText.Instance.GetText("GT_Get"), Text(rows.GetChild(0), "Btn_GetReward/Label"));

            // On the next day the day's purchase starts anew.
            lock (GameServer.GameState.Instance.Sync)
                player.PurchaseDay = player.PurchaseDay.AddDays(-1);
            Click(Play.Until("UI_Global/Camera/UIM_TitleBar/Btn_Home"));
            Click(Play.Until(Main + "RewardTable/Btn_DailyPurchase"));
            rows = Rows(Reward + "Part_DailyPurchaseQuest/ScrollView/Grid", 1);
            ItemsJobTests.RunUntil(() => Text(rows.GetChild(0), "ProgressLabel") == "0/60", "the day's purchase anew");
            Assert.Equal(fcGameText.Instance.GetText("GT_Playing"), Text(rows.GetChild(0), "Btn_GetReward/Label"));
        }
        finally
        {
            com.unity3d.player.UnityPlayerActivity.PayAnswersPaid = false;
            ItemsJobTests.Stop();
        }
    }

    [Fact]
    public void TheLevelUpPackageIsBoughtGivesItsReachedLevelsCaratAndIsThenSoldOut()
    {
        ItemsJobTests.Start("rewards-" + System.Guid.NewGuid().ToString("N"));
        com.unity3d.player.UnityPlayerActivity.PayAnswersPaid = true;
        try
        {
            Play.ToMainMenu("Rw6503");
            GameServer.Player player = GameServer.GameState.Instance.PlayerByName("Rw6503");
            HeroLevel(10);
            const string package = LevelUp + "LevelUpPackageQuest/";

            // Not bought: the cover shows and the package's level 10 is not counted.
            Click(Play.Until(Main + "RewardTable/Btn_LevelUp"));
            Transform rows = Rows(package + "ScrollView/Grid", 2);
            Assert.True(Commands.Find(package + "Disble").activeSelf);
            Assert.Equal(fcGameText.Instance.GetText("GT_Playing"), Text(rows.GetChild(0), "Btn_GetReward/Label"));

            // Bought with money (the billing answers paid): the cover goes.
            Click(Commands.Find(package + "Btn_Purchase"));
            Play.Click("UI_Global/Camera/UIG_Purchase/PurchaseWindow/BG/Btn_Ok");
            ItemsJobTests.RunUntil(() => !Commands.Find(package + "Disble").activeSelf, "the package bought");
            Assert.Contains(6501, player.ShopPackages);
            Play.Click(Play.MessageBox + "Buttons/CenterButton");

            // Opened again (the quest list anew): level 10 of the package gives its carat.
            int carat = fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_reward_carat;
            Click(Play.Until("UI_Global/Camera/UIM_TitleBar/Btn_Home"));
            Click(Play.Until(Main + "RewardTable/Btn_LevelUp"));
            ItemsJobTests.RunUntil(() => Text(Commands.Find(package + "ScrollView/Grid").transform.GetChild(0), "Btn_GetReward/Label") == fcGameText.Instance.GetText("GT_Get"), "the package's level 10 to take");
            rows = Commands.Find(package + "ScrollView/Grid").transform;
            Click(rows.GetChild(0).Find("Btn_GetReward").gameObject);
            ItemsJobTests.RunUntil(() => fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_reward_carat == carat + 50, "the package's level 10 carat");
            Assert.Equal(1, player.Quests[6502].RewardStep);

            // Bought once: the game refuses it with its own message.
            Click(Commands.Find(package + "Btn_Purchase"));
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            Assert.Contains("Message \"" + fcGameText.Instance.GetText("GT_Shop_SoldOut") + "\"", Play.Screen(Play.MessageBox.TrimEnd('/')));
        }
        finally
        {
            com.unity3d.player.UnityPlayerActivity.PayAnswersPaid = false;
            ItemsJobTests.Stop();
        }
    }

    [Fact]
    public void AReachedLevelUpRewardIsRefusedBeforeTheEarlierOneIsTaken()
    {
        ItemsJobTests.Start("rewards-" + System.Guid.NewGuid().ToString("N"));
        try
        {
            Play.ToMainMenu("Rw6504");
            GameServer.Player player = GameServer.GameState.Instance.PlayerByName("Rw6504");
            HeroLevel(10);
            int gold = Gold();

            // Both levels are reached; the second is taken first: the game's own message, nothing sent.
            Click(Play.Until(Main + "RewardTable/Btn_LevelUp"));
            Transform rows = Rows(LevelUp + "LevelUpRewardQuest/ScrollView/Grid", 2);
            ItemsJobTests.RunUntil(() => Text(rows.GetChild(1), "Btn_GetReward/Label") == fcGameText.Instance.GetText("GT_Get"), "level 10 to take");
            Click(rows.GetChild(1).Find("Btn_GetReward").gameObject);
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            Assert.Contains("Message \"" + fcGameText.Instance.GetText("GT_PlayTime_Attendance_Message") + "\"", Play.Screen(Play.MessageBox.TrimEnd('/')));
            Assert.Equal(gold, Gold());
            Assert.Equal(0, player.Quests[6501].RewardStep);
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    // With the hero at MaxHeroLevel the result shows the player's level; a clear's
    // experience (the mission's 100 and the event's share) passes level 1's 100 (PlayerLevel): the
    // player's level rises to 2.
    [Fact]
    public void AClearAtTheMaxHeroLevelRaisesThePlayersLevel()
    {
        ItemsJobTests.Start("rewards-" + System.Guid.NewGuid().ToString("N"));
        try
        {
            Play.ToMainMenu("Rw3501");
            HeroLevel(60);
            string result = BattleJobTests.ClearFirstMission();
            ItemsJobTests.RunUntil(() => Play.Screen(result + "Value_HeroLevel").Contains("\"2\""), "the player's level 2 on the result");
            Assert.Contains("Label_HeroLevel \"" + fcGameText.Instance.GetText("GT_Clear_Player_Level") + "\"", Play.Screen(result));
            Assert.Equal(2, fcPlayerInfo.Instance.p_base_info.p_level);
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }
}
