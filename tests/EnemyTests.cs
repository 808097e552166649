/*
 * Each test starts a battle with StartBattle, spawns enemies or enemy bullets, steps frames with
 * Run and RunUntil, and then checks the base's Health, the coin events, the pool and the warfare
 * lists. Every test ends with NoErrors, so any engine exception fails it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Design = Launcher.Design;

/// <summary>The game's enemies and enemy bullets in the Game scene (see BattleTest for the set-up).</summary>
public class EnemyTests : BattleTest
{
    [Fact]
    public void AnEnemyUnderTheCrosshairIsHitKilledOncePaysItsCoinsIsCountedAndGoesBackToThePool()
    {
        StartBattle();
        var paid = new List<double>();
        // Each coin change is stored as now minus last, so the jeep's payout shows up as one entry
        // of 1000.
        GamePlayManager.OnGameCoinChanged += (now, last) => paid.Add((double)now - (double)last);
        var jeep = Spawn(Design.Jeep, 9, 1000, 0, 30);
        Assert.True(jeep.IsAlive() && jeep.gameObject.activeSelf);
        Assert.Equal(30f, jeep.transform.position.z, 0);

        RunUntil(() => jeep.CurrentHealth < jeep.MaxHealth, 100);
        Assert.Equal(6, (double)jeep.CurrentHealth, 3); // one main-gun bullet: 15 DPS at 5 shots a second
        RunUntil(() => !jeep.IsAlive(), 100);
        Assert.False(jeep.gameObject.activeSelf);
        Assert.DoesNotContain(jeep, Enemies.EnemiesInWarfare);
        // Hitting a dead jeep again must not count a second kill; the Assert.Single that follows
        // checks this.
        jeep.GetDamage(5);
        Assert.Single(Enemies.EnemyKilled, jeep);
        RunUntil(() => paid.Contains(1000), 200); // the coin flies to the counter and joins the battle's reward
        // The pool hands the killed jeep back out, which shows it was returned to the pool.
        Assert.Same(jeep, EnemyPool.NextEnemy(Design.Jeep));
        NoErrors();
    }

    [Fact]
    public void AnEnemyStopsAtItsAttackZoneAndHitsTheBaseAtItsInterval()
    {
        StartBattle();
        var tank = Spawn(Design.Tank, 1e4, 1, 15, 20);
        RunUntil(() => Health < 200, 200);
        Assert.InRange(tank.transform.position.z, Design.AttackZones[0] - 0.1f, Design.AttackZones[0]);
        // Each hit costs 6: 200 falls to 194 on arrival, holds for AttackInterval minus 0.1 s, and
        // reaches 188 within the next 0.2 s.
        Assert.Equal(194, Health);
        Run(tank.AttackInterval - 0.1f);
        Assert.Equal(194, Health);
        Run(0.2f);
        Assert.Equal(188, Health);
        Assert.InRange(tank.transform.position.z, Design.AttackZones[0] - 0.1f, Design.AttackZones[0]);
        NoErrors();
    }

    [Fact]
    public void PoisonDoesNotStack_AFullFreezeStops_AnEmpHoldsTheAttackUntilItEnds()
    {
        StartBattle();
        // Acid rain puts 1 s of 10 DPS poison on every frame for 2 s: 20 damage, then the last second's 10.
        var poisoned = Spawn(Design.Tank, 100, 1, 15, 40);
        for (int frame = 0; frame < 100; frame++)
        {
            poisoned.GetAttack(0, 10, AttackEffect.Poison, 1f, 0f, false);
            Engine.Step(0.02f);
        }
        // The extra 1.5 s lets the last second of poison run out, so 70 is the final health.
        Run(1.5f);
        Assert.Equal(70, (double)poisoned.CurrentHealth, 0);

        var frozen = Spawn(Design.Jeep, 100, 1, -15, 40);
        // A 1 s freeze keeps the jeep at z 40 through 0.9 s, and it has moved by 1.2 s.
        frozen.GetAttack(0, 0, AttackEffect.Freeze, 1f, 1f, false);
        Run(0.9f);
        Assert.Equal(40f, frozen.transform.position.z, 3);
        Run(0.3f);
        Assert.True(frozen.transform.position.z < 39f);
        // The frozen jeep is killed so that only the poisoned tank can hit the base.
        frozen.GetDamage(100);

        // The poisoned tank reaches its zone and hits the base every 2 s; an EMP holds it (and every enemy weapon) for 3 s.
        RunUntil(() => Health < 200, 400);
        double health = Health;
        // The 3 s EMP holds the tank's hit: none has landed by 2.9 s, and exactly one 6-point hit
        // has landed by 3.1 s.
        poisoned.GetAttack(0, 0, AttackEffect.Emp, 3f, 0f, true);
        Assert.True(EnemyAttackEffect.IsAnyEmpAvailable());
        Run(2.9f);
        Assert.Equal(health, Health);
        Run(0.2f);
        Assert.Equal(health - 6, Health);
        Assert.False(EnemyAttackEffect.IsAnyEmpAvailable());
        NoErrors();
    }

    [Fact]
    public void AnEnemyRocketHitsTheBaseOnce_OneUnderTheCrosshairIsShotDown()
    {
        StartBattle();
        // A bare GameObject serves as the rifling whose position the rocket starts from.
        var rifling = new GameObject("Rifling").transform;
        rifling.position = new Vector3(15, 3, 12);
        Enemies.CreatNewEnemyBullet(Design.Rocket, 6d, rifling);
        var rocket = Enemies.BulletInWarFare.Single();
        RunUntil(() => !rocket.IsAlive, 200);
        Assert.Equal(194, Health);
        Assert.Empty(Enemies.BulletInWarFare);
        Assert.False(rocket.gameObject.activeSelf);

        // The rocket is placed in front of the crosshair at z 30, so it is shot down while z is
        // still above 20, and Health stays at 194.
        rifling.position = new Vector3(0, 2, 30);
        Enemies.CreatNewEnemyBullet(Design.Rocket, 6d, rifling);
        Assert.Same(rocket, Enemies.BulletInWarFare.Single()); // back from the pool
        RunUntil(() => !rocket.IsAlive, 200);
        Assert.True(rocket.transform.position.z > 20f);
        Run(1f);
        Assert.Equal(194, Health);
        Assert.Empty(Enemies.BulletInWarFare);
        NoErrors();
    }
}
