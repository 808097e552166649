/*
 * Damage perk: activation hands a level-based percentage to GamePlayManager's damage boost, and
 * deactivation resets it to 0. The stats show that percentage.
 */
using System.Collections;
using UnityEngine;

public class PerkPowerBoost : Perk
{
    public PerkPowerBoost() : base(PerksType.PowerBoost)
    {

    }

    protected override IEnumerator Activate()
    {
        GamePlayManager.Instance.ChangeDamageBoost(DamageBoostWithLevel(Level));
        yield break;
    }

    protected override void DeActivate()
    {
        GamePlayManager.Instance.ChangeDamageBoost(0);
    }

    protected override string CurrentStat()
    {
        return DamageBoostWithLevel(Level).ToString() + "%";
    }

    protected override string NextStat()
    {
        return DamageBoostWithLevel(Level + 1).ToString() + "%";
    }

    /// <summary>
    /// Below level 1 the result is 0; otherwise 40 plus 5 per level above 1, so level 1 gives 40
    /// and level 3 gives 50.
    /// </summary>
    float DamageBoostWithLevel(int level)
    {
        if (level < 1) return 0;
        else return 40 + (level - 1) * 5;
    }

    protected override float PerkDuration()
    {
        return BaseDuration;
    }
}
