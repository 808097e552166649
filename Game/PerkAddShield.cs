/*
 * Shield perk that grants shields once on activation, with more shields at higher levels and a
 * fixed duration.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class PerkAddShield : Perk {
    public PerkAddShield() : base(PerksType.AddShield) { }

    protected override IEnumerator Activate() {
        GamePlayManager.Instance.ChangeSheildNumber(SheildNumber(Level));
        yield break;
    }

    protected override string CurrentStat() {
        Language language = Setting.Instance.CurrentLanguage;
        return SheildNumber(Level).ToString() + (language == Language.En ? " Shield" : " سپر");
    }

    protected override void DeActivate() {
    }

    protected override string NextStat() {
        Language language = Setting.Instance.CurrentLanguage;
        return SheildNumber(Level + 1) + (language == Language.En ? " Shield" : " سپر");
    }

    protected override float PerkDuration() {
        // The duration stays at BaseDuration at every level, and only the shield count grows.
        return BaseDuration;
    }

    int SheildNumber(int level) {
        // Level plus one shields. For example, level 2 gives 3, and level 0 gives 0.
        return (level >= 1)
          ? (1 + level)
          : 0;
    }
}
