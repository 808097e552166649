/*
 * Drives the booted game through its shop and reward screens with simulated touches and advancing
 * game time, then checks the balances, screen text and saved state that result. Each test starts
 * with Boot, and most reboot with Restart, passing save values to set the starting gems, stage,
 * timestamps or counters. Store purchases go through the three store fakes: a test adds products,
 * marks some as owned, and arms the next payment before it touches a buy button. Chests are
 * counted through the LootBoxManager.OnLootBoxOpend event, and WithMarket picks the store build
 * through an environment variable for the length of one run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BazaarPlugin;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The shop, store purchases, daily deals, offers, gifts and the rewards for coming back.</summary>
public class ShopTests : GameTest
{
    /// <summary>The n-th shop card: gem packs 0-2, coin packs 3-5, chests 6-9.</summary>
    static string Card(int n) => "MUIShopCard@MUIShopCard(Clone)#" + n;
    static void OpenShop() => Touch("MUIManager.ChanagePanel Shop");

    /// <summary>Boots with the build made for that store (the Login scene's MarketManager.CurrentMarket).</summary>
    void WithMarket(Markets market, Action run)
    {
        Environment.SetEnvironmentVariable("GAME_MARKET", market.ToString());
        try { run(); }
        finally { Environment.SetEnvironmentVariable("GAME_MARKET", null); }
    }

    // ---------------------------------------------------------------- 1. the shop's cards
    [Fact]
    public void ShopWindow_BuildsPacksChestsDailyDealsVideoCardOfferAndTimers()
    {
        English();
        Boot();
        OpenShop();
        var shop = Find<MUIShopWindow>();
        var gems = shop.GemsParent.GetComponentsInChildren<MUIShopCard>();
        // The gem pack titles are the amounts of gems they give, and the chest cards follow the
        // index layout that Card documents.
        Assert.Equal(new[] { "100", "550", "1200" }, gems.Select(c => c.TitleText.text));
        Assert.Equal("100000 IRR", gems[0].CostText.text);
        Assert.Equal(new[] { "5", "25", "50" }, shop.CoinsParent.GetComponentsInChildren<MUIShopCard>().Select(c => c.CostText.text));
        var chests = shop.BoxesParent.GetComponentsInChildren<MUIShopCard>();
        Assert.Equal(new[] { "Common Chest", "Rare Chest", "Epic Chest", "Legendry Chest" }, chests.Select(c => c.TitleText.text));
        Assert.Equal("4", chests[0].CardAmount.GetComponentInChildren<Text>().text);
        Assert.Equal("100", shop.DailyDealsParent.GetComponentInChildren<MUIFreeGift>().Amount.text);
        var offer = DailyDealManager.Instance.CurrentOffer;
        Assert.Equal(offer.OfferCost.ToString(), shop.DailyDealsParent.GetComponentInChildren<MUIDailyOfferCard>().OfferText.text);
        Assert.Equal("5", shop.DailyDealsParent.GetComponentInChildren<MUIShopVideo>().VideoAmount.text);
        Assert.Contains("Starter Pack", Screen);
        // The timers only fill in once time runs, so a tenth of a second is run first. The special
        // offer's countdown starts at 72 hours, which is why it reads 71:59 right after that.
        Run(0.1f);
        Assert.StartsWith("71:59:", shop.GetComponentInChildren<UISpecialOffer>().Timer.text);
        Assert.StartsWith("Change In : ", shop.EnTimer.text);
        // With English on, only the English "Change In" timer is shown and the Farsi one stays
        // hidden.
        Assert.False(shop.FaTimer.gameObject.activeSelf);
        NoErrors();
    }

    // ---------------------------------------------------------------- 2. coin packs and chests for gems
    [Fact]
    public void ShopContent_GemsPayForCoinsOrAChest_TooFewGemsAlertAndChangeNothing()
    {
        English();
        Boot();
        // Starts with 60 gems so the spends that follow can be traced: 60 - 25 = 35, then 35 - 30
        // = 5, then 5 - 5 = 0.
        Restart(("Player", "Gems", 60));
        var opened = new List<lootBoxType>();
        LootBoxManager.OnLootBoxOpend += box => opened.Add(box.TypeOfBox);
        OpenShop();
        // Card 4 is the 25-gem coin pack. Touching it only opens the content info window, and the
        // purchase happens on that window's Buy.
        Touch(Card(4) + ".Buy_OnClick");
        Assert.Contains("Coin 600", Screen);
        Touch("UIContentInfo.Buy_OnClick");
        Assert.Equal((35, 600d), (Gems, Coins));
        Assert.False(Find<MUIShopWindow>().ContentInfo.gameObject.activeSelf);

        // The rare chest costs 30 gems and is opened on purchase, which the opened list records.
        Touch(Card(7) + ".Buy_OnClick");
        Assert.Contains("This Chest Contains 8 Gadget Cards", Screen);
        Touch("UIContentInfo.Buy_OnClick");
        Assert.Equal(5, Gems);
        Assert.Equal(new[] { lootBoxType.Rare }, opened);

        // The 5-gem pack adds 100 coins (600 to 700) and leaves 0 gems, so the common chest after
        // it fails. It shows the alert and changes neither balance nor the opened list.
        Touch(Card(3) + ".Buy_OnClick");
        Touch("UIContentInfo.Buy_OnClick");
        Touch(Card(6) + ".Buy_OnClick");
        Touch("UIContentInfo.Buy_OnClick");
        Assert.Contains("Not Enough Gem", Screen);
        Assert.Equal((0, 700d), (Gems, Coins));
        Assert.Single(opened);
        NoErrors();
    }

    // ---------------------------------------------------------------- 3. special offers from the store (gem packs: 4, guns: ProgressionTests)
    [Fact]
    public void StorePurchase_APaidSpecialOfferGrantsItsRewardsOneAfterAnother()
    {
        English();
        Boot();
        OpenShop();
        // The offer's price comes from the store listing added here, not from the shop's own data.
        BazaarIAB.AddProduct("offer_starter", "inapp", "۲۰۰۰۰۰ ریال", "Starter Pack", "");
        // The offer's rewards come one after another; the offer is then gone from the shop.
        var opened = new List<lootBoxType>();
        LootBoxManager.OnLootBoxOpend += box => opened.Add(box.TypeOfBox);
        // Without this, the fake store would fail the purchase and nothing would be granted.
        BazaarIAB.PayNextPurchase();
        Touch("UISpecialOffer.On_Click");
        // A fresh save holds 2 gems, so 102 means the offer's 100 gems have arrived. The purchase
        // is consumed by then, so none stays owned.
        RunUntil(() => Gems == 102, 30);
        Assert.Empty(BazaarIAB.OwnedPurchases);
        Assert.Null(SpecialOfferManager.Instance.CurrentOffer);
        Assert.False(Find<MUIShopWindow>().GetComponentInChildren<UISpecialOffer>(true).gameObject.activeSelf);
        Assert.Equal(0d, Coins);
        // The rewards are spaced about 1.6 seconds apart: gems first, then 500 coins, then one
        // common chest.
        Run(1.6f);
        Assert.Equal(500d, Coins);
        Assert.Empty(opened);
        Run(1.6f);
        Assert.Equal(new[] { lootBoxType.Common }, opened);
        NoErrors();
    }

    [Fact]
    public void StorePurchase_ATypedLineReachesOnlyAButtonsCall_NotTheStoresCallback()
    {
        Boot();
        // A typed command line that names the store's consume callback finds no handler. Run then
        // advances time to show that no gems arrive through that path either, so the balance stays
        // at the starting 2.
        Assert.StartsWith("no handler", Touch("MyketIAP.OnConsumeFinished gem_pack_small tok"));
        Run(5f);
        Assert.Equal(2, Gems);
        NoErrors();
    }

    // ---------------------------------------------------------------- 4. the three stores
    static void AddProduct(Markets market, string key, string type, string price, string title)
    {
        if (market == Markets.CafeBazaar) BazaarIAB.AddProduct(key, type, price, title, "");
        else if (market == Markets.Myket) StoreHandler.AddProduct(key, type, price, title, "");
        else InAppHelper.AddProduct(Sku(key), type, price, title, "");
    }

    static void Own(Markets market, string key, string type)
    {
        if (market == Markets.CafeBazaar) BazaarIAB.AddOwnedPurchase(key);
        else if (market == Markets.Myket) StoreHandler.AddOwnedPurchase(key);
        else InAppHelper.AddOwnedPurchase(Sku(key), type);
    }

    static void PayNext(Markets market)
    {
        if (market == Markets.CafeBazaar) BazaarIAB.PayNextPurchase();
        else if (market == Markets.Myket) StoreHandler.PayNextPurchase();
        else InAppHelper.PayNextPurchase();
    }

    /// <summary>
    /// Counts the purchases still owned in the chosen store's fake. After a restore or a paid
    /// consumable, the only one left is the subscription.
    /// </summary>
    static int Owned(Markets market) => market == Markets.CafeBazaar ? BazaarIAB.OwnedPurchases.Count
        : market == Markets.Myket ? StoreHandler.OwnedPurchases.Count : InAppHelper.OwnedPurchases.Count;

    static string Sku(string key) => Find<CharkhoonehIAP>().GetCharkhoonehSKU(key);

    [Theory]
    [InlineData(Markets.CafeBazaar, 120, "150000 IRR")]
    [InlineData(Markets.Myket, 120, "1500000 IRR")]
    [InlineData(Markets.Charkhooneh, 100, "100000 IRR")]
    public void Markets_SetUpBuyAndRestore_StoreListingReplacesThePacks(Markets market, int amount, string cost) => WithMarket(market, () =>
    {
        English();
        Boot();
        OpenShop();
        // Reads the manager's mCurrentMarket field to confirm that the boot picked the store named
        // by GAME_MARKET.
        var current = Get<MarketIAP>(IAPManager.Instance, "mCurrentMarket");
        Assert.Equal(market, current.MarketType);
        Assert.True(current.IsIAPAvailable);
        // A restore with nothing owned only reports that there is nothing to restore.
        Touch("MUIShopWindow.Restore_OnClick");
        Run(0.2f);
        Assert.Contains("Nothing to restore", Screen);

        // Owned before: the consumable is consumed and paid, the subscription reported (claimed as the test item).
        AddProduct(market, "gem_pack_small", "inapp", "۱۵۰۰۰۰ ریال", "120 Gems");
        AddProduct(market, "test_item", "subs", "۱۰۰۰ ریال", "Test");
        Own(market, "gem_pack_small", "inapp");
        Own(market, "test_item", "subs");
        Touch("MUIShopWindow.Restore_OnClick");
        // The starting 2 gems plus one pack: for the first store that is 2 + 120 = 122.
        RunUntil(() => Gems == 2 + amount, 30);
        Assert.Contains("Your Test Is Work Correctly", Screen);
        Assert.Equal(1, Owned(market));
        Assert.Equal(cost, Find<MUIShopWindow>().GemsParent.GetComponentInChildren<MUIShopCard>().CostText.text);

        // No payment is armed yet, so this purchase fails, shows the failure text and leaves the
        // gems alone.
        Touch(Card(0) + ".Buy_OnClick");
        Run(0.2f);
        Assert.Contains("Purchase failds", Screen);
        Assert.Equal(2 + amount, Gems);
        PayNext(market);
        Touch(Card(0) + ".Buy_OnClick");
        // The armed payment goes through and adds a second pack, for example 2 + 2 × 120 = 244.
        // The count stays 1 because the consumable is consumed.
        RunUntil(() => Gems == 2 + 2 * amount, 30);
        Assert.Equal(1, Owned(market));
        NoErrors();
    });

    // ---------------------------------------------------------------- 5. special offers
    [Fact]
    public void SpecialOffer_PickedAtStartKeptInTheSave_DroppedWhenExpired_LaterPlayersGetAnother()
    {
        Boot();
        var offer = SpecialOfferManager.Instance.CurrentOffer;
        Assert.Equal("offer_starter", offer.Key);
        // 259200 seconds is 72 hours, and the ten-second margin absorbs the boot's own time.
        Assert.InRange(offer.RemainingTime(), 259190, 259200);
        // The start time is saved, so the restart must bring back the same offer with the same
        // start rather than a new window.
        int start = TimeStamp.ToEpochTime(offer.StartTime);
        Restart();
        Assert.Equal("offer_starter", SpecialOfferManager.Instance.CurrentOffer.Key);
        Assert.Equal(start, TimeStamp.ToEpochTime(SpecialOfferManager.Instance.CurrentOffer.StartTime));
        // Five minutes left: the countdown pads its seconds (5:09 at the restart; the boot takes real seconds).
        Restart(("SpecialOfferManager", "SpecialTime", Epoch(TimeSpan.FromSeconds(309 - 259200))));
        OpenShop();
        // A single short step is enough to refresh the countdown text without letting it tick much
        // further.
        Engine.Step(0.02f);
        Assert.Matches(@"^5:0\d$", Find<UISpecialOffer>().Timer.text);

        // At 73 hours old the offer is past its 72 hours and is dropped. GamePlayed 5 marks a
        // player beyond the first game for the next pick.
        Restart(("SpecialOfferManager", "SpecialTime", Epoch(TimeSpan.FromHours(-73))), ("Player", "GamePlayed", 5));
        Assert.Null(SpecialOfferManager.Instance.CurrentOffer);
        OpenShop();
        Assert.False(Find<MUIShopWindow>().GetComponentInChildren<UISpecialOffer>(true).gameObject.activeSelf);
        // The next start picks again; a player past the first game never gets the first offer.
        Restart();
        Assert.Equal("offer_commander", SpecialOfferManager.Instance.CurrentOffer.Key);
        NoErrors();
    }

    // ---------------------------------------------------------------- 6. the daily free gift
    [Fact]
    public void DailyFreeGift_ClaimedOnceADay_KeptInTheSave()
    {
        English();
        Boot();
        OpenShop();
        // The coins are paid after an animation, so 1.5 seconds run before the balance is checked.
        Touch("MUIFreeGift.OnClick");   // its notice: MenuTests.Notifications
        Run(1.5f);
        Assert.Equal(100d, Coins);
        Assert.True(Find<MUIFreeGift>().ClaimedLayout.activeSelf);
        // A second claim on the same day pays nothing and only shows the claimed text.
        Touch("MUIFreeGift.OnClick");
        Assert.Contains("Already Claimed", Screen);

        // The claim is saved, so after a restart the card still shows as claimed and a touch
        // leaves the coins at 100.
        Restart();
        OpenShop();
        Assert.True(Find<MUIFreeGift>().ClaimedLayout.activeSelf);
        Touch("MUIFreeGift.OnClick");
        Run(1.5f);
        Assert.Equal(100d, Coins);
        NoErrors();
    }

    // ---------------------------------------------------------------- 7. the daily offer
    [Fact]
    public void DailyOffer_BoughtForItsDiscountOnceADay_SecondTryAlerts()
    {
        English();
        Boot();
        // The restart sets 500 gems, enough for any daily offer.
        Restart(("Player", "Gems", 500));
        var opened = new List<lootBoxType>();
        LootBoxManager.OnLootBoxOpend += box => opened.Add(box.TypeOfBox);
        OpenShop();
        var offer = DailyDealManager.Instance.CurrentOffer;
        // The offer price is 80% of the real cost, cut to an int. For example, a real cost of 125
        // gives 100.
        Assert.Equal((int)(offer.RealCost * 0.8f), offer.OfferCost);
        Touch("MUIDailyOfferCard.Onclick");
        Assert.Equal(500 - offer.OfferCost, Gems);
        // An offer holds either coins or a chest, so the check depends on which kind was picked.
        Assert.True(offer.IsCoin ? Coins > 0 : opened.Count == 1);
        Assert.True(Find<MUIDailyOfferCard>().ClaimedLayout.activeSelf);
        Touch("MUIDailyOfferCard.Onclick");
        Assert.Contains("Already Bought", Screen);
        Assert.Equal(500 - offer.OfferCost, Gems);
        NoErrors();
    }

    // ---------------------------------------------------------------- 8. a video for gems
    [Fact]
    public void VideoForGems_PaysGems_NoAdShowsAsSuch_WaitAndDailyCapKept()
    {
        English();
        Boot();
        OpenShop();
        var video = Find<MUIShopVideo>();
        // No ad ready (the network had none): said so, and one is asked for.
        Get<System.Collections.IDictionary>(Find<AdManager>(), "mReadyAds").Clear();
        Touch("MUIShopVideo.OnClick");
        Assert.Contains("Ads isn’t available now", Screen);
        Assert.True(video.NoAdLayout.activeSelf);
        Run(0.1f);
        Assert.True(AdManager.AdVideoAvailable(AdZoneType.FreeGem));

        Touch("MUIShopVideo.OnClick");
        // One video pays 5 gems (2 to 7), and the remaining-views count drops from 5 to 4.
        RunUntil(() => Gems == 7, 200);
        Assert.Equal("4", video.VideoAmount.text);
        // Right after a view, the card is in its waiting state, and a touch in that time pays
        // nothing even after a second runs.
        Touch("MUIShopVideo.OnClick");
        Assert.Contains("Wait For Next", Screen);
        Assert.True(video.TimerLayout.activeSelf);
        Run(1f);
        Assert.Equal(7, Gems);

        // Saving 5 views for today reaches the daily cap of 5, so the card shows as unavailable.
        Restart(("DailyDealManager", "AddShown", 5));
        OpenShop();
        Touch("MUIShopVideo.OnClick");
        Assert.Contains("You have watched enough ads video today", Screen);
        Assert.True(Find<MUIShopVideo>().UnAvalableObject.activeSelf);
        NoErrors();
    }

    // ---------------------------------------------------------------- 9. gifts
    [Fact]
    public void Gift_FromStage4OnCafeBazaar_OpensItsPageAndPaysOnce()
    {
        English();
        Boot();
        // Gifts appear only from stage 4 on, so a new player sees no button.
        Assert.False(Find<MUIGiftManager>().Button.activeSelf);
        Restart(("Player", "Stage", 4));
        var gift = Find<MUIGiftManager>();
        Assert.True(gift.Button.activeSelf);
        Assert.Equal(("Follow Us", "2"), (gift.ButtonText.text, gift.CountText.text));
        Touch("MUIGiftManager.Cliam_OnClick");
        // Claiming opens the gift's page and pays 2 gems after the animation (2 to 4). The button
        // then hides until the next restart brings up the next gift.
        Run(1.5f);
        Assert.Contains("https://www.instagram.com/example.studio/", Application.OpenedUrls);
        Assert.Equal(4, Gems);
        Assert.False(gift.Button.activeSelf);

        Restart();
        Assert.Equal("Join Us", Find<MUIGiftManager>().ButtonText.text);

        // The last gift, once claimed, is not offered again when the menu opens anew (a language change reloads it).
        foreach (var key in new[] { "Telegram", "Rhino", "Pixy", "shar" }) PlayerPrefs.SetInt(key, 1);
        Restart();
        Touch("MUIGiftManager.Cliam_OnClick");
        Assert.Equal("bazaar://details?id=com.example.wordshapes", Application.OpenedUrls.Last());
        Touch("MUIManager.Setting_Onclick");
        Touch("UISettingWindow.Language_OnClick");
        var menu = MUIManager.Instance;
        Touch("UILanguageSelect.Farsi_Onclick");
        // The language change rebuilds the menu, so the test waits for a new MUIManager instance
        // and a ready launcher before it checks that the claimed last gift stays hidden.
        RunUntil(() => MUIManager.Instance != menu && MUIManager.Instance != null && Launcher.Start.Ready);
        Assert.False(Find<MUIGiftManager>().Button.activeSelf);
        // Under the second store's build, the gift button stays hidden.
        WithMarket(Markets.Myket, () => Restart());
        Assert.False(Find<MUIGiftManager>().Button.activeSelf);
        NoErrors();
    }

    // ---------------------------------------------------------------- 10. offline gold
    [Fact]
    public void OfflineGold_AfterFifteenMinutesAway_PaysTheHourlyCoinsUpTo72Hours_Once()
    {
        Boot();
        // Level 3 earns 8 coins an hour, and two hours away gives 2 × 8 = 16.
        Restart(("WidgetManager", "OfflineCoinLvl", 3), ("WidgetManager", "LastGamePlayed", Epoch(TimeSpan.FromHours(-2))));
        var button = Find<MUIHomePanel>().OfflineMoney;
        Assert.True(button.gameObject.activeSelf);
        Assert.Equal("16", button.CoinAmount.text);   // level 3: 8 coins an hour
        Touch("UIOfflineGoldButton.OnClick");
        Run(1.5f);
        // The range allows for the few seconds of play time added to the two hours.
        Assert.InRange(Coins, 16, 16.1);
        Assert.False(button.gameObject.activeSelf);

        Restart();
        // The claim resets the last-played time, so a restart right after offers nothing.
        Assert.False(WidgetManager.Instance.OfflineGoldAvailable);
        Restart(("WidgetManager", "LastGamePlayed", Epoch(TimeSpan.FromHours(-100))));
        // 100 hours away is capped at 72, and 72 × 8 = 576.
        Assert.Equal("576", Find<MUIHomePanel>().OfflineMoney.CoinAmount.text);
        // Below the 15-minute minimum, the button stays hidden.
        Restart(("WidgetManager", "LastGamePlayed", Epoch(TimeSpan.FromMinutes(-14))));
        Assert.False(Find<MUIHomePanel>().OfflineMoney.gameObject.activeSelf);
        NoErrors();
    }

    // ---------------------------------------------------------------- 11. the reward for coming back
    [Fact]
    public void BackReward_AfterSixDaysAwayPastStage3_Pays20Gems50EnergyAndAChest_Once()
    {
        Boot();
        // Eight days away at stage 3 is not enough. The same absence at stage 4 shows the window.
        Restart(("Player", "Stage", 3), ("DailyDealManager", "LastEpochTime", Epoch(TimeSpan.FromDays(-8))));
        Assert.False(MUIManager.Instance.BackReward.gameObject.activeSelf);
        Restart(("Player", "Stage", 4), ("DailyDealManager", "LastEpochTime", Epoch(TimeSpan.FromDays(-8))));
        var window = MUIManager.Instance.BackReward;
        Assert.True(window.gameObject.activeSelf);
        Assert.Equal(("20", "50"), (window.GemAmount.text, window.EnergyAmount.text));
        var opened = new List<lootBoxType>();
        LootBoxManager.OnLootBoxOpend += box => opened.Add(box.TypeOfBox);
        int energy = EnergyManager.Instance.CurrentEnergy;
        // The second touch is ignored, so the rewards come only once: gems 2 + 20 = 22, 50 energy
        // and one common chest.
        Touch("MUIBackReward.Claim_OnClick");
        Touch("MUIBackReward.Claim_OnClick");
        Run(4f);
        Assert.Equal((22, energy + 50), (Gems, EnergyManager.Instance.CurrentEnergy));
        Assert.Equal(new[] { lootBoxType.Common }, opened);
        Assert.False(window.gameObject.activeSelf);

        Restart();
        // The reward is used up, so no back reward is built on the next start.
        Assert.Null(DailyDealManager.Instance.BackReward);
        Assert.False(MUIManager.Instance.BackReward.gameObject.activeSelf);
        NoErrors();
    }

    // ---------------------------------------------------------------- 12. the promotion banner
    [Fact]
    public void Promotion_NativeBannerShowsOnHome_ClickRunsItsActionAndRemovesIt()
    {
        Boot();
        // The native banner loads after a short delay, so 0.1 seconds run before the home button
        // is checked.
        Run(0.1f);
        var button = Find<MUIHomePanel>().PromotionBotton;
        Assert.True(button.gameObject.activeSelf);
        Assert.Equal("YOUR_MENU_NATIVE_BANNER_ZONE_ID icon", button.IconImage.texture.name);
        Touch("UiPromotion.OnClick");
        Assert.Contains("YOUR_MENU_NATIVE_BANNER_ZONE_ID title", Screen);
        // Clicking the window reports one click for the zone to the ad SDK, closes the window and
        // uses up the banner, so the home button hides too.
        Touch("UiPromotionWindow.OnClick");
        Assert.Equal(new[] { "YOUR_MENU_NATIVE_BANNER_ZONE_ID" }, TapsellPlusSDK.TapsellPlus.Clicks);
        Assert.False(UIManager.Instance.PromotionWindow.gameObject.activeSelf);
        Assert.False(button.gameObject.activeSelf);
        Assert.False(AdManager.NativeBannerAvailable(AdZoneType.MenuNativeBanner));
        NoErrors();
    }
}
