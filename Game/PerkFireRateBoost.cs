/*
 * Fire-rate perk. Activating hands the level-based percentage to GamePlayManager, and deactivating
 * sets the boost back to 0. The stat strings show that percentage with a "%" suffix for the
 * current and next level.
 */
using System.Collections;
using UnityEngine;

public class PerkFireRateBoost : Perk
{
    public PerkFireRateBoost() : base(PerksType.FireRateBoost)
    {
    }

    sealed protected override IEnumerator Activate()
    {
        // The coroutine ends right after this call, so the boost stays in place until DeActivate
        // resets it.
        GamePlayManager.Instance.ChangeFirerateBoost(FireRateBoostWithLevel(Level));
        yield break;
    }

    protected override void DeActivate()
    {
        GamePlayManager.Instance.ChangeFirerateBoost(0);
    }

    protected override string CurrentStat()
    {
        return FireRateBoostWithLevel(Level).ToString() + "%";
    }

    protected override string NextStat()
    {
        return FireRateBoostWithLevel(Level + 1).ToString() + "%";
    }

    /// <summary>
    /// Below level 1 the result is 0. Otherwise it is 30 + (level - 10), so level 1 gives 21, level
    /// 2 gives 22, and each level adds one point.
    /// </summary>
    float FireRateBoostWithLevel(int level)
    {
        if (level < 1) return 0;
        else return 30 + (level - 10);
    }

    protected override float PerkDuration()
    {
        return BaseDuration;
    }
}
