/*
 * Checks menu progression for guns, perks, gadgets and the deck by touching cards, info windows
 * and slots, then checking coins, gems, levels and labels. Most tests then restart and check what
 * comes back from the save. Nth and its wrappers build touch addresses from a card found by its
 * data, so the tests do not depend on card order; DeckSlot instead names a slot clone by its
 * index. Costs are read off the change in balance, starting from the amounts the tests add.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Guns, perks, gadgets and the deck, through the menu's cards, windows and slots.</summary>
public class ProgressionTests : GameTest
{
    /// <summary>"Type@Object#n": the touch address of the n-th active clone that <paramref name="pick"/> chooses.</summary>
    static string Nth<T>(Func<T, bool> pick) where T : Component
    {
        var all = Object.FindObjectsOfType<T>();
        // The index counts all found components of type T, not only the matches, and the address
        // pairs it with the GameObject's name.
        int i = Array.FindIndex(all, c => pick(c));
        Assert.True(i >= 0, "no such " + typeof(T).Name);
        return typeof(T).Name + "@" + all[i].gameObject.name + "#" + i;
    }

    static string GunCard(GunType type) => Nth<MUIGunCard>(c => c.GunOfCard.typeOfGun == type);
    static string PerkButton(PerksType type) => Nth<MUIPerkButton>(b => b.PerkOfCard.Type == type);
    static string WidgetCard(WidgetType type) => Nth<MUIWidgetCard>(c => c.Data.Type == type);
    /// <summary>
    /// Deck slots are addressed by clone name and index directly, with no lookup.
    /// </summary>
    static string DeckSlot(int n) => "MUIDeckSlot@DeckSlot(Clone)#" + n;

    [Fact]
    public void Guns_UpgradeFromTheInfoWindow_ShowsNewValues_AndIsSaved()
    {
        Boot();
        AddCoins(100);   // the footer badge it raises: MenuTests.Footer

        var mg = GunManager.Instance.MainGun;
        Touch(GunCard(GunType.MG) + ".Info_OnClick");
        var info = Find<MUIGunInfo>();
        Assert.Equal("LVL 1", info.LevelTextEn.text);
        // Rename the Next DPS label to the Current form it should take once the upgrade is done.
        string next = info.NextDpsEn.text.Replace("Next", "Current");
        float rate = mg.GunProperty.FireRate;
        // Level 1 to level 2 costs 10 coins, so 100 becomes 90, and the next cost shown is 10.75.
        Assert.Equal("10", info.CostText.text);
        Touch("MUIGunInfo.Upgrade_OnClick");
        Run(0.1f);

        Assert.Equal(2, mg.BasicData.Level);
        Assert.Equal(90d, Coins, 3);
        Assert.True(mg.GunProperty.FireRate > rate);
        Assert.Equal("LVL 2", info.LevelTextEn.text);
        Assert.Equal(next, info.CurrentDpsEn.text);
        Assert.Equal("10.75", info.CostText.text);
        var card = Object.FindObjectsOfType<MUIGunCard>().First(c => c.GunOfCard == mg);
        // The menu card's Persian label follows the new level too.
        Assert.Equal("سطح 2", card.LevelText.text);
        NoErrors();

        // Restart reloads from the save, so level 2 must have been written.
        Restart();
        Assert.Equal(2, GunManager.Instance.MainGun.BasicData.Level);
        NoErrors();
    }

    [Fact]
    public void Guns_UnlockForCoins_GemGunNeedsGems_StoreGunOnlyWhenPaid()
    {
        Boot();
        AddCoins(300);
        var mini = GunManager.Instance.GetGunWithType(GunType.MiniGunner);
        Assert.True(mini.Locked);
        Assert.False(mini.gameObject.activeSelf);
        // Unlocking MiniGunner costs 250 coins, so 300 becomes 50, and the gun's object turns on
        // at level 1.
        Touch(GunCard(GunType.MiniGunner) + ".Button_OnClick");
        Assert.Equal(1, mini.BasicData.Level);
        Assert.True(mini.gameObject.activeSelf);
        Assert.Equal(50d, Coins, 3);

        // Coins do not buy a gem gun: two gems are not fifty.
        var aa = GunManager.Instance.GetGunWithType(GunType.AntiAircraft);
        Touch(GunCard(GunType.AntiAircraft) + ".Button_OnClick");
        Assert.True(aa.Locked);
        // The refusal shows a not-enough-gems alert and the gun stays locked.
        Assert.Contains("الماس شما کافی نیست", Screen);
        // 48 more gems make the 50 the gun costs, and unlocking spends them all.
        AddGems(48);
        Touch(GunCard(GunType.AntiAircraft) + ".Button_OnClick");
        Assert.False(aa.Locked);
        Assert.Equal(0, Gems);

        // The store gun: unpaid from the start, unlocked when the store pays.
        BazaarPlugin.BazaarIAB.AddProduct("gun_pack_laser", "inapp", "30000", "Laser Gun", "");
        var laser = GunManager.Instance.GetGunWithType(GunType.LaserGun);
        // Touching the store gun without payment leaves it locked; after PayNextPurchase the next
        // touch unlocks it within 300, and coins stay at 50.
        Touch(GunCard(GunType.LaserGun) + ".Button_OnClick");
        Run(1f);
        Assert.True(laser.Locked);
        BazaarPlugin.BazaarIAB.PayNextPurchase();
        Touch(GunCard(GunType.LaserGun) + ".Button_OnClick");
        RunUntil(() => !laser.Locked, 300);
        Assert.Equal(50d, Coins, 3);
        NoErrors();
    }

    [Fact]
    public void Perks_BuyUpgradeEquipUnequip_AndBuyASlotAfterTheDialog_AreSaved()
    {
        Boot();
        AddCoins(1000);
        var rush = PerkManager.GetPerk(PerksType.MisslesRush);
        var slots = PerkSlotManager.Instance.Slots;
        // Buying MisslesRush costs 200 coins, so 1000 becomes 800, and the perk goes into the
        // first slot.
        Touch(PerkButton(PerksType.MisslesRush) + ".Buy_Onclick");
        Assert.Equal(1, rush.Level);
        Assert.Equal(800d, Coins, 3);
        Assert.Same(slots[0], rush.PerkSlot);

        Touch(PerkButton(PerksType.MisslesRush) + ".Info_OnClick");
        var info = MUIManager.Instance.UpgradeInfo;
        Assert.True(info.gameObject.activeSelf);
        string stat = info.CurrentStatEn.text, cost = info.UpgradCostText.text;
        // The upgrade costs 100 more, so 800 becomes 700, and the level, stat and cost labels all
        // change.
        Touch("MUIPerkInfo.Upgrade_OnClick");
        Assert.Equal(2, rush.Level);
        Assert.Equal(700d, Coins, 3);
        Assert.Equal("LVL 2", info.LevelEn.text);
        Assert.NotEqual(stat, info.CurrentStatEn.text);
        Assert.NotEqual(cost, info.UpgradCostText.text);

        // Unequipping empties slot 0; FreezeEnemy then takes it, so MisslesRush lands in slot 1,
        // the first free one.
        Touch(PerkButton(PerksType.MisslesRush) + ".Unequip_OnClick");
        Assert.Null(rush.PerkSlot);
        Assert.Null(slots[0].PerkInSlot);
        Touch(PerkButton(PerksType.FreezeEnemy) + ".Equip_OnClick");
        Touch(PerkButton(PerksType.MisslesRush) + ".Equip_OnClick");
        Assert.Same(slots[1], rush.PerkSlot);

        // 18 gems plus the starting 2 make the 20 that slot 3 costs, and it opens only after the
        // dialog's OK.
        AddGems(18);
        Touch("UIPerkSlot@Slot3.OnClick");
        Assert.True(slots[3].Islocked);
        Touch("UIDialogBox.Ok_OnClick");
        Assert.False(slots[3].Islocked);
        Assert.Equal(0, Gems);
        NoErrors();

        Restart();
        rush = PerkManager.GetPerk(PerksType.MisslesRush);
        Assert.Equal(2, rush.Level);
        Assert.Same(PerkSlotManager.Instance.Slots[1], rush.PerkSlot);
        Assert.Equal(PerksType.FreezeEnemy, PerkSlotManager.Instance.Slots[0].PerkInSlot.Type);
        Assert.False(PerkSlotManager.Instance.Slots[3].Islocked);
        NoErrors();
    }

    [Fact]
    public void Perks_NoFreeSlot_SlotWithoutGems_AndTheLastLevel_AreRefused()
    {
        Boot();
        AddCoins(100000);
        // Equipping FreezeEnemy and buying the other two fills the open slots, so PowerBoost is
        // bought with no slot.
        foreach (var type in new[] { PerksType.FreezeEnemy, PerksType.FireRateBoost, PerksType.GoldBoost })
            Touch(PerkButton(type) + (type == PerksType.FreezeEnemy ? ".Equip_OnClick" : ".Buy_Onclick"));
        var power = PerkManager.GetPerk(PerksType.PowerBoost);
        Touch(PerkButton(PerksType.PowerBoost) + ".Buy_Onclick");
        Assert.Equal(1, power.Level);
        Assert.Null(power.PerkSlot);
        // Equipping with every slot full is refused with a no-free-slot alert.
        Touch(PerkButton(PerksType.PowerBoost) + ".Equip_OnClick");
        Assert.Null(power.PerkSlot);
        Assert.Contains("جاي خالی ندارید", Screen);

        // Two gems do not open the 20-gem slot: an alert, no dialog.
        Touch("UIPerkSlot@Slot3.OnClick");
        Assert.Null(Find<UIDialogBox>());
        Assert.True(PerkSlotManager.Instance.Slots[3].Islocked);

        Touch(PerkButton(PerksType.PowerBoost) + ".Info_OnClick");
        var info = MUIManager.Instance.UpgradeInfo;
        // Four upgrades take PowerBoost from level 1 to its last level, after which the window
        // hides its upgrade button and leaves the next stat empty.
        for (int i = 0; i < 4; i++) Touch("MUIPerkInfo.Upgrade_OnClick");
        Assert.Equal(power.MaxLevel, power.Level);
        Assert.False(info.UpgradeButton.activeSelf);
        Assert.Equal("", info.NextStatEn.text);
        // The card offers no upgrade past the last level, and its own upgrade gives none (nor a locked perk its first level).
        Assert.False(Object.FindObjectsOfType<MUIPerkButton>().First(b => b.PerkOfCard == power).UpgradeNotificaton.activeSelf);
        Touch(PerkButton(PerksType.PowerBoost) + ".Upgrade_OnClick");
        Touch(PerkButton(PerksType.AcidRain) + ".Upgrade_OnClick");
        Assert.Equal(power.MaxLevel, power.Level);
        Assert.True(PerkManager.GetPerk(PerksType.AcidRain).IsLocked);
        NoErrors();
    }

    [Fact]
    public void Gadgets_WidgetWithACardUpgradedForCoins_ShowsNewStats_AndIsSaved()
    {
        Boot();
        AddCoins(100);
        var hand = WidgetManager.GetWidgetData(WidgetType.AllDamage);
        // One card in hand, but level 0: the window marks the widget locked and asks 5 coins.
        WidgetManager.Instance.AddCardToWidget(WidgetType.AllDamage);
        Touch(WidgetCard(WidgetType.AllDamage) + ".Info_OnClick");
        var info = Find<MUICardInfoWindow>();
        Assert.EndsWith("(LOCKED)", info.NameTextEn.text);
        Assert.Equal("5", info.CoinCost.text);
        // The upgrade spends the card and 5 coins, so 100 becomes 95; level 1 means a 10% damage
        // boost, with 25% next and 0 of 3 cards.
        Touch("MUICardInfoWindow.Upgrade_OnClick");

        Assert.Equal(1, hand.Level);
        Assert.Equal(95d, Coins, 3);
        Assert.EndsWith("(LVL 1)", info.NameTextEn.text);
        Assert.Equal("Current Stat : 10%", info.CurrentStatEn.text);
        Assert.Equal("Next Stat : 25%", info.NextStatEn.text);
        Assert.Equal("0/3", info.CardNumber.text);
        Assert.Equal(0.1f, GameManager.Instance.DamageBoost, 3);
        var card = Object.FindObjectsOfType<MUIWidgetCard>().First(c => c.Data == hand);
        Assert.Equal("سطح 1", card.LevelText.text);
        NoErrors();

        Restart();
        Assert.Equal(1, WidgetManager.GetWidgetData(WidgetType.AllDamage).Level);
        NoErrors();
    }

    [Fact]
    public void Gadgets_UpgradeNeedsTheCardsFirst_ThenTheCoins()
    {
        Boot();
        var shield = WidgetManager.GetWidgetData(WidgetType.BaseSheild);
        Touch(WidgetCard(WidgetType.BaseSheild) + ".Info_OnClick");
        AddCoins(100);
        // With no shield card the upgrade is refused with an alert and no coins are taken.
        Touch("MUICardInfoWindow.Upgrade_OnClick");
        Assert.Contains("کارت شما کم است", Screen);
        Assert.Equal(100d, Coins, 3);

        // Paying 98 leaves 2 coins, so even with a card now in hand the upgrade fails, keeping
        // level 0 and the card.
        Player.Pay(Currency.CoinSack(98));
        WidgetManager.Instance.AddCardToWidget(WidgetType.BaseSheild);
        Touch("MUICardInfoWindow.Upgrade_OnClick");
        Assert.Equal(0, shield.Level);
        Assert.Equal(1, shield.CardNumber);
        NoErrors();
    }

    [Fact]
    public void Deck_CardsFillTheFirstFreeSlot_TakenOut_SlotsUnlockForGemsOrStage_Saved()
    {
        Boot();
        var decks = DeckManager.Instance.Decks;
        // Slots 0 to 2 start open and slots 3 and 4 locked, with the shield card in slot 0.
        Assert.Equal(new[] { false, false, false, true, true }, decks.Take(5).Select(d => d.Lock));
        Assert.Equal(WidgetType.BaseSheild, decks[0].Card.Type);

        var hand = WidgetManager.GetWidgetData(WidgetType.AllDamage);
        // A widget's new card goes into the first free slot, here slot 1.
        WidgetManager.Instance.AddCardToWidget(WidgetType.AllDamage);
        Assert.Same(hand, decks[1].Card);
        Assert.True(hand.IsInDeck);
        WidgetManager.Instance.AddCardToWidget(WidgetType.Health);
        // Touching a filled slot takes its card out.
        Touch(DeckSlot(1) + ".Deck_OnClick");
        Assert.Null(decks[1].Card);
        Assert.False(hand.IsInDeck);
        // A card already in slot 2 gets another card: it is not placed again in the emptied slot 1.
        WidgetManager.Instance.AddCardToWidget(WidgetType.Health);
        Assert.Null(decks[1].Card);

        // Slot 3 (10 gems) after the confirm dialog; slot 4 then becomes buyable; stage 10 opens it.
        AddGems(8);
        // 2 gems plus 8 pay the 10 that slot 3 costs.
        Touch(DeckSlot(3) + ".Deck_OnClick");
        Touch("UIDialogBox.Ok_OnClick");
        Assert.False(decks[3].Lock);
        Assert.Equal(0, Gems);
        Assert.True(decks[4].UnLockable);
        GameManager.Instance.ChangeStage(10);
        Assert.False(decks[4].Lock);
        Assert.True(decks[5].Lock);

        // Health already sits in slot 2, so CoinMultiplier, Energy and StarBoost fill slots 1, 3
        // and 4, and AllDamage finds no free slot.
        foreach (var type in new[] { WidgetType.CoinMultiplier, WidgetType.Health, WidgetType.Energy, WidgetType.StarBoost, WidgetType.AllDamage })
            WidgetManager.Instance.AddCardToWidget(type);
        Assert.Equal(new[] { WidgetType.BaseSheild, WidgetType.CoinMultiplier, WidgetType.Health, WidgetType.Energy, WidgetType.StarBoost },
            decks.Take(5).Select(d => d.Card.Type));
        Assert.False(hand.IsInDeck);
        // Placing that card by hand fails with a hand-full alert.
        DeckManager.Instance.SetCardToDeck(hand, false);
        Assert.Contains("دست شما پر است", Screen);
        NoErrors();

        Restart();
        decks = DeckManager.Instance.Decks;
        // After restart, five slots are open, with StarBoost still in slot 4 and slot 5 empty.
        Assert.Equal(5, decks.Count(d => !d.Lock));
        Assert.Equal(WidgetType.StarBoost, decks[4].Card.Type);
        Assert.Null(decks[5].Card);
        NoErrors();
    }
}
