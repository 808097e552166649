using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Design = Launcher.Design;
using Object = UnityEngine.Object;

/// <summary>The battle's extras: the end window's double coins, perks, crates and widgets in battle (see BattleTest for the set-up).</summary>
public class BattleExtrasTests : BattleTest
{
    static Perk PerkOf(PerksType type) => PerkManager.GetPerk(type);

    /// <summary>Lifts the finger: the perk screen opens half a second later (from stage 4 on).</summary>
    static void Release()
    {
        Drag(0, 0);
        Run(0.6f);
    }

    static string Tap(int slot) => Touch("GUIPerkButton@PerkButton" + slot + ".OnClick");

    /// <summary>The phone's clock moves on while the game runs: StopwatchManager counts Environment.TickCount between
    /// frames, so its last reading is put a second back before each of <paramref name="seconds"/> frames.</summary>
    static void ClockOn(int seconds)
    {
        var watches = Find<StopwatchManager>();
        for (int i = 0; i < seconds; i++)
        {
            Set(watches, "mLastUpdate", Environment.TickCount - 1000);
            Engine.Step(0.02f);
        }
    }

    // ---------------------------------------------------------------- 7. double coins

    [Fact]
    public void EndWindow_AVideoDoublesTheCoins_TheMenuPaysTheDoubledReward()
    {
        StartBattle();
        var end = Gui.EndWindow;
        RunUntil(() => end.VideoButton.activeInHierarchy);
        Assert.Contains("EndWindow/VideoButton: x2 coins for a video", Screen);
        double coins = (double)Reward.Coin;
        Assert.True(coins > (double)GameManager.Instance.CurrentStage.StageGold / 10);

        Touch("GUIEndGameMenu.WatchVideo_OnClick");
        Assert.False(end.VideoButton.activeInHierarchy);
        RunUntil(() => (double)Reward.Coin > coins);
        Assert.Equal(2 * coins, (double)Reward.Coin, 4);
        RunUntil(() => end.ContniueBotton.activeInHierarchy);
        Assert.Contains("EndWindow/CoinText/AmountText: " + Reward.Coin, Screen);

        Touch("GUIEndGameMenu.Continue_OnClick");
        RunUntil(() => Scenes.MainMenu.IsActive() && Launcher.Start.Ready);
        RunUntil(() => Coins >= 2 * coins);
        Assert.Equal(2 * coins, Coins, 4);
        NoErrors();
    }

    [Fact]
    public void EndWindow_NoVideoForASmallReward_AVideoThatFailsPaysNothingAndIsNotOfferedAgain()
    {
        // Quitting before the first enemy: nothing earned, nothing to double.
        Boot();
        Touch("MUIManager.Start_OnClick");
        RunUntil(() => Scenes.Game.IsActive() && Launcher.Start.Ready);
        SkipTutorial();
        Assert.Equal(GameState.Start, Play.CurrentGameState);
        Touch("GUIHeader.Quit_OnClick");
        Touch("UIDialogBox.Ok_OnClick");
        RunUntil(() => Gui.EndWindow.ContniueBotton.activeInHierarchy);
        Assert.True(AdManager.AdVideoAvailable(AdZoneType.DoubleCoin));
        Assert.False(Gui.EndWindow.VideoButton.activeInHierarchy);

        // A won stage, but the ad networks have lost their videos: the show ends unwatched.
        StartBattle();
        RunUntil(() => Gui.EndWindow.VideoButton.activeInHierarchy);
        double coins = (double)Reward.Coin;
        Restore(t => t == typeof(TapsellPlusSDK.TapsellPlus));   // the network loses its ads
        Touch("GUIEndGameMenu.WatchVideo_OnClick");
        Assert.True(Loading.Instance.GetComponent<CanvasGroup>().blocksRaycasts);
        RunUntil(() => !Loading.Instance.GetComponent<CanvasGroup>().blocksRaycasts, 2000);
        Run(1);
        Assert.Equal(coins, (double)Reward.Coin, 4);
        Assert.False(Gui.EndWindow.VideoButton.activeInHierarchy);
        Assert.True(Gui.EndWindow.ContniueBotton.activeInHierarchy);
        NoErrors();
    }

