using System;
using GameServer;
using UnityEngine;
using Xunit;

// Jobs of the shop (gold and carat, several at once, gambles, packages, the random shop),
// the cash purchase (also as a gift), the trade market (list, buy, sell, take back, history).
public class ShopJobTests
{
    const string Shop = "UI_Root/Camera/UIM_Shop";
    const string Tabs = Shop + "/Part_ScrollView/Grid";
    const string Offers = Shop + "/ScrollView/Grid";
    const string Counting = "UI_Global/Camera/UIG_CountingBox/Tween";

    // The shop opened from the main menu; the account (STANDIN_ACCOUNT) is this test's own.
    // The operator's commands give the new player the gold and carat first.
    static Player OpenShop(string name, int gold, int carat)
    {
        NewLaunch(name);
        Play.ToMainMenu(name);
        Player player = GameState.Instance.PlayerByName(name);
        Give(gold, carat);
        Play.Click("UI_Root/Camera/UIM_Main/Btn_Shop");
        Play.Until(Shop);
        return player;
    }

    // fcJalvetixSDK keeps the activity it looked up first for the process; a new launch (which
    // gets its own activity in GameRun.Start) must look it up again.
    static void NewLaunch(string account)
    {
        Environment.SetEnvironmentVariable("STANDIN_ACCOUNT", account);
        typeof(fcJalvetixSDK).GetField("_Activity", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        Play.Start();
    }

    static void Stop()
    {
        GameRun.Stop();
        Environment.SetEnvironmentVariable("STANDIN_ACCOUNT", null);
    }

    // Clicks the named button of the i-th child (tab or offer) of a grid.
    static void ClickChild(string grid, int index, string button)
    {
        Transform list = Play.Until(grid).transform;
        foreach (Transform child in list)
        {
            if (child.gameObject == null || !child.gameObject.activeSelf)
                continue;
            if (index-- > 0)
                continue;
            Play.Click(Play.PathOf(child.Find(button)));
            break;
        }
        // fcUIEventButton hands the click on after 0.2 s.
        Host.Run(0.3f);
    }

    // How many of an item the player holds in the server's state.
    static uint Stock(Player player, int key)
    {
        uint count = 0;
        lock (GameState.Instance.Sync)
        {
            foreach (Item item in player.Items)
            {
                if (item.Key == key)
                    count += item.StackCount;
            }
        }
        return count;
    }

    // The gold and carat from the operator's commands typed in the chat.
    static void Give(int gold, int carat)
    {
        int had = fcPlayerInfo.Instance.p_base_info.m_gold + fcPlayerInfo.Instance.p_base_info.m_carat;
        if (gold > 0)
            Operator("@gold " + gold);
        if (carat > 0)
            Operator("@carat " + carat);
        ItemsJobTests.RunUntil(() => fcPlayerInfo.Instance.p_base_info.m_gold + fcPlayerInfo.Instance.p_base_info.m_carat == had + gold + carat, "the gold and carat");
    }

    [Fact]
    public void ThreeHerbsAreBoughtWithGoldAtOnceACrystalWithCaratAndAsManyCrystalsAsTheGoldBuys()
    {
        Player player = OpenShop("Shop1", 1000, 50);
        try
        {
            Assert.Equal(1000, fcPlayerInfo.Instance.p_base_info.m_gold);

            // The gold tab (first by sort) lists the herb (100 gold) and the crystal (250 gold).
            ClickChild(Tabs, 0, "Background");
            string offers = Play.Screen(Offers);
            Assert.Contains("Name_Label \"" + fcGameText.Instance.GetText("GT_SHOP_NAME_4001") + "\"", offers);
            Assert.Contains("Name_Label \"" + fcGameText.Instance.GetText("GT_SHOP_NAME_4002") + "\"", offers);

            // Three herbs at once through the counting box: 300 gold.
            Play.Click(Offers + "/UIM_Shop_Item/Btn_Purchase");
            Play.Click(Counting + "/Btn_Up");
            Play.Click(Counting + "/Btn_Up");
            Assert.Contains("Cost_Label \"300\"", Play.Screen(Counting));
            Play.Click(Counting + "/BTN_Ok");
            Play.Until("UI_Global/Camera/UIG_RewardPopup/UI");
            Assert.Equal(700, fcPlayerInfo.Instance.p_base_info.m_gold);
            Assert.Equal(3u, fcPlayerInfo.Instance.FindItemByKey(4001)._stack_count);
            Assert.Equal(3u, Stock(player, 4001));
            Assert.Equal(700, player.GoldReward);

            // The carat tab (third): one crystal for 10 carat.
            Play.Click("UI_Global/Camera/UIG_RewardPopup/UI/Btn_OK");
            ClickChild(Tabs, 2, "Background");
            Play.Click(Offers + "/UIM_Shop_Item/Btn_Purchase");
            Play.Click(Counting + "/BTN_Ok");
            ItemsJobTests.RunUntil(() => fcPlayerInfo.Instance.p_base_info.m_carat == 40, "40 carat");
            Assert.Equal(1u, Stock(player, 4002));

            // Back on the gold tab, as many crystals as the 700 gold buys (Btn_Max): two for 500.
            Play.Click("UI_Global/Camera/UIG_RewardPopup/UI/Btn_OK");
            ClickChild(Tabs, 0, "Background");
            ClickChild(Offers, 1, "Btn_Purchase");
            Play.Click(Counting + "/Btn_Max");
            Host.Run(0.3f);
            Assert.Contains("Cost_Label \"500\"", Play.Screen(Counting));
            Play.Click(Counting + "/BTN_Ok");
            ItemsJobTests.RunUntil(() => fcPlayerInfo.Instance.p_base_info.m_gold == 200, "200 gold");
            Assert.Equal(3u, Stock(player, 4002));
            Assert.True(fcNetManager.Instance.IsConnected());
        }
        finally
        {
            Stop();
        }
    }

    [Fact]
    public void APackageShowsItsContentsAndGivesThemAll()
    {
        Player player = OpenShop("Pack2", 300, 0);
        try
        {
            // The gold tab's fourth offer: its info popup lists the package's group.
            ClickChild(Tabs, 0, "Background");
            ClickChild(Offers, 3, "Btn_Info");
            string popup = "UI_Global/Camera/UIG_ShopPopup/Tween";
            Play.Until(popup);
            string info = Play.Screen(popup);
            Assert.Contains("Title_Label \"" + fcGameText.Instance.GetText("GT_SHOP_NAME_4005") + "\"", info);
            Assert.Contains("Buy_Value_Label \"300\"", info);
            Assert.Contains(fcGameText.Instance.GetText("GT_ITEM_NAME_4001") + " x5", info);
            Assert.Contains(fcGameText.Instance.GetText("GT_ITEM_NAME_4002") + " x2", info);
            Play.Click(popup + "/Btn_Exit");
            Host.Run(0.5f);

            // Bought: every item of the group, and the game's completion message.
            ClickChild(Offers, 3, "Btn_Purchase");
            Play.Click(Purchase + "/Btn_Ok");
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            Assert.Contains("Message \"" + fcGameText.Instance.GetText("GT_Shop_Complete_Cash") + "\"", Play.Screen(Play.MessageBox.TrimEnd('/')));
            Assert.Equal(0, player.GoldReward);
            Assert.Equal(5u, Stock(player, 4001));
            Assert.Equal(2u, Stock(player, 4002));
            Assert.Equal(5u, fcPlayerInfo.Instance.FindItemByKey(4001)._stack_count);
            Assert.Equal(2u, fcPlayerInfo.Instance.FindItemByKey(4002)._stack_count);
            Assert.False(Commands.Find(popup).activeInHierarchy);
        }
        finally
        {
            Stop();
        }
    }

    [Fact]
    public void ALuckyBoxGivesOneDrawOfItsGroupAfterTheShopsEffect()
    {
        Player player = OpenShop("Box1", 0, 50);
        try
        {
            // The carat tab's second offer: a gamble of 20 carat; the server draws from its group.
            ClickChild(Tabs, 2, "Background");
            Assert.Contains("Name_Label \"" + fcGameText.Instance.GetText("GT_SHOP_NAME_4006") + "\"", Play.Screen(Offers));
            ClickChild(Offers, 1, "Btn_Purchase");
            Play.Click(Purchase + "/Btn_Ok");
            Play.Until(Shop + "/Effect");
            Play.Until("UI_Global/Camera/UIG_RewardPopup/UI");
            Assert.False(Commands.Find(Shop + "/Effect").activeSelf);
            Assert.Equal(30, player.CaratReward);
            Assert.Equal(30, fcPlayerInfo.Instance.p_base_info.m_carat);
            Assert.Equal(1u, Stock(player, 4001) + Stock(player, 4002));
            fcItemInfo got = fcPlayerInfo.Instance.FindItemByKey(4001) ?? fcPlayerInfo.Instance.FindItemByKey(4002);
            Assert.Equal(1u, got._stack_count);
        }
        finally
        {
            Stop();
        }
    }

    [Fact]
    public void TenLuckyBoxesAreDrawnAtOnceAndOpenedTogether()
    {
        Player player = OpenShop("Box2", 0, 150);
        try
        {
            // The carat tab's third offer: ten draws for 100 carat; ItemPurchaseMultiAck opens the boxes.
            ClickChild(Tabs, 2, "Background");
            ClickChild(Offers, 2, "Btn_Purchase");
            Play.Click(Purchase + "/Btn_Ok");
            string boxes = Shop + "/ShopBuyArtifact_Ani";
            Play.Click(boxes + "/Btn_AllOpen");
            Play.Click(boxes + "/Btn_Close");
            Host.Run(0.5f);
            Assert.Null(Commands.Find(boxes));
            Assert.Equal(50, player.CaratReward);
            Assert.Equal(50, fcPlayerInfo.Instance.p_base_info.m_carat);
            Assert.Equal(10u, Stock(player, 4001) + Stock(player, 4002));
            uint herbs = fcPlayerInfo.Instance.FindItemByKey(4001) == null ? 0u : fcPlayerInfo.Instance.FindItemByKey(4001)._stack_count;
            uint crystals = fcPlayerInfo.Instance.FindItemByKey(4002) == null ? 0u : fcPlayerInfo.Instance.FindItemByKey(4002)._stack_count;
            Assert.Equal(10u, herbs + crystals);
        }
        finally
        {
            Stop();
        }
    }

    [Fact]
    public void BuyingWithTooLittleGoldIsRefusedByTheGame()
    {
        Player player = OpenShop("Shop2", 150, 0);
        try
        {
            ClickChild(Tabs, 0, "Background");
            // The crystal costs 250 gold: the offer's own check refuses before anything is sent.
            ClickChild(Offers, 1, "Btn_Purchase");
            Play.Until(Play.MessageBox + "Buttons/OKButton");
            Assert.Contains("Message \"" + fcGameText.Instance.GetText("GT_Not_Enough_Carat_Go_Gold") + "\"", Play.Screen(Play.MessageBox.TrimEnd('/')));
            Assert.Equal(150, player.GoldReward);
            Assert.Equal(0u, Stock(player, 4002));
        }
        finally
        {
            Stop();
        }
    }

    [Fact]
    public void TheRandomShopSellsAnOfferRefreshesOnceAndRefusesASecondRefresh()
    {
        Player player = OpenShop("Rand1", 0, 100);
        try
        {
            // The random tab (fourth): the server draws one offer per slot row; slot 1 is two herbs for 15 carat.
            ClickChild(Tabs, 3, "Background");
            ItemsJobTests.RunUntil(() => Play.Screen(Offers).Contains("Buy_Label \"20\""), "the random offers");
            string offers = Play.Screen(Offers);
            Assert.Contains("Name_Label \"" + fcGameText.Instance.GetText("GT_SHOP_NAME_4001") + " X2\"", offers);
            Assert.Contains("Buy_Label \"15\"", offers);
            Assert.Contains("Buy_Label \"20\"", offers);

            // Buy slot 1 through the purchase popup.
            ClickChild(Offers, 0, "Btn_Purchase");
            Play.Click(Purchase + "/Btn_Ok");
            ItemsJobTests.RunUntil(() => fcPlayerInfo.Instance.p_base_info.m_carat == 85 && Play.Screen(Offers).Contains("SoldOut"), "slot 1 sold");
            Assert.Equal(85, player.CaratReward);
            Assert.Equal(85, fcPlayerInfo.Instance.p_base_info.m_carat);
            Assert.Equal(2u, Stock(player, 4001));
            Assert.Equal(2u, fcPlayerInfo.Instance.FindItemByKey(4001)._stack_count);
            Assert.Contains("SoldOut", Play.Screen(Offers));

            // Refresh (5 carat): new offers, slot 1 for sale again, one refresh used.
            Play.Click(Shop + "/RandomUI/Btn_Reset");
            Play.Click(Purchase + "/Btn_Ok");
            ItemsJobTests.RunUntil(() => fcPlayerInfo.Instance.p_shopitem_init_count == 1 && !Play.Screen(Offers).Contains("SoldOut"), "the offers refreshed");
            Assert.Equal(80, player.CaratReward);
            Assert.Equal(1, player.RandomShopRefreshes);
            Assert.Equal(1, fcPlayerInfo.Instance.p_shopitem_init_count);
            Assert.DoesNotContain("SoldOut", Play.Screen(Offers));

            // A second refresh is more than VIP 0 allows: the shop's own check refuses it.
            Play.Click(Shop + "/RandomUI/Btn_Reset");
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            Assert.Contains(fcGameText.Instance.GetText("GT_ShopItem_Init_Error"), Play.Screen(Play.MessageBox.TrimEnd('/')));
            Assert.Equal(1, player.RandomShopRefreshes);
            Assert.Equal(80, player.CaratReward);
        }
        finally
        {
            Stop();
        }
    }

    // Enters the world again through the game's own server change (the player's info is sent anew).
    internal static void ReEnter()
    {
        Play.Click("UI_Root/Camera/UIM_Main/CharacterInfo/Btn_PlayerInfo");
        Play.Click("UI_Root/Camera/UIM_Main/Tween_PlayerInfo/PlayerInfo/Btn_ServerChange");
        Play.Click("UI_Root/Camera/UIS_ServerSelect/Btn_Enter");
        Play.Until("UI_Root/Camera/UIM_Main/StartButton");
    }

    [Fact]
    public void ADailyPackIsRefusedUntilItsTimeIsUpAndTheListComesBackAtEntry()
    {
        Player player = OpenShop("Pack1", 200, 0);
        try
        {
            // The gold tab's third offer: five crystals for 50 gold, once a day.
            ClickChild(Tabs, 0, "Background");
            Assert.Contains("Name_Label \"" + fcGameText.Instance.GetText("GT_SHOP_NAME_4004") + "\"", Play.Screen(Offers));
            ClickChild(Offers, 2, "Btn_Purchase");
            Play.Click(Purchase + "/Btn_Ok");
            ItemsJobTests.RunUntil(() => fcPlayerInfo.Instance.p_shop_package_purchase_list.ContainsKey(4004), "the pack bought");
            Assert.Equal(150, player.GoldReward);
            Assert.Equal(5u, Stock(player, 4002));
            Assert.True(player.ShopPackageEnds.ContainsKey(4004));
            // A day, less the second the game may have counted down meanwhile.
            Assert.InRange(fcPlayerInfo.Instance.p_shop_package_purchase_list[4004], 86399, 86400);

            // Again: the offer's own check refuses while the time runs.
            Play.Click("UI_Global/Camera/UIG_RewardPopup/UI/Btn_OK");
            ClickChild(Offers, 2, "Btn_Purchase");
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            Assert.Contains("Message \"" + fcGameText.Instance.GetText("GT_Shop_Not_Time") + "\"", Play.Screen(Play.MessageBox.TrimEnd('/')));
            Assert.Equal(150, player.GoldReward);
            Play.Click(Play.MessageBox + "Buttons/CenterButton");

            // Entering again: the package list comes with the player's info; the offer shows the time left.
            Play.Click("UI_Global/Camera/UIM_TitleBar/Btn_Home");
            ReEnter();
            int remain = fcPlayerInfo.Instance.p_shop_package_purchase_list[4004];
            Assert.Equal(5u, fcPlayerInfo.Instance.FindItemByKey(4002)._stack_count);
            Assert.InRange(remain, 86000, 86400);
            Play.Click("UI_Root/Camera/UIM_Main/Btn_Shop");
            ClickChild(Tabs, 0, "Background");
            Assert.Contains("Time_Label \"" + fcGameText.Instance.GetText("GT_Remain_Time").Replace("{Time}", fcGameText.Instance.GetOnePartTimeString(remain)) + "\"", Play.Screen(Offers));
        }
        finally
        {
            Stop();
        }
    }

    const string Purchase = "UI_Global/Camera/UIG_Purchase/PurchaseWindow/BG";

    [Fact]
    public void ACashPurchaseThatIsNotPaidEndsWithTheFailureAndNoCarat()
    {
        Player player = OpenShop("Cash1", 0, 0);
        try
        {
            var activity = com.unity3d.player.UnityPlayer.currentActivity;
            int payments = activity.Payments.Count;
            // The shop opens on the cash tab: the products of the billing list with their prices.
            string offers = Play.Screen(Offers);
            Assert.Contains("Name_Label \"" + fcGameText.Instance.GetText("GT_SHOP_NAME_4011").Replace("{Value}", "60") + "\"", offers);
            Assert.Contains("Buy_Label \"6\"", offers);

            Play.Click(Offers + "/UIM_Shop_Item/Btn_Purchase");
            Play.Click(Purchase + "/Btn_Ok");
            // PurchaseCashItemReq → the SDK's Pay → unpaid → FailPurchaseCashItemReq.
            ItemsJobTests.RunUntil(() => player.FailedCashPurchases == 1, "the failed purchase told");
            Assert.Equal(payments + 1, activity.Payments.Count);
            Assert.Equal("carat_4011", activity.Payments[payments][1]);
            Assert.Equal(6, activity.Payments[payments][3]);
            Assert.Equal(1, player.FailedCashPurchases);
            Assert.Empty(GameState.Instance.CashOrders);
            Assert.Equal(0, player.CaratPurchase);
            Assert.Equal(0, fcPlayerInfo.Instance.p_base_info.m_carat);
            // No receipt is kept, so the shop stays open to the next purchase.
            Assert.False(fcUserConfig.Instance.Check_PurchaseAnySDK());
            Assert.False(fcUIManager.Instance.p_loading.gameObject.activeInHierarchy);
        }
        finally
        {
            Stop();
        }
    }

    [Fact]
    public void APaidCashPurchaseIsConsumedAndChargesTheCarat()
    {
        Player player = OpenShop("Cash2", 0, 0);
        com.unity3d.player.UnityPlayerActivity.PayAnswersPaid = true;
        try
        {
            Play.Click(Offers + "/UIM_Shop_Item/Btn_Purchase");
            Play.Click(Purchase + "/Btn_Ok");
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            // ConsumeAnySdkCashItemReq → the carat and ConsumePurchaseCashItemAck success.
            Assert.Contains("Message \"" + fcGameText.Instance.GetText("GT_Shop_Complete_Cash") + "\"", Play.Screen(Play.MessageBox.TrimEnd('/')));
            Assert.Equal(60, player.CaratPurchase);
            Assert.Equal(60, fcPlayerInfo.Instance.p_base_info.m_purchase_carat);
            // (The client's package list drops a product with no time left, as 4011 has, at its next
            // second: only the server's list is asserted.)
            Assert.Contains(4011, player.ShopPackages);
            // The receipt saved at the payment is deleted once the server consumed it: the shop is not locked.
            Assert.False(fcUserConfig.Instance.Check_PurchaseAnySDK());
        }
        finally
        {
            com.unity3d.player.UnityPlayerActivity.PayAnswersPaid = false;
            Stop();
        }
    }

    [Fact]
    public void ACashGiftIsPaidForAnotherPlayerWhoGetsTheCarat()
    {
        Player buyer = OpenShop("Gift1", 0, 0);
        com.unity3d.player.UnityPlayerActivity.PayAnswersPaid = true;
        try
        {
            // The player it is for has signed in on another device.
            using (OtherPlayer other = new OtherPlayer("gift2-" + Guid.NewGuid().ToString("N")))
                other.ToMainMenu("GiftTo");
            Player friend = GameState.Instance.PlayerByName("GiftTo");
            // The purchase popup's gift button, the warning, then the name of the player it is for.
            Play.Click(Offers + "/UIM_Shop_Item/Btn_Purchase");
            Play.Click(Purchase + "/Btn_Gift");
            Play.Click(Play.MessageBox + "Buttons/CenterButton");
            string window = Shop + "/UIM_Raid_FriendWindow/BG";
            Play.Type(window + "/Input", "GiftTo");
            Play.Click(window + "/Btn_Invite");

            // GetRecivedPlayerInfoReq → the player's info to confirm, then the payment for them.
            Play.Until(Play.MessageBox + "Buttons/OKButton");
            Assert.Contains("GiftTo", Play.Screen(Play.MessageBox.TrimEnd('/')));
            // The question names the product (the shop row's name).
            Assert.Contains(fcGameText.Instance.GetText("GT_SHOP_NAME_4011"), Play.Screen(Play.MessageBox.TrimEnd('/')));
            Assert.Equal((ulong)friend.Uid, fcPlayerInfo.Instance.p_purchase_player_no);
            Play.Click(Play.MessageBox + "Buttons/OKButton");
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            Assert.Contains("Message \"" + fcGameText.Instance.GetText("GT_Shop_Complete_Cash") + "\"", Play.Screen(Play.MessageBox.TrimEnd('/')));
            Assert.Equal(60, friend.CaratPurchase);
            Assert.Contains(4011, friend.ShopPackages);
            Assert.Equal(0, buyer.CaratPurchase);
            Assert.Equal(0, fcPlayerInfo.Instance.p_base_info.m_purchase_carat);
        }
        finally
        {
            com.unity3d.player.UnityPlayerActivity.PayAnswersPaid = false;
            Stop();
        }
    }

    [Fact]
    public void APaymentLeftUnconsumedLocksTheShopUntilItIsConsumed()
    {
        NewLaunch("Cash3");
        try
        {
            Play.ToMainMenu("Cash3");
            Player player = GameState.Instance.PlayerByName("Cash3");
            // The app stopped after the SDK's payment and before the consume: the server's order
            // and the receipt the game saved on the payment remain.
            int payload = GameState.Instance.NewPayload();
            lock (GameState.Instance.Sync)
                GameState.Instance.CashOrders[payload] = new System.Collections.Generic.KeyValuePair<long, int>(player.Uid, 4011);
            fcUserConfig.Instance.Save_PurchaseAnySDK("carat_4011", payload, "77");

            // The shop refuses to open and offers to finish the purchase.
            Play.Click("UI_Root/Camera/UIM_Main/Btn_Shop");
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            Assert.Contains("Message \"" + fcGameText.Instance.GetText("GT_Shop_Check_Purchase") + "\"", Play.Screen(Play.MessageBox.TrimEnd('/')));
            Assert.Null(fcUIManager.Instance.p_shop_ui);
            Play.Click(Play.MessageBox + "Buttons/CenterButton");
            ItemsJobTests.RunUntil(() => fcPlayerInfo.Instance.p_base_info.m_purchase_carat == 60, "the purchase consumed");
            Assert.Equal(60, player.CaratPurchase);
            Assert.Equal(60, fcPlayerInfo.Instance.p_base_info.m_purchase_carat);
            Assert.False(fcUserConfig.Instance.Check_PurchaseAnySDK());

            // Consumed: the shop opens.
            Play.Click(Play.MessageBox + "Buttons/CenterButton");
            Play.Click("UI_Root/Camera/UIM_Main/Btn_Shop");
            Play.Until(Shop);
        }
        finally
        {
            Stop();
        }
    }

    const string TradeMarket = "UI_Root/Camera/UIM_TradeMarket";
    const string Market = TradeMarket + "/PurchaseList";
    const string Sell = TradeMarket + "/SellItemList";
    const string Chat = "UI_Global/Camera/UIG_Chat";

    // The game's own operator command, typed in the chat at the main menu (of this game or the other's).
    internal static void Operator(string command, OtherPlayer other = null)
    {
        Action<string> click = other != null ? (Action<string>)other.Click : Play.Click;
        click(Chat + "/SimpleChatUI/Btn_ShowChatUI");
        if (other != null)
            other.Type(Chat + "/ChatUI/InputChat", command);
        else
            Play.Type(Chat + "/ChatUI/InputChat", command);
        click(Chat + "/ChatUI/Btn_Close");
    }

    // The sell part's registration: the first tradable item, released for its red carat when the
    // popup asks for it, put up at the price.
    static void Register(string price)
    {
        string reg = Sell + "/UIM_RegistrationPopup", check = reg + "/RegistrationPopup";
        Play.Click(Sell + "/Btn_Registration");
        Play.Click(reg + "/UIM_HeroInfo_View_Inven/ScrollView_Inven/UIM_ItemSlot0");
        Play.Click(reg + "/UIM_Popup_ItemInfo/Btn_Action_Long");
        Play.Until(check);
        if (Play.Screen(check).Contains("ItemRelease"))
            Play.Click(check + "/Btn_Release");
        Play.Type(check + "/Input", price);
        Play.Click(check + "/Btn_Registration");
        Play.Click(Play.MessageBox + "Buttons/OKButton");
        Play.Until(Play.MessageBox + "Buttons/CenterButton");
        Assert.Contains("Message \"" + fcGameText.Instance.GetText("GT_Trade_Registration_Complete") + "\"", Play.Screen(Play.MessageBox.TrimEnd('/')));
        Play.Click(Play.MessageBox + "Buttons/CenterButton");
        ItemsJobTests.RunUntil(() => Play.Screen(Sell).Contains("Price_Label \"" + price + "\""), "the sale listed");
    }

    // A touch on the other's screen, and the half second its game takes to answer it.
    static void Tap(OtherPlayer other, string path)
    {
        other.Click(path);
        other.Do("wait 0.5");
    }

    [Fact]
    public void TheSellerReleasesAnItemForRedCaratPutsItUpForSaleAndTakesItBack()
    {
        NewLaunch("Trade3");
        try
        {
            Play.ToMainMenu("Trade3");
            Player seller = GameState.Instance.PlayerByName("Trade3");
            Operator("@carat 0 10");
            Operator("@gold 100");
            ItemsJobTests.RunUntil(() => Play.Screen("UI_Global/Camera/UIM_TitleBar").Contains("Label_Money \"100\""), "the gold");
            Play.Click("UI_Root/Camera/UIM_Main/Btn_Trade");
            ClickChild(TradeMarket + "/Part_ScrollView/Grid", 1, "Background");

            // The Knight's blade isn't tradable yet: the popup offers its release for 10 red carat.
            string reg = Sell + "/UIM_RegistrationPopup", check = reg + "/RegistrationPopup";
            Play.Click(Sell + "/Btn_Registration");
            Play.Click(reg + "/UIM_HeroInfo_View_Inven/ScrollView_Inven/UIM_ItemSlot0");
            Play.Click(reg + "/UIM_Popup_ItemInfo/Btn_Action_Long");
            Play.Until(check);
            Assert.Contains("Label_Name \"[CCFF33]" + fcGameText.Instance.GetText("GT_ITEM_NAME_1006") + "[-]\"", Play.Screen(check));
            Assert.Contains("Price_Release \"10\"", Play.Screen(check));
            Assert.Contains("ItemRelease", Play.Screen(check));
            Play.Click(check + "/Btn_Release");
            Play.Until(check + "/Input");
            Assert.Equal(0, seller.CaratPurchase);
            Assert.Equal(0, fcPlayerInfo.Instance.p_base_info.m_purchase_carat);

            // A price of 60 red carat, confirmed: the register charge of 100 gold is taken.
            Play.Type(check + "/Input", "60");
            Play.Click(check + "/Btn_Registration");
            Play.Click(Play.MessageBox + "Buttons/OKButton");
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            Assert.Contains("Message \"" + fcGameText.Instance.GetText("GT_Trade_Registration_Complete") + "\"", Play.Screen(Play.MessageBox.TrimEnd('/')));
            Play.Click(Play.MessageBox + "Buttons/CenterButton");
            ItemsJobTests.RunUntil(() => Play.Screen(Sell).Contains("Price_Label \"60\""), "the sale listed");
            Assert.Equal(60, Assert.Single(GameState.Instance.Trades.FindAll(t => t.SellerNo == seller.Uid)).Price);
            Assert.Equal(0, seller.GoldReward);
            string list = Play.Screen(Sell);
            Assert.Contains("Price_Label \"60\"", list);
            Assert.Contains("ItemState_Label \"" + fcGameText.Instance.GetText("GT_TradeMarket_Selling") + "\"", list);

            // Taken back, it returns tradable: its popup asks for the price at once.
            Play.Click(Sell + "/ScrollView/Grid/UIM_SellItem/Btn_SellCancel");
            Play.Click(Play.MessageBox + "Buttons/OKButton");
            ItemsJobTests.RunUntil(() => Stock(seller, 1006) == 1u, "the blade back");
            Assert.Empty(GameState.Instance.Trades.FindAll(t => t.SellerNo == seller.Uid));
            Assert.Equal(1u, Stock(seller, 1006));
            Play.Click(Sell + "/Btn_Registration");
            Play.Click(reg + "/UIM_HeroInfo_View_Inven/ScrollView_Inven/UIM_ItemSlot0");
            Play.Click(reg + "/UIM_Popup_ItemInfo/Btn_Action_Long");
            Play.Until(check + "/Input");
        }
        finally
        {
            Stop();
        }
    }

    [Fact]
    public void AnotherPlayerFindsTheSalesBySortAndPartBuysOneAndTheSellerReadsItsHistory()
    {
        NewLaunch("Trade1");
        try
        {
            // The seller releases and puts up its Knight's blade for 30 and its Iron Helm for 20 red carat.
            Play.ToMainMenu("Trade1");
            Player seller = GameState.Instance.PlayerByName("Trade1");
            Operator("@carat 0 20");
            Operator("@gold 200");
            ItemsJobTests.RunUntil(() => Play.Screen("UI_Global/Camera/UIM_TitleBar").Contains("Label_Money \"200\""), "the gold");
            Play.Click("UI_Root/Camera/UIM_Main/Btn_Trade");
            ClickChild(TradeMarket + "/Part_ScrollView/Grid", 1, "Background");
            Register("30");
            Register("20");
            Assert.Equal(2, GameState.Instance.Trades.FindAll(t => t.SellerNo == seller.Uid).Count);
            ItemOption option = GameState.Instance.Trades.Find(t => t.SellerNo == seller.Uid && t.ItemKey == 1004).Options[0];

            using (OtherPlayer other = new OtherPlayer("buyer-" + Guid.NewGuid().ToString("N")))
            {
                // Another player with 25 red carat looks for equipment: both, oldest first.
                string buyer = "B" + Guid.NewGuid().ToString("N").Substring(0, 6);
                other.ToMainMenu(buyer);
                Operator("@carat 0 25", other);
                other.Until("UI_Global/Camera/UIM_TitleBar", "Label_RedCarat \"25\"");
                Tap(other, "UI_Root/Camera/UIM_Main/Btn_Trade");
                Tap(other, Market + "/Btn_Item");
                Tap(other, Market + "/Btn_Item/List/Btn_Item_Equip");
                Tap(other, Market + "/Btn_Search");
                other.Until(Market + "/ScrollView/Grid/UIM_PurchaseItem");
                string rows = other.Screen(Market + "/ScrollView");
                string blade = fcGameText.Instance.GetText("GT_ITEM_NAME_1006"), helm = fcGameText.Instance.GetText("GT_ITEM_NAME_1004");
                Assert.True(rows.IndexOf(blade) < rows.IndexOf(helm), rows);

                // By price, the helm (20) comes first; the weapons alone: the blade.
                Tap(other, Market + "/Sort/Btn_Price");
                for (int i = 0; i < 20 && (rows = other.Screen(Market + "/ScrollView")).IndexOf(helm) > rows.IndexOf(blade); i++)
                    other.Do("wait 0.5");
                Assert.True(rows.IndexOf(helm) < rows.IndexOf(blade), rows);
                Tap(other, Market + "/Btn_Parts_Equip");
                Tap(other, Market + "/Btn_Parts_Equip/List/Btn_Equip_Weapon");
                Tap(other, Market + "/Btn_Search");
                for (int i = 0; i < 20 && (rows = other.Screen(Market + "/ScrollView")).Contains(helm); i++)
                    other.Do("wait 0.5");
                Assert.Contains(blade, rows);
                Assert.DoesNotContain(helm, rows);

                // The blade's 30 is more than the 25 red carat: the popup's own check refuses.
                string popup = Market + "/UIM_PurchasePopup/Popup_Tween/";
                Tap(other, Market + "/ScrollView/Grid/UIM_PurchaseItem");
                Tap(other, popup + "Btn_Purchase");
                Assert.Contains(fcGameText.Instance.GetText("GT_Not_Enough_RedCarat"), other.Until(Play.MessageBox + "Buttons/CloseButton") + other.Screen(Play.MessageBox.TrimEnd('/')));
                Tap(other, Play.MessageBox + "Buttons/CloseButton");
                Tap(other, popup + "BTN_Close");

                // All parts again: the helm is bought.
                Tap(other, Market + "/Btn_Parts_Equip");
                Tap(other, Market + "/Btn_Parts_Equip/List/Btn_Equip_None");
                Tap(other, Market + "/Btn_Search");
                Tap(other, Market + "/Sort/Btn_Price");
                for (int i = 0; i < 20 && ((rows = other.Screen(Market + "/ScrollView")).IndexOf(helm) < 0 || rows.IndexOf(helm) > rows.IndexOf(blade)); i++)
                    other.Do("wait 0.5");
                Tap(other, Market + "/ScrollView/Grid/UIM_PurchaseItem");
                DateTime before = DateTime.Now;
                Tap(other, popup + "Btn_Purchase");
                Assert.Contains(fcGameText.Instance.GetText("GT_Trade_Buy_Complete"), other.Until(Play.MessageBox + "Buttons/CenterButton") + other.Screen(Play.MessageBox.TrimEnd('/')));
                DateTime after = DateTime.Now;
                Assert.Contains("Label_RedCarat \"5\"", other.Screen("UI_Global/Camera/UIM_TitleBar"));

                // The helm comes with the option it was sold with: its popup in the buyer's inventory (the new piece first) lists it.
                Tap(other, Play.MessageBox + "Buttons/CenterButton");
                Tap(other, "UI_Global/Camera/UIM_TitleBar/Btn_Home");
                Tap(other, "UI_Root/Camera/UIM_Main/Btn_Hero");
                Tap(other, ItemsJobTests.Inven + "ScrollView_Inven/UIM_ItemSlot0");
                Assert.Contains(fcDataManager.Instance.GetDataInfo<fcDataInfoItemOption>(option.item_option_no, fcE_DATAINFO_TYPE.ItemOption).ToGameText_Option(option.item_option_value, false), other.Until(ItemsJobTests.Inven + "UIM_Popup_ItemInfo/ScrollView_OptionInfo"));

                // The seller gets the price less the 5 % fee; its history part, looked at once the
                // clock has left the minute of the sale, shows the sale at its time.
                Assert.Equal(19, seller.CaratPurchase);
                Assert.Single(GameState.Instance.Trades.FindAll(t => t.SellerNo == seller.Uid));
                for (int s = 0; s < 70 && DateTime.Now.Minute == after.Minute; s++)
                    Host.Run(1f);
                ClickChild(TradeMarket + "/Part_ScrollView/Grid", 2, "Background");
                string sold = helm + "[-]" + fcGameText.Instance.GetText("GT_Trade_History_Log_Sell").Replace("{0}", buyer).Replace("{2}", "20").Split("{1}")[1].Split('{')[0];
                ItemsJobTests.RunUntil(() => Play.Screen(TradeMarket + "/RecentHistory").Contains(sold), "the sale in the history");
                string history = Play.Screen(TradeMarket + "/RecentHistory");
                Func<DateTime, string> time = t => string.Format("（{0}/{1}/{2} {3}:{4}）", t.Year, t.Month, t.Day, t.Hour, t.Minute);
                Assert.True(history.Contains(time(before)) || history.Contains(time(after)), history);
            }
        }
        finally
        {
            // The market is shared by the tests of this run: the sale left here leaves it.
            lock (GameState.Instance.Sync)
                GameState.Instance.Trades.RemoveAll(t => t.SellerName == "Trade1");
            Stop();
        }
    }
}
