/*
 * Gold perk: activation adds a level-based amount to GamePlayManager's gold boost, deactivation
 * subtracts the same amount, and that amount also serves as the duration shown in the stats.
 */
using System.Collections;
using UnityEngine;

public class PerkGoldBoost : Perk
{
    public PerkGoldBoost() : base(PerksType.GoldBoost)
    {

    }

    protected override IEnumerator Activate()
    {
        GamePlayManager.Instance.ChangeGoldBoost(DurationWithLevel(Level));
        yield break;
    }

    protected override void DeActivate()
    {
        // The subtraction cancels the earlier addition only if Level is unchanged between Activate
        // and DeActivate.
        GamePlayManager.Instance.ChangeGoldBoost(-DurationWithLevel(Level));
    }

    protected override string CurrentStat()
    {
        return DurationWithLevel(Level) + "s";
    }

    protected override string NextStat()
    {
        return DurationWithLevel(Level + 1) + "s";
    }

    /// <summary>
    /// Below level 1 the result is 0; otherwise three seconds are added per level, so BaseDuration
    /// 10 at level 3 gives 16.
    /// </summary>
    float DurationWithLevel(int level)
    {
        if (level < 1) return 0;
        else return BaseDuration + (level - 1) * 3;
    }

    protected override float PerkDuration()
    {
        return DurationWithLevel(Level);
    }
}