    // ---------------------------------------------------------------- 8. perks

    [Fact]
    public void Perks_ReleasingOpensThePerkScreen_AButtonBuysAChargeWithEnergyAndUsesIt_PlayResumes_GemsRefill()
    {
        StartBattle(4, () =>
        {
            EnergyManager.Instance.UseEnergy(50); // spent in earlier battles: 10 of 30 left, 5 after Play
            AddGems(100);
        });
        var window = Gui.PerkWindow;
        Release();
        Assert.Equal(GameState.ShowPerks, Play.CurrentGameState);
        SkipTutorial(); // the perks tutorial, the first time
        RunUntil(() => window.CanvasGroup.blocksRaycasts);
        Assert.Equal(1f, window.CanvasGroup.alpha);
        Assert.Equal("25", window.RefilGem.text);

        var freeze = PerkOf(PerksType.FreezeEnemy); // the free perk, in the first slot
        Assert.Equal(0, freeze.ChargeCount);
        Tap(0);
        Assert.Equal(3, Energy);
        Assert.True(freeze.IsActive);
        Assert.Equal(0, freeze.ChargeCount);
        Assert.Equal(GameState.Play, Play.CurrentGameState);
        Assert.Equal(0f, window.CanvasGroup.alpha);

        Release();
        Assert.True(window.RefilEnergy.activeSelf);
        Touch("GUIPauseWindow.Refill_OnClick");
        Assert.Equal(EnergyManager.Instance.MaxEnergy, Energy);
        Assert.Equal(102 - 27, Gems);
        Assert.False(window.RefilEnergy.activeSelf);
        NoErrors();
    }

    [Fact]
    public void Perks_EachDoesWhatItsClassSays_TheTimedOnesEndOnTheirTimer()
    {
        StartBattle(4, () =>
        {
            AddCoins(10000);
            AddGems(100);
            foreach (var perk in PerkManager.Perks.Where(p => p.IsLocked)) perk.Buy(Vector3.zero);
        });
        // Each perk is put in the first slot and bought with energy from the perk screen, where the main gun holds its fire.
        void Use(PerksType type)
        {
            PerkSlotManager.Instance.Slots[0].SetPerk(PerkOf(type));
            Tap(0);
            Assert.True(PerkOf(type).IsActive, type + " was not used");
        }
        Release();
        SkipTutorial();
        RunUntil(() => Enemies.EnemiesInWarfare.Count >= 5);
        var field = Enemies.EnemiesInWarfare.ToArray();

        Use(PerksType.FreezeEnemy);
        Assert.All(field, e => Assert.Equal(1f, Get<float>(e, "mSlow")));
        Use(PerksType.Emp);
        Assert.All(field, e => Assert.True(Get<bool>(e, "UnderEmp")));
        Use(PerksType.AcidRain);
        Assert.All(field, e => Assert.True(Get<double>(e, "mPoisonDps") > 0));
        Use(PerksType.PowerBoost);
        Assert.Equal(1.4f, Play.DamageBoost, 4);
        Use(PerksType.FireRateBoost);
        Assert.Equal(1.21f, Play.FirerateBoost, 4);
        Use(PerksType.GoldBoost); // adds its duration, 15 s, as a percentage
        Assert.Equal(1.15f, Play.GoldBoost, 4);
        GamePlayManager.BaseGetDamage(100, false);
        double hurt = Health;
        Use(PerksType.Health);
        Assert.Equal(hurt + 60, Health, 6);
        Use(PerksType.AddShield);
        Assert.Equal(2, Play.Sheild);
        Assert.True(Gui.Header.SheildBar.activeSelf);

        Use(PerksType.MisslesRush); // three missiles, 0.2 s apart, each at an enemy
        Run(0.5f);
        Assert.Equal(3, Object.FindObjectsOfType<Bullet>().Count(b => b.name == "Missile(Clone)"));
        int killed = Enemies.EnemyKilled.Count, left = Enemies.EnemiesInWarfare.Count;
        Assert.True(left > 0);
        Use(PerksType.AtomeBomb); // 30% of the stage's health on every enemy
        Assert.Empty(Enemies.EnemiesInWarfare);
        Assert.Equal(killed + left, Enemies.EnemyKilled.Count);
        Assert.Equal(55 - 30, Energy);

        ClockOn(15); // the gold boost's 15 s, the longest
        Assert.DoesNotContain(PerkManager.Perks, p => p.IsActive);
        Assert.Equal(1f, Play.DamageBoost);
        Assert.Equal(1f, Play.FirerateBoost);
        Assert.Equal(1f, Play.GoldBoost, 4);
        Assert.Equal(2, Play.Sheild); // shields stay until they take their hits
        NoErrors();
    }

