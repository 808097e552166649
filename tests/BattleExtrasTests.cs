using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
using Launcher;
using Object = UnityEngine.Object;

public class BattleExtrasTests : GameTest
{
    readonly ITestOutputHelper mOut;
    public BattleExtrasTests(ITestOutputHelper o) { mOut = o; }
    static GamePlayManager Game => GamePlayManager.Instance;
    static Enemy[] Field => EnemyManager.Instance.EnemiesInWarfare.ToArray();

    void StartBattle(int stage = 1)
    {
        if (stage != 1) GameManager.Instance.ChangeStage(stage);
        Touch("MUIManager.Start_OnClick");
        RunUntil(() => Scenes.Game.IsActive() && Launcher.Start.Ready);
        RunUntil(() => { Touch("Tutorial.On_Click"); return Time.timeScale > 0; });
        RunUntil(() => Game.CurrentGameState == GameState.Play);
    }

    void Fire(PerksType type)
    {
        var perk = PerkManager.GetPerk(type);
        PerkSlotManager.Instance.Slots[0].SetPerk(perk);
        mOut.WriteLine(type + ": " + Touch("GUIPerkButton@PerkButton0.OnClick") + " active " + perk.IsActive);
    }

    /// <summary>Drags from the screen's centre so that the main gun (and the crosshair) points at <paramref name="target"/>.</summary>
    static void AimAt(Vector3 target)
    {
        var d = target - GunManager.Instance.MoveAbleGun.transform.position;
        float yaw = Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, pitch = Mathf.Atan2(d.y, new Vector2(d.x, d.z).magnitude) * Mathf.Rad2Deg;
        float sense = Setting.Instance.Sensitivity, maxX = Screen.width / 2, maxY = Screen.height / 3 / 2;
        Touch("mouse 540 960"); Touch("GUIControler.OnBeingDrag");
        Touch($"mouse {540 + yaw / 60 * maxX / sense} {960 + pitch / 40 * maxY / sense}"); Touch("GUIControler.OnDrag");
    }

    [Fact]
    public void ScratchCrate()
    {
        Boot();
        StartBattle(4);
        mOut.WriteLine("spawn0 " + Object.FindObjectsOfType<CrateManager>().Length + " " + Object.FindObjectOfType<CrateManager>().BaseSpawnTime + " " + typeof(Launcher.SceneBuilders).Assembly.Location);
        float t = 0;
        Crate crate = null;
        for (; t < 60 && (crate = Object.FindObjectOfType<Crate>()) == null; t += 0.02f) { Engine.Step(0.02f); if (Engine.Frame % 250 == 0) mOut.WriteLine($"{t} {Game.CurrentGameState} drop {Design.Get<float>(Object.FindObjectOfType<CrateManager>(), "mLastDropTime")} field {Field.Length} killed {EnemyManager.Instance.EnemyKilled.Count}"); }
        mOut.WriteLine("spawn " + Object.FindObjectOfType<CrateManager>().BaseSpawnTime); mOut.WriteLine($"crate at {t} {crate?.transform.position} state {Game.CurrentGameState} field {Field.Length}");
        int gems = Player.Gems.Gems; var coins = Game.StageDatas;
        var reward = Design.Get<CrateReward>(crate, "mReward");
        mOut.WriteLine("reward " + Design.Get<RewardType>(reward, "mRewardType") + " gems " + gems);
        RunUntil(() => { if (crate.transform.position.y < 8) AimAt(crate.transform.position); return crate.State != CrateState.Drop; });
        mOut.WriteLine($"crate {crate.State} y {crate.transform.position.y} rot {GunManager.Instance.MoveAbleGun.transform.eulerAngles} gems {Player.Gems.Gems}");
        Run(2);
        mOut.WriteLine($"crate active {crate.gameObject.activeSelf} gems {Player.Gems.Gems} " + Touch("screen"));
        foreach (var e in Engine.Exceptions) mOut.WriteLine(e.ToString());
    }

    [Fact]
    public void ScratchPerks()
    {
        Boot();
        Player.AddCredit(Currency.CoinSack(10000));
        Player.AddCredit(Currency.GemSack(100));
        foreach (var perk in PerkManager.Perks) if (perk.IsLocked) perk.Buy(Vector3.zero);
        mOut.WriteLine(string.Join(",", PerkManager.Perks.Select(p => p.Type + ":" + p.Level)));
        StartBattle(4);
        for (int i = 0; i < 20; i++) { Run(0.5f); mOut.WriteLine(i + ": " + string.Join(" ", Field.Select(e => e.name + "@" + e.transform.position.z.ToString("0.0") + ":" + e.CurrentHealth))); }
        RunUntil(() => Field.Length >= 2);
        mOut.WriteLine("energy " + EnergyManager.Instance.CurrentEnergy + " field " + string.Join(" ", Field.Select(e => e.name + "@" + e.transform.position.z.ToString("0.0") + ":" + e.CurrentHealth)));
        Fire(PerksType.FreezeEnemy);
        var z = Field.Select(e => e.transform.position.z).ToArray();
        Run(0.5f);
        mOut.WriteLine("after freeze " + string.Join(" ", Field.Select(e => e.name + "@" + e.transform.position.z.ToString("0.00"))));
        Fire(PerksType.Emp);
        mOut.WriteLine("emp " + string.Join(" ", Field.Select(e => Design.Get<bool>(e, "UnderEmp"))));
        Fire(PerksType.AcidRain);
        Run(0.1f);
        mOut.WriteLine("acid " + string.Join(" ", Field.Select(e => Design.Get<double>(e, "mPoisonDps"))));
        Fire(PerksType.PowerBoost); Fire(PerksType.FireRateBoost); Fire(PerksType.GoldBoost);
        mOut.WriteLine($"boosts {Game.DamageBoost} {Game.FirerateBoost} {Game.GoldBoost}");
        GamePlayManager.BaseGetDamage(80, false);
        mOut.WriteLine("hp " + Game.BaseCurrentHealth);
        Fire(PerksType.Health);
        mOut.WriteLine("hp " + Game.BaseCurrentHealth);
        Fire(PerksType.AddShield);
        mOut.WriteLine("shield " + Game.Sheild);
        int killed = EnemyManager.Instance.EnemyKilled.Count;
        Fire(PerksType.MisslesRush);
        Run(0.5f);
        mOut.WriteLine("missiles " + Object.FindObjectsOfType<Bullet>().Count(b => b.name == "Missile(Clone)") + " killed " + (EnemyManager.Instance.EnemyKilled.Count - killed));
        Run(1f);
        mOut.WriteLine("killed " + (EnemyManager.Instance.EnemyKilled.Count - killed) + " field " + Field.Length);
        Fire(PerksType.AtomeBomb);
        mOut.WriteLine("after bomb field " + Field.Length + " energy " + EnergyManager.Instance.CurrentEnergy);
        Design.Set(Object.FindObjectOfType<StopwatchManager>(), "mLastUpdate", Environment.TickCount - 16000);
        Run(0.1f);
        mOut.WriteLine($"boosts {Game.DamageBoost} {Game.FirerateBoost} {Game.GoldBoost} " + string.Join(",", PerkManager.Perks.Select(p => p.Type + ":" + p.IsActive)));
        foreach (var e in Engine.Exceptions) mOut.WriteLine(e.ToString());
    }
}
