using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Design = Launcher.Design;
using Object = UnityEngine.Object;

/// <summary>
/// A battle started as a player starts one: Play in the menu, the first stage's shooting tutorial tapped away.
/// The crosshair stays at the screen's centre, where the stage's enemies come in and the main gun shoots them;
/// the tests' own enemies come out at points off that line (x = ±15) unless a test wants them shot.
/// </summary>
public abstract class BattleTest : GameTest
{
    protected static GamePlayManager Play => GamePlayManager.Instance;
    protected static EnemyManager Enemies => EnemyManager.Instance;
    protected static double Health => (double)Play.BaseCurrentHealth;
    protected static GameReward Reward => Get<GameReward>(Play, "mGameReward");
    protected static GUIManager Gui => GUIManager.Instance;

    /// <summary>An enemy sent out by the EnemyManager at a point of the test's (as the boss sends its minions).</summary>
    protected static Enemy Spawn(Enemy prefab, double health, double reward, float x, float z)
    {
        var point = new GameObject("TestSpawn").transform;
        point.position = new Vector3(x, 0, z);
        Enemies.CreatNewEnemy(prefab, reward, health, point);
        return Enemies.EnemiesInWarfare.Last();
    }

    /// <summary>One drag of the finger by (dx, dy) pixels, on from where the last one left the gun.</summary>
    protected static void Drag(float dx, float dy)
    {
        Touch("mouse 540 960");
        Touch("GUIControler.OnBeingDrag");
        Touch($"mouse {540 + dx} {960 + dy}");
        Touch("GUIControler.OnDrag");
        Touch("GUIControler.OnEndDrag");
    }

    /// <summary>Loses the battle at once: a boss at its attack zone takes the whole base.</summary>
    protected static Enemy LoseToABoss()
    {
        var boss = Spawn(Design.TankBoss, 1e6, 1, -15, Design.AttackZones[0] + 0.5f);
        RunUntil(() => Play.CurrentGameState == GameState.Loss);
        return boss;
    }

    protected static bool Shown(Component window) => window.gameObject.activeInHierarchy;

    /// <summary>Buys a gun (in the menu, before Play).</summary>
    protected static void Unlock(GunType gun) => GunManager.Instance.GetGunWithType(gun).BasicData.ChangeLevel(1);
}

/// <summary>The battle from the menu to the end window and back: start, aiming, hits, attacks, the boss, win, last chance and quit.</summary>
public class BattleTests : BattleTest
{
    [Fact]
    public void Start_FillsTheBaseLaysTheMapAndPlaysFourSecondsLaterWithTheGunsAndTheQueue()
    {
        Boot();
        Unlock(GunType.MiniGunner); // a side gun
        Touch("MUIManager.Start_OnClick");
        RunUntil(() => Scenes.Game.IsActive() && Launcher.Start.Ready);
        Assert.Equal(GameState.Start, Play.CurrentGameState);
        Assert.Equal((double)GameManager.Instance.HQHealth, Health);
        Assert.Contains("Header/HealthNumber: 200/200", Screen);
        Assert.Equal("DesertFront(Clone)", Play.ForGroundPos.GetComponentsInChildren<Transform>()[1].name);
        Assert.Equal("Desert(Clone)", Play.BackGroundPos.GetComponentsInChildren<Transform>()[1].name);

        SkipTutorial();
        float start = Time.time;
        var sideGun = GunManager.Instance.GetGunWithType(GunType.MiniGunner);
        RunUntil(() => Play.CurrentGameState == GameState.Play);
        Assert.InRange(Time.time - start, 3.98f, 4.06f);
        Assert.True(sideGun.IsShooting);
        RunUntil(() => Enemies.EnemiesInWarfare.Count > 0, 5);
        NoErrors();
    }