    [Fact]
    public void Perks_BelowStage4NoPerkScreen_ARetouchKeepsPlaying_AChargeIsUsedFirst_NothingForAnActivePerkALockedSlotAButtonWithoutASlotOrTooLittleEnergy()
    {
        StartBattle(3);
        Release();
        Assert.Equal(GameState.Play, Play.CurrentGameState);

        Perk rate = null;
        StartBattle(4, () =>
        {
            rate = PerkOf(PerksType.FireRateBoost);
            AddCoins(rate.BuyCoinCost);
            rate.Buy(Vector3.zero); // into the second slot
            PerkOf(PerksType.FreezeEnemy).Charge();
            // The perk window holds one button more than there are slots.
            Engine.RegisterScene("Game", () =>
            {
                Launcher.SceneBuilders.Game();
                Launcher.SceneBuilders.Add<GUIPerkButton>(Find<GUIPerkManager>().transform, "PerkButton5");
            });
        });
        int energy = Energy; // the first battle's save is loaded again
        Touch("mouse 540 960"); Touch("GUIControler.OnBeingDrag"); Touch("GUIControler.OnEndDrag");
        Run(0.3f);
        Touch("GUIControler.OnBeingDrag");
        Run(0.5f);
        Assert.Equal(GameState.Play, Play.CurrentGameState);
        Release();
        Assert.Equal(GameState.ShowPerks, Play.CurrentGameState);
        SkipTutorial();

        var freeze = PerkOf(PerksType.FreezeEnemy);
        Tap(0);
        Assert.True(freeze.IsActive);
        Assert.Equal(0, freeze.ChargeCount);
        Assert.Equal(energy, Energy);
        Release();
        Tap(0);
        Tap(2);
        Assert.Contains("در دسترس نیست", Screen); // unavailable: the empty slot
        Tap(3);
        Assert.True(PerkSlotManager.Instance.Slots[3].Islocked);
        Tap(5);
        Assert.Equal(energy, Energy);
        Assert.Equal(GameState.ShowPerks, Play.CurrentGameState);

        EnergyManager.Instance.UseEnergy(Energy - 1);
        Tap(1);
        Assert.False(rate.IsActive);
        Assert.Equal(0, rate.ChargeCount);
        Assert.Equal(1, Energy);
        Assert.True(Gui.PerkWindow.NotEnoughEnergy.activeSelf);
        Assert.Equal(GameState.Play, Play.CurrentGameState);
        Touch("GUIPauseWindow.Refill_OnClick"); // 29 gems, with 2
        Assert.Equal(1, Energy);
        Assert.Equal(2, Gems);
        NoErrors();
    }

    // ---------------------------------------------------------------- 9. crates

    /// <summary>Drags from the screen's centre so that the main gun (and the crosshair) points at <paramref name="target"/>.</summary>
    static void AimAt(Vector3 target)
    {
        var d = target - GunManager.Instance.MoveAbleGun.transform.position;
        float yaw = Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, pitch = Mathf.Atan2(d.y, new Vector2(d.x, d.z).magnitude) * Mathf.Rad2Deg;
        float sense = Setting.Instance.Sensitivity, maxX = UnityEngine.Screen.width / 2, maxY = UnityEngine.Screen.height / 3 / 2;
        Touch("mouse 540 960");
        Touch("GUIControler.OnBeingDrag");
        Touch($"mouse {540 + yaw / 60 * maxX / sense} {960 + pitch / 40 * maxY / sense}");
        Touch("GUIControler.OnDrag");
    }

    static RewardType RewardOf(Crate crate) => Get<RewardType>(Get<CrateReward>(crate, "mReward"), "mRewardType");

