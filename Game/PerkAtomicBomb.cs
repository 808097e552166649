/*
 * Atomic bomb perk that hits all enemies once for a share of the stage's health, with the share
 * growing by level. Its duration is BaseDuration at every level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PerkAtomicBomb : Perk {
    public PerkAtomicBomb() : base(PerksType.AtomeBomb) { }

    protected override IEnumerator Activate() {
        // Precent(Level) is divided by 100f, so the share stays fractional. For example, level 3
        // gives 40 %, and 1000 stage health gives 400 damage.
        Number targetDamage = (Number)((double)GameManager.Instance.CurrentStage.StageHealth * (Precent(Level) / 100f));
        EnemyManager.Instance.AttacktoAllEnemy(targetDamage, (Number)0.0, false, AttackEffect.Nothing, 0, 0, false, true);
        yield break;
    }

    protected override string CurrentStat() {
        Language language = Setting.Instance.CurrentLanguage;
        return Precent(Level).ToString() + (language == Language.En ? "% Stage Health" : "% جان مرحله");
    }

    protected override void DeActivate() {
    }

    protected override string NextStat() {
        Language language = Setting.Instance.CurrentLanguage;
        return Precent(Level + 1).ToString() + (language == Language.En ? "% Stage Health" : "% جان مرحله");
    }

    protected override float PerkDuration() {
        return BaseDuration;
    }

    int Precent(int level) {
        // Starts at 30 % and adds 5 per level above 1. For example, level 3 gives 40, and level 0
        // gives 0.
        return (level >= 1)
          ? (30 + ((level - 1) * 5))
          : 0;
    }
}