    [Fact]
    public void Aiming_ADragTurnsTheGunAndItsCrosshair_TheSideGunTakesTheNearestEnemy()
    {
        StartBattle(1, () => Unlock(GunType.MiniGunner));
        var guns = GunManager.Instance;
        var tank = Spawn(Design.Tank, 1e4, 1, 0, 40);
        RunUntil(() => guns.InTarget && guns.MainGun.IsShooting);
        Assert.Equal(tank.EnemyCenter.z, guns.Target.position.z, 0);
        RunUntil(() => Object.FindObjectsOfType<Bullet>().Any(b => b.name == "MGBullet(Clone)"));

        Drag(0, 400); // up, into the sky, where the crosshair meets a prop of another tag
        Assert.Equal(360f - 24f, guns.MoveAbleGun.transform.eulerAngles.x, 1);
        var prop = new GameObject("Prop") { tag = "Ground" };
        prop.AddComponent<SphereCollider>();
        prop.transform.position = guns.GunCamera.ScreenPointToRay(Gui.Target.transform.position).GetPoint(30);
        Run(0.1f);
        Assert.False(guns.InTarget);
        Assert.False(guns.MainGun.IsShooting);
        Drag(0, -400);
        Run(0.1f);
        Assert.True(guns.InTarget);

        // The side gun shoots at the nearest enemy, here one that the crosshair does not see.
        var jeep = Spawn(Design.Jeep, 1e4, 1, 15, 30);
        RunUntil(() => jeep.CurrentHealth < jeep.MaxHealth, 100);

        // Left alone for 2 s, the screen hints to drag; a touch hides the hint.
        var controler = Object.FindObjectOfType<GUIControler>();
        RunUntil(() => controler.PlayHint.activeSelf, 150);
        Touch("mouse 540 960");
        Engine.Step(0.02f);
        Assert.False(controler.PlayHint.activeSelf);
        NoErrors();
    }

    [Fact]
    public void Hits_FlakBurstsOverTheNearestAircraft_DamageNumbersAndPointersShow()
    {
        StartBattle(1, () => Unlock(GunType.AntiAircraft));
        // The anti-aircraft gun hunts aircraft only: the nearer jeep is left alone.
        var jeep = Spawn(Design.Jeep, 1e4, 1, 15, 20);
        var heli = Spawn(Design.Helicopter, 1e4, 1, -10, 35);
        var wingman = Spawn(Design.Helicopter, 1e4, 1, -13, 35);
        RunUntil(() => heli.CurrentHealth < heli.MaxHealth && wingman.CurrentHealth < wingman.MaxHealth, 150);
        Assert.Equal(1e4, (double)jeep.CurrentHealth);
        Assert.Equal(1e4 - 20, (double)wingman.CurrentHealth, 3);
        Assert.Contains(Object.FindObjectsOfType<Explotion>(), x => x.name == "ExplotionRadios(Clone)");

        // Each enemy has its pointer; a hit on screen shows its damage.
        Assert.Equal(Enemies.EnemiesInWarfare.Count, Object.FindObjectsOfType<GUIEnemyIndicator>().Length);
        Assert.Contains("DamageText(Clone): -20", Screen);
        NoErrors();
    }

    [Fact]
    public void Attack_AShieldTakesAWholeHit_ABossHitTakesTheWholeBase()
    {
        StartBattle();
        Play.ChangeSheildNumber(1);
        var tank = Spawn(Design.Tank, 1e4, 1, 15, 13);
        RunUntil(() => Play.Sheild == 0);
        Assert.Equal(200, Health);
        RunUntil(() => Health < 200);
        Assert.Equal(200 - (double)tank.Damage, Health);

        LoseToABoss();
        Assert.Equal(0, Health);
        Assert.True(Play.BossAttacked);
        NoErrors();
    }

