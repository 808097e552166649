/*
 * Freeze perk: activation sends a Freeze attack to all enemies for the perk's Duration, and the
 * stats show the level-based duration in seconds.
 */
using System.Collections;
using UnityEngine;

public class PerkFreezeEnemy : Perk
{
    public PerkFreezeEnemy() : base(PerksType.FreezeEnemy)
    {
    }

    protected sealed override IEnumerator Activate()
    {
        // The freeze length travels with the attack itself, which is why DeActivate has nothing to
        // undo.
        EnemyManager.Instance.AttacktoAllEnemy(0, 0, false, AttackEffect.Freeze, Duration, 1, true, false);
        yield break;
    }

    protected override void DeActivate()
    {

    }

    protected override string CurrentStat()
    {
        return DurationWithLevel(Level) + "s";
    }

    protected override string NextStat()
    {
        return DurationWithLevel(Level + 1) + "s";
    }

    protected override float PerkDuration()
    {
        return DurationWithLevel(Level);
    }

    /// <summary>
    /// Below level 1 the result is 0; otherwise one second is added per level above 1, so
    /// BaseDuration 5 at level 3 gives 7.
    /// </summary>
    float DurationWithLevel(int level)
    {
        if (level < 1) return 0;
        else return BaseDuration + (level - 1);
    }
}
