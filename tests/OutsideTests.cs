/*
 * Drives the game through GameTest's engine helpers to check the parts that other code reaches.
 * These are the ad plugin's one-time init, snapshot migration and wiping, the test-case runner and
 * its scene, the debug panel in menu, battle and release builds, the analytics events sent to
 * GameAnalytics and AppMetrica, and the auto-aim turn of the main gun. Tests set up the game
 * themselves, act through Touch lines or direct calls, and advance time with Step, Run or
 * RunUntil. They then check game state and the Screen text, and most end with NoErrors.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>What other code calls: the ad plugin, save housekeeping, the test runner, the debug panel, analytics, auto aim.</summary>
public class OutsideTests : GameTest
{
    // ---------------------------------------------------------------- 1. the ad plugin
    // SystemInfo.operatingSystem is fixed to Android in the stand-in, so only the phone path is tested.
    [Fact]
    public void AdPlugin_InitCreatesOnePersistentObjectThatInitsTheJavaLibraryOnce()
    {
        Setup();
        ir.brisato.plugin.adsdk.init("developer-id", true, false);
        // A second init with other arguments must change nothing: the assertions below still see
        // only the first call's values.
        ir.brisato.plugin.adsdk.init("other-id", false, true);
        RunUntil(() => Launcher.Start.Ready);   // Login, then the menu: the plugin's object is kept

        // Only one init reaches the Java side, carrying the current activity and the first call's
        // developer id and two flags.
        var call = Assert.Single(ir.brisato.Unity.UniyInterface.InitCalls);
        Assert.Same(com.unity3d.player.UnityPlayer.currentActivity, call.Activity);
        Assert.Equal(("developer-id", true, false), (call.DeveloperId, call.IsTestMode, call.IsEnable));
        // Exactly one plugin object named adsdk is left after the move from Login to the menu.
        Assert.Equal("adsdk", Assert.Single(UnityEngine.Object.FindObjectsOfType<ir.brisato.plugin.adsdk>()).name);
        NoErrors();
    }

    // ---------------------------------------------------------------- 2. save housekeeping
    [Fact]
    public void MigrateSnapshots_MovesTheOldFolderOnceMarkedInDownloadAndRetriesAfterAFailure()
    {
        Boot();
        var store = GameManager.DataStore;
        // The marker is a file under external/Download, and its presence shows that a migration
        // has completed.
        string old = Path.Combine(DataPath, "DataStore"), marker = Path.Combine(DataPath, "external", "Download", ".mc");
        // Its absence after this run is what lets the second call below try again.
        store.MigrateSnapshots();   // no old folder: the run fails before the marker, so it is tried again
        Assert.False(File.Exists(marker));

        // The same file name is written in both folders, so the check below shows which copy wins:
        // the old folder's.
        Directory.CreateDirectory(old);
        File.WriteAllText(Path.Combine(old, "1.0.0,20200101000000.data"), "old");
        File.WriteAllText(Path.Combine(DataStore.SavePath, "1.0.0,20200101000000.data"), "new");
        store.MigrateSnapshots();
        Assert.Equal("old", File.ReadAllText(Path.Combine(SaveFolder, "1.0.0,20200101000000.data")));
        // A successful run leaves the old folder empty and writes the marker.
        Assert.Empty(Directory.GetFiles(old));
        Assert.True(File.Exists(marker));

        // With the marker present, a new file in the old folder is left where it is, so the move
        // happens only once.
        File.WriteAllText(Path.Combine(old, "1.0.0,20200102000000.data"), "later");
        store.MigrateSnapshots();
        Assert.Single(Directory.GetFiles(old));
        NoErrors();
    }

    [Fact]
    public void ShutDown_WipesEverySnapshotAndNoSaveFollows_PurgeEmptiesTheFolder()
    {
        Boot();
        GameManager.Instance.SaveGame();
        Assert.NotEmpty(Directory.GetFiles(DataStore.SavePath));
        // Purge removes the snapshot the save just wrote.
        DataStore.Purge();
        Assert.Empty(Directory.GetFiles(DataStore.SavePath));

        GameManager.Instance.SaveGame();
        // After ShutDown, no save path may write a snapshot again: not an explicit save, not
        // losing focus, and not quitting.
        GameManager.DataStore.ShutDown();
        Assert.Empty(Directory.GetFiles(DataStore.SavePath));
        GameManager.Instance.SaveGame();
        Engine.Broadcast("OnApplicationFocus", false);
        Application.Quit();
        Assert.Empty(Directory.GetFiles(DataStore.SavePath));
    }

    // ---------------------------------------------------------------- 3. the test runner
    sealed class CountingCase : ITestCase
    {
        public int Frames;
        public bool Stopped;
        public string GetFixture() => "counting";
        public IEnumerator Start(TestFinishedCallback finished)
        {
            for (; Frames < 3 && !Stopped; Frames++) yield return null;
            if (!Stopped) finished();
        }
        public void Stop() => Stopped = true;
    }

    [Fact]
    public void TestManager_RunsACaseUntilItFinishesAndStopsTheActiveOne()
    {
        var manager = new GameObject("TestManager").AddComponent<TestManager>();
        var done = new CountingCase();
        // The manager reports the case as active as soon as it starts.
        manager.StartTest(done);
        Assert.Same(done, manager.ActiveTestCase);
        Run(0.2f);
        // Run(0.2f) spans more than three frames, so the case reaches its limit of 3, finishes,
        // and no case is active afterwards.
        Assert.Equal(3, done.Frames);
        Assert.Null(manager.ActiveTestCase);

        var stopped = new CountingCase();
        manager.StartTest(stopped);
        // This case is stopped before it runs a frame, so it never calls finished, yet the manager
        // still drops it as active.
        manager.StopActiveTest();
        Run(0.2f);
        Assert.True(stopped.Stopped);
        Assert.Null(manager.ActiveTestCase);
    }

    [Fact]
    public void TestScene_LoadsLoginAsSoonAsItStarts()
    {
        Setup();
        // The registered builder gives the scene a TestScene component.
        Engine.RegisterScene("TestScene", () => new GameObject("TestScene").AddComponent<TestScene>());
        SceneManager.LoadScene("TestScene");
        // The first step makes TestScene active, and the second already shows Login, so the scene
        // loads Login right after it starts.
        Engine.Step(0.02f);
        Assert.Equal("TestScene", SceneManager.GetActiveScene().name);
        Engine.Step(0.02f);
        Assert.True(Scenes.Login.IsActive());
        RunUntil(() => Launcher.Start.Ready);
        Assert.True(Scenes.MainMenu.IsActive());
        NoErrors();
    }

    // ---------------------------------------------------------------- 4. the debug panel
    [Fact]
    public void DebugPanel_InTheMenu_ChangesTheStageAndAddsStarsCoinsGemsPerksAndCards()
    {
        // Only a debug build shows the panel.
        Boot(debugBuild: true);
        Touch("DebugPanel.OpenWindow_OnClick");
        // Starting at stage 1, false raises the stage to 2 and updates the panel's label, and true
        // lowers it back to 1.
        Touch("DebugPanel.ChangeStage_OnClick false");
        Assert.Equal(2, Player.Instance.StageNumber);
        Assert.Contains("DebugPanel/ButtonWindow/StageNumber: 2", Screen);
        Touch("DebugPanel.ChangeStage_OnClick true");
        Assert.Equal(1, GameManager.Instance.CurrentStage.StageNumber);

        int stars = Player.Stars;
        double coins = Player.Coins.Coins, gems = Gems;
        var perks = new[] { PerksType.FreezeEnemy, PerksType.FireRateBoost, PerksType.PowerBoost, PerksType.AtomeBomb, PerksType.GoldBoost };
        var charges = perks.Select(p => PerkManager.GetPerk(p).ChargeCount).ToArray();
        var widget = WidgetManager.Instance.WidgetsData[2];
        int cards = widget.CardNumber;
        foreach (var line in new[] { "DebugPanel.AddStar_OnClick", "DebugPanel.AddCoin_OnClick", "DebugPanel.AddGem_OnClick", "DebugPanel.AddPerk_OnClick", "DebugPanel.WidgetDropDone 2" })
            Assert.Equal("", Touch(line));
        Run(2f);   // the drops fly to their counters
        // One press of each button adds 21 stars, 10 coins, 20 gems, one charge to each of the
        // five perks and one card to widget 2.
        Assert.Equal(stars + 21, Player.Stars);
        Assert.Equal(coins + 10, Coins);
        Assert.Equal(gems + 20, (double)Gems);
        Assert.Equal(charges.Select(c => c + 1), perks.Select(p => PerkManager.GetPerk(p).ChargeCount));
        Assert.Equal(cards + 1, widget.CardNumber);
        NoErrors();
    }

    [Fact]
    public void DebugPanel_OpensABoxBuysTheTestItemUnpaidShowsAnInterstitialAndTheStats()
    {
        Boot(debugBuild: true);
        Touch("DebugPanel.OpenWindow_OnClick");   // also asks for an interstitial
        Run(0.5f);
        Touch("DebugPanel.OpenLootBox_OnClick");
        // The box the panel opens is the Common one, shown with cards left to draw.
        var box = LootBoxManager.Instance.Boxes[(int)lootBoxType.Common];
        Assert.True(box.gameObject.activeSelf);
        Assert.True(box.RemainingCards > 0);

        IAP claimed = null;
        ShopManager.OnIAPClaimed += iap => claimed = iap;
        // No purchase is paid here, so the test item's buy fails and OnIAPClaimed never fires,
        // while Add_Test plays an ad.
        Touch("DebugPanel.IAP_Test");
        Touch("DebugPanel.Add_Test");
        Run(1f);
        Assert.Null(claimed);
        Assert.Contains("خرید ناموفق", Screen);   // purchase failed
        Assert.Contains("تبلیغ پخش شد", Screen);   // ad played

        Touch("DebugPanel.ShowHelper_OnClick");
        Run(0.2f);
        Assert.True(GameStat.Instance.gameObject.activeSelf);
        // A frame time of 20.0 ms is the 50 fps shown, followed by the quality level and screen
        // size.
        Assert.Matches(@"DebugPanel/FpsText: 20\.0 ms \(50 fps\) Graphic Quality = High Screen Size =1080x1920", Screen);
        // A second press hides the stats again.
        Touch("DebugPanel.ShowHelper_OnClick");
        Assert.False(GameStat.Instance.gameObject.activeSelf);
        NoErrors();
    }

    [Fact]
    public void DebugPanel_InBattle_HitsTheBaseShowsTheZonesAndStatsButKeepsTheStage()
    {
        StartBattle(debugBuild: true);
        RunUntil(() => EnemyManager.Instance.EnemiesInWarfare.Count > 0);
        Run(1f);
        foreach (var line in new[] { "DebugPanel.OpenWindow_OnClick", "DebugPanel.ChangeStage_OnClick false", "DebugPanel.Attack_OnClick", "DebugPanel.ShowHelper_OnClick" })
            Assert.Equal("", Touch(line));
        Run(0.2f);
        // In battle the stage change is refused with an alert, while Attack takes 20 off the base,
        // turning 200 into 180.
        Assert.Equal(1, Player.Instance.StageNumber);
        Assert.Contains("در بازی این کار امکان پذیر نیست", Screen);   // unavailable in game play
        Assert.Equal(180, (double)GamePlayManager.Instance.BaseCurrentHealth);
        Assert.Contains("Game/Canvas/Header/HealthNumber: 180/200", Screen);
        // ShowHelper in battle turns on every enemy zone and shows the DPS and stage-gold stats.
        Assert.All(EnemyManager.Instance.ZoneObject, zone => Assert.True(zone.activeSelf));
        Assert.Contains("DebugPanel/GameStat/DpsText: DPS: 15", Screen);
        Assert.Contains("DebugPanel/GameStat/WaveGoldText: Stgae Gold: 10", Screen);
        NoErrors();
    }

    [Fact]
    public void DebugPanel_HidesItselfInAReleaseBuild()
    {
        // Boot without the flag is a release build, so no panel object exists and none of its text
        // is on screen.
        Boot();
        Assert.Null(Find<DebugPanel>());
        Assert.DoesNotContain("DebugPanel/", Screen);
    }

    // ---------------------------------------------------------------- 5. analytics
    [Fact]
    public void Analytics_DesignProgressionResourceAndBusinessEventsReachBothServices()
    {
        Boot(debugBuild: true);
        // Booting already sends the menu start as a GameAnalytics design event and as an
        // AppMetrica event.
        Assert.True(GameAnalytics.Initialized);
        Assert.Contains("Design:MainMenu_Start", GameAnalytics.Events);
        Assert.Contains("Event:MainMenu_Start", AppMetrica.Events);

        AddGems(20);
        Player.Pay(Currency.GemSack(15));
        // Gaining 20 gems and then paying 15 produce a source event and then a sink event, the
        // last two resource events.
        Assert.Equal(new[] { "Resource:Source:Gem:20:Gem:Gem", "Resource:Sink:Gem:15:Gem:Gem" }, GameAnalytics.Events.Where(e => e.StartsWith("Resource:")).TakeLast(2));

        // A win at stage 1 logs Complete for Stage 1 and moves on, so the next loss logs Fail for
        // Stage 2; AppMetrica gets a played event and a result event for each battle.
        GameManager.Instance.EndGame(new GameReward(), true);
        RunUntil(() => Launcher.Start.Ready);
        GameManager.Instance.EndGame(new GameReward(), false);
        RunUntil(() => Launcher.Start.Ready);
        Assert.Equal(new[] { "Progression:Complete:Stage 1", "Progression:Fail:Stage 2" }, GameAnalytics.Events.Where(e => e.StartsWith("Progression:")));
        Assert.Equal(new[] { "Event:Stage_1Played", "Event:Battle_Won", "Event:Stage_2Played", "Event:Battle_Fail" },
            AppMetrica.Events.Where(e => e.Contains("Played") || e.Contains("Battle_")));

        // With the product added and the next purchase paid, IAP_Test succeeds and produces the
        // requested design event, a business event in IRR and an AppMetrica revenue event.
        BazaarPlugin.BazaarIAB.AddProduct("test_item", "inapp", "1000", "Test", "");
        BazaarPlugin.BazaarIAB.PayNextPurchase();
        Touch("DebugPanel.IAP_Test");
        Run(1f);
        Assert.Contains("Design:IAP_Requested", GameAnalytics.Events);
        Assert.Contains("Business:IRR:6422:Test:test_item:", GameAnalytics.Events);
        Assert.Contains("Revenue:6422:IRR", AppMetrica.Events);
        NoErrors();
    }

    // ---------------------------------------------------------------- 6. auto aim
    [Fact]
    public void AutoAim_LeavesThePerkScreenAndTurnsTheMainGunToTheNearestEnemy()
    {
        StartBattle(4);   // perks open from stage 4
        RunUntil(() => EnemyManager.Instance.EnemiesInWarfare.Count > 0);
        // Dragging to the point 600,900 turns the main gun away from the enemies.
        foreach (var line in new[] { "GUIControler.OnBeingDrag", "mouse 600 900", "GUIControler.OnDrag", "GUIControler.OnEndDrag" }) Touch(line);
        // The tutorial is tapped on each check until time runs again and the perk screen is up.
        RunUntil(() => { Touch("Tutorial.On_Click"); return Time.timeScale > 0 && GamePlayManager.Instance.CurrentGameState == GameState.ShowPerks; });
        var gun = GunManager.Instance.MoveAbleGun.transform;
        // The nearest enemy, or straight ahead when none is left.
        Func<float> offTarget = () => Quaternion.Angle(gun.rotation, Quaternion.LookRotation((EnemyManager.NearestEnemy(GunManager.Instance.transform, EnemyTypeCanAttack.Both)?.EnemyCenter
            ?? GunManager.Instance.transform.position + new Vector3(0, 0, 200)) - gun.position));
        // The gun must start more than 20 degrees off its target, so the turn measured below is
        // real.
        float before = offTarget();
        Assert.True(before > 20, "the drag turned the gun away from the enemy");

        // Turning auto aim on leaves the perk screen for Play within one step, and the gun then
        // turns toward its target at a limited rate.
        GunManager.ChangeAimingMode(true);
        Engine.Step(0.02f);
        Assert.Equal(GameState.Play, GamePlayManager.Instance.CurrentGameState);
        var start = gun.rotation;
        Run(0.2f);
        Assert.InRange(Quaternion.Angle(start, gun.rotation), 9f, 12f);   // 50 degrees a second, 10-11 frames
        // Given up to 100 in RunUntil, the gun must settle within 2 degrees of the nearest enemy,
        // or of the point ahead.
        RunUntil(() => offTarget() < 2, 100);
        NoErrors();
    }
}
