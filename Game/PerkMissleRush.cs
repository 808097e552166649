/*
 * Missile perk: activation fires a level-based number of rockets from the main gun, one every 0.2
 * seconds, each aimed at an enemy picked through EnemyManager. Every rocket's first bullet value
 * is 9% of the current stage's health. The stat strings give the missile count with an English or
 * Persian word, chosen by the current language.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PerkMissleRush : Perk
{
    public Bullet RocketPrefab;
    public AudioClip RocketSound;
    public Transform Rifeling;
    public PerkMissleRush() : base(PerksType.MisslesRush)
    {
    }

    protected override IEnumerator Activate()
    {
        // Each missile picks a target through GetAnEnemy; the targets list keeps the enemies
        // already picked, so each missile takes another one while any is left.
        List<Enemy> targets = new List<Enemy>();
        for (int i = 0; i < MissleNumber(Level); i++)
        {
            // A new property is built for each missile. With a stage health of 1000, each rocket's
            // first value comes out to 90.
            BulletProperty prop = new BulletProperty((double)GameManager.Instance.CurrentStage.StageHealth * 0.09f,
        50, 1000, 1,AttackEffect.Nothing, 0, 0, false, 0d, 0);
            var target = EnemyManager.GetAnEnemy(targets);
            targets.Add(target);
            // Without a BulletManager no rocket is fired, yet the target is still recorded and the
            // wait still runs, so the coroutine keeps the same length.
            if (BulletManager.Instance != null)
            {
                BulletManager.AccuredBullet(RocketPrefab)
                    .Shoot(prop, GunManager.Instance.MainGun.transform,target);
                SoundManager.PlaySound(RocketSound);
            }
            // The delay spaces the launches, so level 3 (five missiles) takes about one second to
            // finish.
            yield return new WaitForSeconds(0.2f);

        }
    }

    protected override string CurrentStat()
    {
        Language language = Setting.Instance.CurrentLanguage;

        // Any language other than En gets the Persian word.
        return MissleNumber(Level) + (language == Language.En ? " Missles" :" موشک");
    }

    protected override void DeActivate()
    {

    }

    protected override string NextStat()
    {
        Language language = Setting.Instance.CurrentLanguage;

        return MissleNumber(Level+1) + (language == Language.En ? " Missles" : " موشک");
    }

    protected override float PerkDuration()
    {
        return BaseDuration;
    }

    /// <summary>
    /// Below level 1 the result is 0; otherwise it is two more than the level, so level 1 fires 3
    /// missiles and level 4 fires 6.
    /// </summary>
    int MissleNumber(int level)
    {
        if (level < 1) return 0;
        return 2 + level;
    }
}