    [Fact]
    public void Crate_DropsAfterBaseSpawnTimeOfPlay_ShootingItPaysItsCoinsOrGem()
    {
        StartBattle(4);
        float spawn = Find<CrateManager>().BaseSpawnTime;
        Run(spawn - 0.2f);
        Assert.Null(Find<Crate>());
        Run(0.4f);
        var crate = Find<Crate>();
        Assert.Equal(CrateState.Drop, crate.State);

        // The gun turns up after the falling crate (its pitch tops out at 40 degrees), away from the enemies,
        // and the coins of the last kills land.
        AimAt(crate.transform.position);
        Run(1.5f);
        double coins = (double)Reward.Coin;
        int gems = Gems, killed = Enemies.EnemyKilled.Count;
        RunUntil(() => { AimAt(crate.transform.position); return crate.State != CrateState.Drop; });
        Assert.True(crate.transform.position.y > 0);
        Run(1.5f);
        Assert.Equal(killed, Enemies.EnemyKilled.Count);
        if (RewardOf(crate) == RewardType.Coin)
            Assert.Equal(coins + (double)GameManager.Instance.CurrentStage.StageGold / 40, (double)Reward.Coin, 4);
        else
            Assert.Equal(gems + 1, Gems);
        Assert.False(crate.gameObject.activeSelf);
        NoErrors();
    }

    [Fact]
    public void Crate_EachRewardPays_AnUnshotCrateLandsVanishesAndIsReused()
    {
        StartBattle(4);
        // Each reward a crate can hold, claimed on the perk screen (the main gun holds its fire, so no coins of kills come in).
        Release();
        SkipTutorial();
        Run(1);
        GamePlayManager.BaseGetDamage(150, false);
        double coins = (double)Reward.Coin;
        foreach (RewardType type in new[] { RewardType.Coin, RewardType.Gem, RewardType.HealthPack, RewardType.AtomicBomb,
            RewardType.CoinMultiplier, RewardType.FreezeEnemy, RewardType.FirerateBoost, RewardType.DamageBoost })
            new CrateReward().Reward(type).Claim(new Vector3(0, 10, 10));
        Assert.Equal(150d, (double)Play.BaseCurrentHealth, 6);
        foreach (var type in new[] { PerksType.AtomeBomb, PerksType.GoldBoost, PerksType.FreezeEnemy, PerksType.FireRateBoost, PerksType.PowerBoost })
            Assert.Equal(1, PerkOf(type).ChargeCount);
        Run(1.5f);
        Assert.Equal(coins + (double)GameManager.Instance.CurrentStage.StageGold / 40, (double)Reward.Coin, 4);
        Assert.Equal(3, Gems);

        // A crate the gun does not meet (it is turned far left, away from the drop zone and the enemies).
        var manager = Find<CrateManager>();
        Drag(-1000, 0);
        manager.DropChest(); // as its timer does
        var crate = Find<Crate>();
        RunUntil(() => crate.State == CrateState.Wait);
        Assert.Equal(0f, crate.transform.position.y, 1);
        Run(1.1f);
        Assert.False(crate.gameObject.activeSelf);
        int made = manager.GetComponentsInChildren<Crate>(true).Length;
        manager.DropChest();
        Assert.True(crate.gameObject.activeSelf);
        Assert.Equal(CrateState.Drop, crate.State);
        Assert.Equal(made, manager.GetComponentsInChildren<Crate>(true).Length);
        NoErrors();
    }

    // ---------------------------------------------------------------- 10. widgets

    static void Level(WidgetType type, int level) => WidgetManager.GetWidgetData(type).SetLevel(level);