    [Fact]
    public void Attack_TheArmouredCarrierOpensADoorAndFiresItsGunThenRocketsFromItsZone()
    {
        StartBattle();
        var carrier = (ArmouredCarrier)Spawn(Design.Carrier, 1e4, 1, 15, 30);
        RunUntil(() => carrier.DoorsAnimator.Any(d => d.GetBool("IsOpen")), 5);
        RunUntil(() => Enemies.BulletInWarFare.Any(b => b.name == "Shell(Clone)"), 100);
        RunUntil(() => Health == 198, 200); // the gunner's shell
        RunUntil(() => Enemies.BulletInWarFare.Any(b => b.name == "Rocket(Clone)"));
        Assert.True(carrier.transform.position.z <= Design.AttackZones[0]);
        NoErrors();
    }

    [Fact]
    public void Boss_TheTenthStageEndsWithTheBossWhoSendsMinionsAndMakesTheCharacterSpeak()
    {
        StartBattle(10);
        RunUntil(() => Enemies.EnemiesInWarfare.Any(e => e is Boss));
        var boss = Enemies.EnemiesInWarfare.OfType<Boss>().Single();
        Assert.Equal(MapsData.Instance.Maps[0].Boss.name + "(Clone)", boss.name);
        Assert.True(GUIEffectManager.Instance.BossIncoming.GetComponent<CanvasGroup>().alpha > 0);
        double minion = (double)boss.MaxHealth / 1000;
        RunUntil(() => Enemies.EnemiesInWarfare.Any(e => e != boss && Math.Abs((double)e.MaxHealth - minion) < 1e-3), 150);

        // Below a third of its health the boss's character speaks, one time in two: the next draws are seeded to say yes.
        boss.GetDamage((double)boss.CurrentHealth - (double)boss.MaxHealth / 4);
        int seed = Enumerable.Range(0, 1000).First(s => { UnityEngine.Random.InitState(s); return Enumerable.Range(0, 4).All(i => UnityEngine.Random.Range(0, 2) == 1); });
        UnityEngine.Random.InitState(seed);
        Run(1f);
        var character = GUIEffectManager.Instance.CharacterIncoming.GetComponent<CharacterIncoming>();
        Assert.True(character.Character.GetComponent<Animator>().GetBool("Boss"));
        Assert.Matches(@"^\W{5}[?!]$", character.DialogText.text);
        NoErrors();
    }

    [Fact]
    public void Win_AWholeStageFromTheMenuToTheEndWindowAndBackOneStageFurtherWithTheReward()
    {
        StartBattle();
        RunUntil(() => Play.CurrentGameState == GameState.Win);
        Assert.Equal(10, Enemies.EnemyKilled.Count);
        Assert.True(Shown(Gui.EndWindow) && Gui.EndWindow.VictoryLayout.activeSelf);

        // The game runs on for 2 s of real time, then stops; the end window counts on in real time.
        Run(1.9f);
        Assert.Equal(1f, Time.timeScale);
        Run(0.2f);
        Assert.Equal(0f, Time.timeScale);
        RunUntil(() => Gui.EndWindow.ContniueBotton.activeSelf);
        var reward = Reward;
        Assert.Equal(110, reward.Stars);
        var screen = Screen;
        Assert.Contains("EndWindow/StarText/AmountText: 110", screen);
        Assert.Contains("EndWindow/CoinText/AmountText: " + reward.Coin, screen);

        Touch("GUIEndGameMenu.Continue_OnClick");
        RunUntil(() => Scenes.MainMenu.IsActive() && Launcher.Start.Ready);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(2, Player.Instance.StageNumber);
        RunUntil(() => Player.Stars == 110 && Coins == (double)reward.Coin);
        NoErrors();
    }

    [Fact]
    public void LastChance_AVideoGivesHalfTheBaseBackKillsTheEnemiesAndPushesTheBossBack_OnlyOnce()
    {
        StartBattle();
        var jeep = Spawn(Design.Jeep, 1e4, 1, 15, 30);
        var boss = LoseToABoss();
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Shown(Gui.LastChnaceWindow));
        RunUntil(() => Shown(Gui.LastChnaceWindow)); // after the boss-reached message
        RunUntil(() => AdManager.AdVideoAvailable(AdZoneType.LastChance));
        int videos = AdSaveManager.GetVideoAmount(AdZoneType.LastChance);

