/*
 * Holds per-gun combat stats and the damage model. DPS grows geometrically with level from the
 * gun's base DPS, and SetData splits it into damage per bullet. SetData must run before any
 * level-dependent member is read, because each one reads the Gun that SetData stores.
 */
using System;
using UnityEngine;

[Serializable]
public class GunData
{
    public AimingType AimType;

    public EnemyTypeCanAttack EnemyAttackType = EnemyTypeCanAttack.Both;

    public float Range = 200f;

    public float AOE;

    public float Accuracy = 1f;

    public float BaseFireRate;
    public int BulletPerShot = 1;

    public float BulletSpeed;

    public AttackEffect EffectType;
    public float EffectDuration;
    public float SpeedReduction;
    public bool EMP;

    public float EffectDPSMultiplier;

    private Gun mGun;

    private Number mDamage;

    private int mLevel { get { return mGun.BasicData.Level; } }

    public Number Damage { get { return mDamage * (1 + (GameManager.Instance.DamageBoost)); } }

    public Number Dps { get { return GetDpsWithLevel(mLevel); } }

    public Number NextDps { get { return GetDpsWithLevel(mLevel + 1); } }

    private Number GetDpsWithLevel(float level)
    {
        // Level 0 gives 0; otherwise MG grows 4.5% per level and other guns 3.5%, so base 15 at MG
        // level 3 gives 15 × 1.045² ≈ 16.38.
        if (mGun.typeOfGun == GunType.MG)
            return level <= 0 ? 0d : Mathf.Pow(1.045f, (level - 1)) * (double)mGun.BasicData.GunBaseDPS;
        else
            return level <= 0 ? 0d : Mathf.Pow(1.035f, (level - 1)) * (double)mGun.BasicData.GunBaseDPS;
    }

    /// <summary>
    /// Each level past the first adds 0.1% to the base rate, so level 11 fires at 1.01 ×
    /// BaseFireRate.
    /// </summary>
    public float FireRate { get { return BaseFireRate * (1 + ((mLevel - 1) * .001f)); } }

    public void SetData (Gun gun)
    {
        mGun = gun;
        // With Dps 30, FireRate 2 and 3 bullets per volley, each bullet deals 5 before the damage
        // boost.
        mDamage = (double)Dps / FireRate / BulletPerShot;
    }

    public Number EffectDPS { get { return (double)Dps * EffectDPSMultiplier; } }
}
