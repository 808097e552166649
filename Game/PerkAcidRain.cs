/*
 * Acid rain perk that poisons all enemies every frame while its time runs, with duration growing
 * by level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PerkAcidRain : Perk {
    public PerkAcidRain() : base(PerksType.AcidRain) { }


    protected override IEnumerator Activate() {
        while (RemainingTime > 0) {
            // Passes a second amount of one thousandth of the stage's health. For example, 50000
            // stage health gives 50, with the remaining time and 0.5 passed along.
            EnemyManager.Instance.AttacktoAllEnemy((Number)0.0d, (Number)((double)GameManager.Instance.CurrentStage.StageHealth / 1000.0d), false, AttackEffect.Poison, RemainingTime, 0.5f);
            yield return new WaitForEndOfFrame();
        }
    }

    protected override string CurrentStat() {
        return DurationWithLevel(Level) + "s";
    }

    protected override void DeActivate() {
    }

    protected override string NextStat() {
        return DurationWithLevel(Level + 1) + "s";
    }

    protected override float PerkDuration() {
        return DurationWithLevel(Level);
    }

    float DurationWithLevel(int level) {
        // Adds 2 s per level above 1. For example, base 5 at level 3 gives 9 s, and level 0 gives
        // 0.
        return (level >= 1)
          ? (BaseDuration + ((level - 1) * 2))
          : 0;
    }
}