        // The video plays on for 6 s, past the countdown, before the network reports it watched.
        var reports = (List<Action>)typeof(Engine).GetField("sLater", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        Touch("GUILastChance.ShowVideo_OnClick");
        var video = reports.ToArray();
        reports.Clear();
        Run(6f);
        Assert.False(Shown(Gui.EndWindow));
        foreach (var report in video) Engine.Later(report);
        RunUntil(() => Play.CurrentGameState == GameState.Play);
        Assert.Equal(100, Health);
        Assert.False(jeep.IsAlive());
        Assert.True(boss.IsAlive() && boss.transform.position.z >= Design.RunAwayPositions[0].z);
        Assert.Equal(videos - 1, AdSaveManager.GetVideoAmount(AdZoneType.LastChance));
        Run(0.1f);
        Assert.False(Shown(Gui.LastChnaceWindow));
        Assert.Equal(1f, Time.timeScale);

        // A second loss goes straight to the defeat window.
        LoseToABoss();
        RunUntil(() => Shown(Gui.EndWindow));
        Assert.True(Gui.EndWindow.DefeatLayout.activeSelf);
        Assert.False(Shown(Gui.LastChnaceWindow));
        NoErrors();
    }

    [Fact]
    public void LastChance_FourGemsRevive_NothingWithoutThem()
    {
        StartBattle();
        LoseToABoss();
        RunUntil(() => Shown(Gui.LastChnaceWindow));
        Assert.Equal(2, Gems);
        Touch("GUILastChance.Buy_OnClick");
        Run(0.1f);
        Assert.Equal(GameState.Loss, Play.CurrentGameState);

        AddGems(3);
        Touch("GUILastChance.Buy_OnClick");
        Assert.Equal(GameState.Play, Play.CurrentGameState);
        Assert.Equal(1, Gems);
        Assert.Equal(100, Health);
        NoErrors();
    }

    [Fact]
    public void LastChance_PastTheDailyCapNoVideo_AfterFiveSecondsTheDefeatWindow()
    {
        StartBattle();
        while (AdSaveManager.IsAvalableToday(AdZoneType.LastChance)) AdSaveManager.ChangeShowTime(AdZoneType.LastChance);
        LoseToABoss();
        RunUntil(() => Shown(Gui.LastChnaceWindow));
        Assert.False(Gui.LastChnaceWindow.LastChanceButton.activeSelf);
        Touch("GUILastChance.ShowVideo_OnClick");
        Assert.Contains("ویدیوي براي مشاهده موجود نیست", Screen);
        Assert.Equal(GameState.Loss, Play.CurrentGameState);

        Run(4.8f);
        Assert.False(Shown(Gui.EndWindow));
        RunUntil(() => Shown(Gui.EndWindow), 30);
        Assert.True(Gui.EndWindow.DefeatLayout.activeSelf);
        Assert.False(Shown(Gui.LastChnaceWindow));
        NoErrors();
    }

    [Fact]
    public void Quit_AfterConfirmingTheBattleEndsAsADefeatAndTheMenuPaysWhatWasEarned()
    {
        StartBattle();
        RunUntil(() => (double)Reward.Coin > 0);
        Touch("GUIHeader.Quit_OnClick");
        Assert.Equal(GameState.Play, Play.CurrentGameState);
        Touch("UIDialogBox.Ok_OnClick");
        Assert.Equal(GameState.Quit, Play.CurrentGameState);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Shown(Gui.EndWindow) && Gui.EndWindow.DefeatLayout.activeSelf);
        RunUntil(() => Gui.EndWindow.ContniueBotton.activeSelf);
        double coins = (double)Reward.Coin;

        Touch("GUIEndGameMenu.Continue_OnClick");
        RunUntil(() => Scenes.MainMenu.IsActive() && Launcher.Start.Ready);
        Assert.Equal(1, Player.Instance.StageNumber);
        RunUntil(() => Coins == coins);
        NoErrors();
    }
}
