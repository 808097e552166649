/*
 * EMP perk that applies the Emp effect to all enemies once, with the effect time equal to the perk
 * duration, which grows by level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PerkEMP : Perk {
    public PerkEMP() : base(PerksType.Emp) { }

    protected override IEnumerator Activate() {
        // Duration is passed as the effect time, so a higher level lengthens the EMP.
        EnemyManager.Instance.AttacktoAllEnemy((Number)0.0d, (Number)0.0d, false, AttackEffect.Emp, Duration, 0.5f, true, true);
        yield break;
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
        // Adds 1 s per level above 1. For example, base 4 at level 3 gives 6 s, and level 0 gives
        // 0.
        return (level >= 1)
          ? (BaseDuration + ((level - 1)))
          : 0;
    }
}
