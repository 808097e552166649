/*
 * Health perk: activation repairs the base once by a level-based amount, so DeActivate has nothing
 * to reverse, and the stats show that amount.
 */
using System.Collections;
using UnityEngine;

public class PerkHealth : Perk
{
    public PerkHealth() : base(PerksType.Health)
    {
    }

    protected override IEnumerator Activate()
    {

        GamePlayManager.BaseRepair(HealWithLevel(Level), true);
        yield break;
    }

    protected override void DeActivate()
    {

    }

    protected override string NextStat()
    {
        return HealWithLevel(Level + 1).ToString();
    }

    protected override string CurrentStat()
    {
        return HealWithLevel(Level).ToString();
    }

    /// <summary>
    /// Below level 1 the result is 0; otherwise 60 plus 5 per level above 1, so level 1 heals 60
    /// and level 4 heals 75.
    /// </summary>
    int HealWithLevel(int level)
    {
        if (level < 1) return 0;
        else return 60 + (level - 1) * 5;
    }

    protected override float PerkDuration()
    {
        return BaseDuration;
    }
}
