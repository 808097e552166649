/*
 * Checks level-ups with their loot boxes, achievements and energy. Each test boots the game
 * through GameTest, acts through typed touch lines, debug-panel commands and direct manager calls,
 * then reads manager state and the text shown at an object path. Persistence is checked either by
 * Application.Quit followed by Boot, or by Restart, which edits named keys of the newest snapshot
 * before booting again. The energy tests save an energy and an epoch time in the past, so the next
 * boot has to catch up on the time away.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Level-ups and loot boxes, achievements, energy.</summary>
public class LevelTests : GameTest
{
    /// <summary>The active text whose object path ends with <paramref name="path"/> (null when none shows).</summary>
    static string Text(string path) => Launcher.Start.ActiveTexts().FirstOrDefault(t => Launcher.Start.Path(t.transform).EndsWith(path))?.text;
    /// <summary>
    /// First throws when no achievement of that type exists, so a missing type fails the test at
    /// once.
    /// </summary>
    static Achivment Achivment(AchivmnetType type) => AchivmentManager.Instance.Achivments.First(a => a.Type == type);
    static double Count(AchivmnetType type) => (double)Achivment(type).Amount;
    /// <summary>
    /// Seconds per energy unit as these tests use it: 3 * 300 + 10 seconds away adds 3 units and
    /// leaves 290 s on the next one.
    /// </summary>
    const int RefilTime = 300;

    /// <summary>Restarts with this energy saved at that time ago.</summary>
    void Restart(int energy, TimeSpan ago) => Restart(("EnergyManager", "energy", energy), ("EnergyManager", "enrgyTime", Epoch(-ago)));

    // ---------------------------------------------------------------- 5. level-ups and loot boxes
    [Fact]
    public void Stars_RaiseTheLevel_TheBoxItEarnsRevealsACardATapIntoTheWidgets()
    {
        // English settings are stored before the first boot so the texts below read in English;
        // the debug build makes the DebugPanel handlers reachable.
        English();
        Boot(debugBuild: true);
        Touch("DebugPanel.AddStar_OnClick 1100");   // level 2 takes 1090 stars
        RunUntil(() => LevelUpManager.Level == 2);
        Assert.Equal("2", Text("LevelBar/LevelText"));
        // 1100 stars less the 1090 spent on level 2 leaves 10 toward level 3, so the bar reads 10
        // / 1188, compared to four decimals.
        Assert.Equal(10f / 1188, Find<MUILevelBar>().XPBar.value, 4);
        Assert.True(Find<MUILootBoxReward>().ClaimButton.activeSelf);
        RunUntil(() => Text("BigReward/ExplainText") == "You Reached Level 2");

        // Cards across all gadgets before the box, so the gain can be compared once every card has
        // shown.
        int cards = WidgetManager.Instance.WidgetsData.Sum(w => w.CardNumber);
        Touch("UIBigReward.Reward_OnClick");
        var box = LootBoxManager.Instance.Boxes[(int)lootBoxType.Common];
        // The number of reveals to step through; at least two are needed for the tap loop to check
        // anything.
        int kinds = box.RemainingCards;
        Assert.True(box.gameObject.activeSelf && kinds >= 2);
        Assert.False(AvailableLootBoxManager.Instance.LootBoxAvailable);
        Assert.False(Find<MUILootBoxReward>().ClaimButton.activeSelf);

        var window = UIManager.Instance.LootBoxWindow;
        RunUntil(() => window.Cards[0].gameObject.activeSelf, 100);   // the first card shows once the box has opened
        // Card 0 is already up, so each tap reveals the next one and the counter drops: with 3
        // kinds it shows "1" after the first tap and "0" after the second.
        for (int i = 1; i < kinds; i++)
        {
            Assert.False(window.Cards[i].gameObject.activeSelf);
            Touch("UILootBoxWindow.On_Click");
            Assert.True(window.Cards[i].gameObject.activeSelf);
            Assert.Equal((kinds - i - 1).ToString(), Text("LootBoxWindow/CardCount"));
        }
        // The sum covers every kind, so several cards of one kind still add up to the four.
        Assert.Equal(cards + 4, WidgetManager.Instance.WidgetsData.Sum(w => w.CardNumber));   // a common box holds 4 cards
        Assert.True(WidgetManager.GetWidgetData(WidgetType.OfflineCoin).CardNumber >= 1);
        Assert.True(WidgetManager.GetWidgetData(WidgetType.AllDamage).CardNumber >= 1);

        Touch("UILootBoxWindow.On_Click");   // after the last card a tap closes the window
        Run(0.5f);
        Assert.False(box.gameObject.activeSelf);
        // Text gives null when no active text has that path, which is how the closed window shows
        // here.
        Assert.Null(Text("LootBoxWindow/CardCount"));
        NoErrors();
    }

    [Fact]
    public void AnUnclaimedBox_OutlivesARestartWithoutASecondOne_TheFifthLevelEarnsARareBox()
    {
        English();
        Boot(debugBuild: true);
        Touch("DebugPanel.AddStar_OnClick 5000");   // levels 2 to 5 take 4985 stars: one box, for level 5
        RunUntil(() => LevelUpManager.Level == 5);
        Assert.Equal(lootBoxType.Rare, AvailableLootBoxManager.Instance.UnClaimedLootBox.Single());

        // Quit writes the snapshot and Boot starts a fresh process on the same folder, so the
        // level and the waiting box below come from the save alone.
        Application.Quit();
        Boot(debugBuild: true);
        Assert.Equal(5, LevelUpManager.Level);
        Assert.Equal(lootBoxType.Rare, AvailableLootBoxManager.Instance.UnClaimedLootBox.Single());
        Assert.True(Find<MUILootBoxReward>().ClaimButton.activeSelf);
        // Claiming opens the rare box at once, empties the queue and counts once toward the
        // rare-box achievement.
        Touch("MUILootBoxReward.OnClick");
        Assert.True(LootBoxManager.Instance.Boxes[(int)lootBoxType.Rare].gameObject.activeSelf);
        Assert.Empty(AvailableLootBoxManager.Instance.UnClaimedLootBox);
        Assert.Equal(1, Count(AchivmnetType.OpenRareLootBoxeses));
        Touch("MUILootBoxReward.OnClick");   // nothing left to claim
        NoErrors();
    }

    [Fact]
    public void ABox_WhenTheKindsHaveNoCardsLeftToGive_HoldsWhatIsLeft()
    {
        English();
        Boot(debugBuild: true);
        foreach (var w in WidgetManager.Instance.WidgetsData)   // every card a gadget can take, but one AllDamage card
            WidgetManager.Instance.AddCardToWidget(w.Type, w.CardCanPick - (w.Type == WidgetType.AllDamage ? 1 : 0));
        // The quit and boot round trip makes the box drawn below start from the saved card counts.
        Application.Quit();
        Boot(debugBuild: true);
        Touch("DebugPanel.AddStar_OnClick 1100");
        RunUntil(() => LevelUpManager.Level == 2);
        Touch("UIBigReward.Reward_OnClick");
        var box = LootBoxManager.Instance.Boxes[(int)lootBoxType.Common];
        Assert.True(box.gameObject.activeSelf);
        Assert.Equal(1, box.RemainingCards);   // the AllDamage card, of the four a common box holds
        NoErrors();
    }

    // ---------------------------------------------------------------- 6. achievements
    [Fact]
    public void AReachedGoal_RaisesTheAlert_AndIsClaimedForItsGemsOnce_Saved()
    {
        English();
        Boot(debugBuild: true);
        Touch("DebugPanel.AddStar_OnClick 2300");   // level 3: the first ReachLevel goal
        RunUntil(() => LevelUpManager.Level == 3);
        Assert.Equal("!", Text("AchivmentNotification/Sign"));

        Touch("MUIHomePanel.Achivment_OnClick");
        // Opening the panel clears the sign, so Text finds nothing.
        Assert.Null(Text("AchivmentNotification/Sign"));
        var card = Object.FindObjectsOfType<UIAchivmentCard>()[0];   // the most advanced goal comes first
        Assert.Equal(AchivmnetType.ReachLevel, card.Achivment.Type);
        Assert.Equal("Reach level 3", card.DescriptionText.text);
        // Progress is shown against the current phase's target: 3 of 3 here, then 3 of 10 once
        // claimed.
        Assert.Equal("3/3", card.ProgressNumber.text);
        Assert.True(card.ClaimButton.activeSelf);

        Touch("UIAchivmentCard@UIAchivmentCard(Clone)#0.Claim_OnClick");
        RunUntil(() => Gems == 4);   // 2 to start with, 2 for the goal
        // Found by type rather than by position, so the checks do not rest on the card order after
        // the claim.
        card = Object.FindObjectsOfType<UIAchivmentCard>().First(c => c.Achivment.Type == AchivmnetType.ReachLevel);
        Assert.False(card.ClaimButton.activeSelf);
        Assert.True(card.Stars[0].activeSelf);
        Assert.Equal("3/10", card.ProgressNumber.text);

        Application.Quit();
        Boot(debugBuild: true);
        // The claimed phase is part of the snapshot, so after a reboot nothing is claimable and
        // the button stays hidden.
        Assert.True(Achivment(AchivmnetType.ReachLevel).FirstPhase.Claimed);
        Assert.False(AchivmentManager.Instance.AnyAchimentAvalable());
        Touch("MUIHomePanel.Achivment_OnClick");
        card = Object.FindObjectsOfType<UIAchivmentCard>().First(c => c.Achivment.Type == AchivmnetType.ReachLevel);
        Assert.False(card.ClaimButton.activeSelf);
        // A second of frames gives a repeated payment time to land; the gems must stay at 4.
        Run(1);
        Assert.Equal(4, Gems);
        NoErrors();
    }

    [Fact]
    public void Counters_CountCoinsGainedNotSpent_GunsAndUpgrades_BoxesByKind_KillsWithBossesApart()
    {
        English();
        Boot();
        AddCoins(1000);   // a reward of 1000 coins
        Assert.Equal(1000, Count(AchivmnetType.GetCoin));
        Assert.True(AchivmentManager.Instance.AnyAchimentAvalable());

        var gun = GunManager.Instance.GetGunWithType(GunType.MiniGunner);
        Assert.True(gun.Upgrade(Vector3.zero));   // unlocked for 250 coins, then upgraded for its cost
        Assert.True(gun.Upgrade(Vector3.zero));
        // Spending on the gun leaves the coin counter at 1000: only gains count.
        Assert.Equal(1000, Count(AchivmnetType.GetCoin));
        Assert.Equal(2, Count(AchivmnetType.GunUnlock));
        Assert.Equal(2, Count(AchivmnetType.GunUpgrades));   // levels 1 + 2, less the main gun's first

        // Creating a box counts as opening it, both in the total and under its own kind.
        LootBoxManager.Instance.CreateNew(lootBoxType.Epic);
        Assert.Equal(1, Count(AchivmnetType.OpenLootBoxes));
        Assert.Equal(1, Count(AchivmnetType.OpenEpicLootBoxeses));
        Assert.Equal(0, Count(AchivmnetType.OpenCommonLootBoxes));

        // Each death counts in the total and under its own kind; the tank boss counts as a boss,
        // not as a tank.
        AchivmentManager.Instance.OnEnemyDied(Launcher.Design.Jeep);
        AchivmentManager.Instance.OnEnemyDied(Launcher.Design.TankBoss);
        Assert.Equal(2, Count(AchivmnetType.KillEnemies));
        Assert.Equal(1, Count(AchivmnetType.Killjeep));
        Assert.Equal(1, Count(AchivmnetType.KillBosses));
        Assert.Equal(0, Count(AchivmnetType.KillTank));

        Restart();
        Assert.Equal(1000, Count(AchivmnetType.GetCoin));
        Assert.Equal(2, Count(AchivmnetType.KillEnemies));
        Assert.False(Achivment(AchivmnetType.GetCoin).FirstPhase.Claimed);
        NoErrors();
    }

    // ---------------------------------------------------------------- 7. energy
    [Fact]
    public void Energy_CatchesUpOnTheTimeAway_TheWindowSellsAVideosWorth()
    {
        English();
        Boot();
        Assert.Null(Text("EnergyBar/RefilText"));   // a new player starts with twice the maximum (MenuTests.Footer)
        // 10 energy saved 910 s ago: three whole units give 13, and 10 s have already run on the
        // fourth.
        Restart(10, TimeSpan.FromSeconds(3 * RefilTime + 10));
        Assert.Equal("13/30", Text("EnergyBar/EnergyText"));
        Run(0.1f);
        Assert.StartsWith("04':", Text("EnergyBar/RefilText"));   // 290 s to the next unit
        Assert.InRange(EnergyManager.Instance.RemainingTime, 280, 290);

        Touch("UIEnergyBar.OnClick");
        // Video availability arrives over frames, so the window is read only once the GetEnergy
        // zone reports a video.
        RunUntil(() => AdManager.AdVideoAvailable(AdZoneType.GetEnergy));
        Assert.Equal("3", Text("EnergyWindow/RemainingAdd"));
        Touch("UIEnergyWindow.Watch_OnClick");
        // One video adds 5 energy: 13 becomes 18, and the day's remaining count drops from 3 to 2.
        RunUntil(() => Energy == 18);
        Assert.Equal("18/30", Text("EnergyBar/EnergyText"));
        Assert.Equal("2", Text("EnergyWindow/RemainingAdd"));
        NoErrors();
    }

    [Fact]
    public void TheCatchUp_StopsAtTheMaximum_KeepsAStockAboveIt_AndARestartKeepsTheUnitUnderWay()
    {
        English();
        Boot();
        // 100 units of time away from 10 would give 110, but the catch-up stops at 30, with no
        // unit under way and no countdown shown.
        Restart(10, TimeSpan.FromSeconds(100 * RefilTime));
        Assert.Equal(30, Energy);
        Assert.Equal(0, EnergyManager.Instance.RemainingTime);
        Assert.Null(Text("EnergyBar/RefilText"));

        // A stock above the maximum is kept as it is rather than cut to 30.
        Restart(40, TimeSpan.FromSeconds(100 * RefilTime));
        Assert.Equal(40, Energy);

        Restart(10, TimeSpan.FromSeconds(3 * RefilTime + 100));
        Restart();   // saved with the 100 s already run on the unit under way
        // The second restart saves 13 with 100 s run on the next unit, so the remaining time lands
        // just under 300 - 100 = 200.
        Assert.Equal(13, Energy);
        Assert.InRange(EnergyManager.Instance.RemainingTime, 190, 200);
        NoErrors();
    }

    [Fact]
    public void EnergyWindow_BuyingNeedsTheGems_VideosStopAtTheDailyCap()
    {
        English();
        Boot();
        Restart(3, TimeSpan.Zero);   // too little to play blocks Play and opens this window: MenuTests.Play
        Touch("UIEnergyBar.OnClick");

        Touch("UIEnergyWindow.Buy_OnClick");   // 20 energy for 20 gems, with 2
        Run(1);
        Assert.Equal(3, Energy);
        Assert.Equal(2, Gems);
        // 22 gems pay for one purchase: energy 3 + 20 = 23, gems back to 2.
        AddGems(20);
        Touch("UIEnergyWindow.Buy_OnClick");
        RunUntil(() => Energy == 23);
        Assert.Equal(2, Gems);

        // Three videos at 5 each take energy to 28, 33 and 38.
        for (int i = 1; i <= 3; i++)
        {
            RunUntil(() => AdManager.AdVideoAvailable(AdZoneType.GetEnergy));
            Touch("UIEnergyWindow.Watch_OnClick");
            RunUntil(() => Energy == 23 + 5 * i);
        }
        Assert.Equal("0", Text("EnergyWindow/RemainingAdd"));
        // Past the cap a tap only raises the alert; energy stays at 38.
        Touch("UIEnergyWindow.Watch_OnClick");
        Run(1);
        Assert.Equal(38, Energy);
        Assert.Equal("Ads isn’t available now", Text("UIAlert(Clone)/AlertText"));

        Restart();   // the same day: still none left
        Touch("UIEnergyBar.OnClick");
        Assert.Equal("0", Text("EnergyWindow/RemainingAdd"));
        NoErrors();
    }
}