    [Fact]
    public void Widgets_ShieldSlowStarsCoinsHealthRegenerationAndDamage_TakeEffectInBattle()
    {
        StartBattle(4, () =>
        {
            Level(WidgetType.BaseSheild, 2);
            Level(WidgetType.SpeedReduction, 5);
            Level(WidgetType.StarBoost, 5);
            Level(WidgetType.CoinMultiplier, 3);
            Level(WidgetType.Health, 10);
            Level(WidgetType.BaseRegenration, 4);
            Level(WidgetType.AllDamage, 3);
        });
        Assert.Equal(3, Play.Sheild);
        Assert.True(Gui.Header.SheildBar.activeSelf);
        Assert.Equal(0.9f, Play.SpeedReduction, 4);
        Assert.Equal(1.1f, Play.StarBoost, 4);
        Assert.Equal(1.3f, Play.GoldBoost, 4);
        Assert.Equal(220d, (double)Play.BaseCurrentHealth, 4);
        RunUntil(() => GunManager.Instance.MainGun.IsShooting);
        var gun = GunManager.Instance.MainGun.GunProperty;
        Assert.Equal(15d / 5 * 1.4, (double)gun.Damage, 4); // DPS 15 at 5 shots a second, 40% more

        // An enemy walks at 90% of its speed and pays its coins 30% up, once; a hit takes a shield; 4% of the base comes back every 5 s.
        var totals = new List<double> { (double)Reward.Coin };
        GamePlayManager.OnGameCoinChanged += (now, last) => totals.Add((double)now);
        var jeep = Spawn(Design.Jeep, 1e4, 1000, 15, 40);
        float z = jeep.transform.position.z;
        Run(0.5f);
        Assert.Equal(Design.Jeep.Speed * 0.9 * 0.5, z - jeep.transform.position.z, 1);
        jeep.GetDamage(1e4);
        GamePlayManager.BaseGetDamage(100, false);
        Assert.Equal(2, Play.Sheild);
        GamePlayManager.BaseGetDamage(100, false);
        GamePlayManager.BaseGetDamage(100, false);
        GamePlayManager.BaseGetDamage(100, false);
        Assert.Equal(120d, (double)Play.BaseCurrentHealth, 4);
        RunUntil(() => (double)Play.BaseCurrentHealth > 120, 260);
        Assert.Equal(120 + 8.8, (double)Play.BaseCurrentHealth, 4);
        Run(4.9f);
        Assert.Equal(128.8, (double)Play.BaseCurrentHealth, 4);
        Run(0.2f);
        Assert.Equal(137.6, (double)Play.BaseCurrentHealth, 4);
        Assert.Contains(1300d, totals.Zip(totals.Skip(1), (a, b) => Math.Round(b - a, 2)));

        // The stars of the won stage.
        RunUntil(() => Gui.EndWindow.ContniueBotton.activeInHierarchy);
        Assert.Equal(121, Reward.Stars); // 110 x 1.1
        NoErrors();
    }

    [Fact]
    public void Widgets_EachBattleGetsThemOnce_ALevelTakenBackToZeroGivesNothing()
    {
        StartBattle(1, () => Level(WidgetType.BaseSheild, 1));
        Assert.Equal(2, Play.Sheild);
        Assert.Equal(1f, Play.GoldBoost);
        RunUntil(() => Gui.EndWindow.ContniueBotton.activeInHierarchy);
        Touch("GUIEndGameMenu.Continue_OnClick");
        RunUntil(() => Scenes.MainMenu.IsActive() && Launcher.Start.Ready);

        Level(WidgetType.CoinMultiplier, 1);
        Touch("MUIManager.Start_OnClick");
        RunUntil(() => Scenes.Game.IsActive() && Play.CurrentGameState == GameState.Start);
        Assert.Equal(2, Play.Sheild);
        Assert.Equal(1.1f, Play.GoldBoost, 4);
        Touch("GUIHeader.Quit_OnClick");
        Touch("UIDialogBox.Ok_OnClick");
        RunUntil(() => Gui.EndWindow.ContniueBotton.activeInHierarchy);
        Touch("GUIEndGameMenu.Continue_OnClick");
        RunUntil(() => Scenes.MainMenu.IsActive() && Launcher.Start.Ready);

        Level(WidgetType.BaseSheild, 0);
        Level(WidgetType.CoinMultiplier, 0);
        Touch("MUIManager.Start_OnClick");
        RunUntil(() => Scenes.Game.IsActive() && Play.CurrentGameState == GameState.Start);
        Assert.Equal(0, Play.Sheild);
        Assert.Equal(1f, Play.GoldBoost);
        NoErrors();
    }
}
