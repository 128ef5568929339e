using System;
using GameServer;
using UnityEngine;
using Xunit;

// Jobs of issue 15: the shop (gold and carat), the cash purchase, the trade market.
public class ShopJobTests
{
    const string Shop = "UI_Root/Camera/UIM_Shop";
    const string Tabs = Shop + "/Part_ScrollView/Grid";
    const string Offers = Shop + "/ScrollView/Grid";
    const string Counting = "UI_Global/Camera/UIG_CountingBox/Tween";

    // The shop opened from the main menu; the account (STANDIN_ACCOUNT) is this test's own.
    // The server gives the new player the gold and carat first.
    static Player OpenShop(string name, int gold, int carat)
    {
        NewLaunch(name);
        Play.ToMainMenu(name);
        Player player = GameState.Instance.PlayerByName(name);
        Give(player, gold, carat);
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
            UICamera.SimulateClick(child.Find(button).gameObject);
            break;
        }
        // fcUIEventButton hands the click on after 0.2 s.
        Host.Run(0.3f);
    }

    static void Give(Player player, int gold, int carat)
    {
        lock (GameState.Instance.Sync)
        {
            player.GoldReward += gold;
            player.CaratReward += carat;
        }
        GameplayServer.NotifyCurrency(player);
        Host.Run(0.1f);
    }

    [Fact]
    public void ThreeHerbsAreBoughtWithGoldAtOnceAndACrystalWithCarat()
    {
        Player player = OpenShop("Shop1", 1000, 50);
        try
        {
            Assert.Equal(1000, fcPlayerInfo.Instance.p_base_info.m_gold);

            // The gold tab (first by sort) lists the herb (100 gold) and the crystal (250 gold).
            ClickChild(Tabs, 0, "Background");
            string offers = Play.Screen(Offers);
            Assert.Contains("Name_Label \"Healing Herb\"", offers);
            Assert.Contains("Name_Label \"Mana Crystal\"", offers);

            // Three herbs at once through the counting box: 300 gold.
            Play.Click(Offers + "/UIM_Shop_Item/Btn_Purchase");
            Play.Click(Counting + "/Btn_Up");
            Play.Click(Counting + "/Btn_Up");
            Assert.Contains("Cost_Label \"300\"", Play.Screen(Counting));
            Play.Click(Counting + "/BTN_Ok");
            Play.Until("UI_Global/Camera/UIG_RewardPopup/UI");
            Assert.Equal(700, fcPlayerInfo.Instance.p_base_info.m_gold);
            Assert.Equal(3u, fcPlayerInfo.Instance.FindItemByKey(4001)._stack_count);
            Assert.Equal(3u, player.ShopItems[4001].Count);
            Assert.Equal(700, player.GoldReward);

            // The carat tab (third): one crystal for 10 carat.
            Play.Click("UI_Global/Camera/UIG_RewardPopup/UI/Btn_OK");
            ClickChild(Tabs, 2, "Background");
            Play.Click(Offers + "/UIM_Shop_Item/Btn_Purchase");
            Play.Click(Counting + "/BTN_Ok");
            Host.Run(1f);
            Assert.Equal(40, fcPlayerInfo.Instance.p_base_info.m_carat);
            Assert.Equal(1u, player.ShopItems[4002].Count);

            // The random shop tab asks for its list; the server has no offers in it.
            Play.Click("UI_Global/Camera/UIG_RewardPopup/UI/Btn_OK");
            ClickChild(Tabs, 3, "Background");
            Play.Until(Shop + "/RandomUI/Btn_Reset");
            Host.Run(0.5f);
            Assert.NotNull(fcUIManager.Instance.p_shop_ui.p_random_info[1]);
            Assert.True(fcNetManager.Instance.IsConnected());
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
            Assert.Empty(player.ShopItems);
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
            Assert.Contains("Name_Label \"60 Carat\"", offers);
            Assert.Contains("Buy_Label \"6\"", offers);

            Play.Click(Offers + "/UIM_Shop_Item/Btn_Purchase");
            Play.Click(Purchase + "/Btn_Ok");
            Host.Run(1f);
            // PurchaseCashItemReq → the SDK's Pay → unpaid → FailPurchaseCashItemReq.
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
            Assert.Contains(4011, player.ShopPackages);
            Assert.True(fcPlayerInfo.Instance.p_shop_package_purchase_list.ContainsKey(4011));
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
            Host.Run(1f);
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

    const string Market = "UI_Root/Camera/UIM_TradeMarket/PurchaseList";

    static void ClickAndWait(GameObject go)
    {
        UICamera.SimulateClick(go);
        Host.Run(0.3f);
    }

    [Fact]
    public void TheTradeMarketListsTwoSalesBuysTheCheapOneAndRefusesTheDearOne()
    {
        NewLaunch("Trade1");
        try
        {
            Play.ToMainMenu("Trade1");
            Player buyer = GameState.Instance.PlayerByName("Trade1");
            Player seller = GameState.Instance.CreatePlayer(GameState.Instance.Account("seller1"), buyer.WorldNo, "Seller1", 0);
            foreach (int price in new[] { 30, 80 })
            {
                TradeEntry trade = new TradeEntry();
                trade.TradeNo = GameState.Instance.NewTradeNo();
                trade.SellerNo = seller.Uid;
                trade.SellerName = seller.Name;
                trade.ItemNo = (ulong)GameState.Instance.NewUid();
                trade.ItemKey = 4101;
                trade.Price = price;
                lock (GameState.Instance.Sync)
                    GameState.Instance.Trades.Add(trade);
            }
            lock (GameState.Instance.Sync)
                buyer.CaratPurchase += 50;
            GameplayServer.NotifyCurrency(buyer);
            Host.Run(0.1f);

            // Buy part: category Equipment, search.
            Play.Click("UI_Root/Camera/UIM_Main/Btn_Trade");
            ClickAndWait(Play.Until(Market + "/Btn_Item"));
            ClickAndWait(Play.Until(Market + "/Btn_Item/List/Btn_Item_Equip"));
            ClickAndWait(Play.Until(Market + "/Btn_Search"));
            Play.Until(Market + "/ScrollView/Grid/UIM_PurchaseItem");
            string list = Play.Screen(Market + "/ScrollView");
            Assert.Contains("Name_Label \"[FFFFFF]Trader Sword[-]\"", list);
            Assert.Contains("Price_Label \"30\"", list);
            Assert.Contains("Price_Label \"80\"", list);

            // Look at the first sale, buy it.
            ClickAndWait(Play.Until(Market + "/ScrollView/Grid/UIM_PurchaseItem"));
            Assert.NotNull(fcUIManager.Instance.p_trademarket_ui.p_part_purchase.p_trade_item_info);
            Host.Run(1f);
            fcUIM_PurchasePopup popup = fcUIManager.Instance.p_trademarket_ui.p_part_purchase.p_purchase_popup;
            Assert.NotNull(popup);
            Assert.Equal("30", popup.transform.Find("Popup_Tween/Price").GetComponent<UILabel>().text);
            Assert.Equal("[FFFFFF]Trader Sword[-]", popup.transform.Find("Popup_Tween/ItemNameLabel").GetComponent<UILabel>().text);
            ClickAndWait(popup.transform.Find("Popup_Tween/Btn_Purchase").gameObject);
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            Assert.Contains("Message \"" + fcGameText.Instance.GetText("GT_Trade_Buy_Complete") + "\"", Play.Screen(Play.MessageBox.TrimEnd('/')));
            Assert.Equal(20, buyer.CaratPurchase);
            Assert.Equal(30, seller.CaratPurchase);
            Assert.Single(GameState.Instance.Trades);
            Assert.Equal(20, fcPlayerInfo.Instance.p_base_info.m_purchase_carat);
            Assert.NotNull(fcPlayerInfo.Instance.FindItemByKey(4101));
            Play.Click(Play.MessageBox + "Buttons/CenterButton");
            Host.Run(0.5f);

            // The 80 carat sale is more than the 20 red carat left: the popup's own check refuses.
            ClickAndWait(Play.Until(Market + "/ScrollView/Grid/UIM_PurchaseItem"));
            Host.Run(1f);
            Assert.Equal("80", popup.transform.Find("Popup_Tween/Price").GetComponent<UILabel>().text);
            ClickAndWait(popup.transform.Find("Popup_Tween/Btn_Purchase").gameObject);
            Play.Until(Play.MessageBox + "Buttons/OKButton");
            Assert.Contains("Message \"" + fcGameText.Instance.GetText("GT_Not_Enough_RedCarat") + "\"", Play.Screen(Play.MessageBox.TrimEnd('/')));
            Assert.Single(GameState.Instance.Trades);
            Assert.Equal(20, buyer.CaratPurchase);
        }
        finally
        {
            Stop();
        }
    }

    [Fact]
    public void TheSellerSeesItsSaleTakesItBackAndReadsItsHistory()
    {
        NewLaunch("Trade2");
        try
        {
            Play.ToMainMenu("Trade2");
            Player seller = GameState.Instance.PlayerByName("Trade2");
            TradeEntry trade = new TradeEntry();
            trade.TradeNo = GameState.Instance.NewTradeNo();
            trade.SellerNo = seller.Uid;
            trade.SellerName = seller.Name;
            trade.ItemNo = (ulong)GameState.Instance.NewUid();
            trade.ItemKey = 4101;
            trade.Price = 45;
            TradeRecord sold = new TradeRecord();
            sold.Type = 2;
            sold.Opponent = "Buyer9";
            sold.ItemKey = 4101;
            sold.Price = 70;
            lock (GameState.Instance.Sync)
            {
                GameState.Instance.Trades.Add(trade);
                seller.TradeHistory.Add(sold);
            }

            // Sell part: the player's own sale.
            Play.Click("UI_Root/Camera/UIM_Main/Btn_Trade");
            ClickChild("UI_Root/Camera/UIM_TradeMarket/Part_ScrollView/Grid", 1, "Background");
            string sell = "UI_Root/Camera/UIM_TradeMarket/SellItemList";
            Play.Until(sell + "/ScrollView/Grid/UIM_SellItem");
            string list = Play.Screen(sell);
            Assert.Contains("Price_Label \"45\"", list);
            Assert.Contains("ItemState_Label \"" + fcGameText.Instance.GetText("GT_TradeMarket_Selling") + "\"", list);

            // Take it back: the item returns to the player and the sale is gone.
            Play.Click(sell + "/ScrollView/Grid/UIM_SellItem/Btn_SellCancel");
            Play.Click(Play.MessageBox + "Buttons/OKButton");
            Host.Run(1f);
            Assert.Empty(GameState.Instance.Trades.FindAll(t => t.SellerNo == seller.Uid));
            Assert.Single(seller.TradeItems);
            Assert.NotNull(fcPlayerInfo.Instance.FindItemByKey(4101));

            // History part: the earlier sale.
            ClickChild("UI_Root/Camera/UIM_TradeMarket/Part_ScrollView/Grid", 2, "Background");
            Host.Run(0.5f);
            string history = Play.Screen("UI_Root/Camera/UIM_TradeMarket/RecentHistory");
            Assert.Contains("Trader Sword[-] to Buyer9 for 70", history);
        }
        finally
        {
            Stop();
        }
    }
}
