using System;
using UnityEngine;

/// <summary>
/// One enemy of the battle (and the base of Boss and ArmouredCarrier). It comes from EnemyPool,
/// is placed by Generate, moves toward the base (down the z axis) until it reaches its attack zone
/// and then hits the base at an interval. It dies once, pays its reward and goes back to the pool;
/// subclasses, which the pool does not take, are destroyed.
/// </summary>
public class Enemy : MonoBehaviour
{
    public delegate void UpdateCallBack();
    /// <summary>
    /// Raised every frame while the enemy is alive; subclasses hook their own behaviour here.
    /// </summary>
    public event UpdateCallBack OnUpdate;

    public delegate void DamagedCallBack(Number damage, AttackEffect effect);
    public event DamagedCallBack OnDamaged;

    [Header("Enemy Data")]
    public EnemyType EnemyType;
    public EnemyArmorType ArmorType = EnemyArmorType.Normal;
    public EnemyMovementType MovementType = EnemyMovementType.Grounded;
    public float ShootingDistance;
    public Transform IndictorTransform;

    [Header("Movement")]
    public float Speed = 5;
    /// <summary>
    /// Index into EnemyManager.AttackZone: the z line where the enemy stops and attacks.
    /// </summary>
    public int AttackZoneIndex;
    /// <summary>
    /// Beyond this z the guns' bullets (Range 200) cannot reach it yet.
    /// </summary>
    public float GunsReach = 200;
    public Vector3 CenterOffset;
    public float ParachuteHeight = 10;
    public float ParachuteSpeed = 3;

    [Header("Attack")]
    public Number Damage = 1d;
    /// <summary>
    /// Seconds between two hits on the base.
    /// </summary>
    public float AttackInterval = 1;
    /// <summary>
    /// Part of the boss's reward each minion takes with it.
    /// </summary>
    public float MinionRewardShare = 0.01f;

    private bool mIsAlive;
    private Number mMaxHealth = 0;
    private Number mCurrentHealth = 0;
    private Number mReward = 0;
    private bool mInAttackZone;
    private float mAttackTimer;
    private bool mLanded = true;
    private float mGroundHeight;
    private float mSpawnZ;
    private Parachute mParachute;

    // Effects
    private float mSlow;
    private float mSlowTime;
    private float mEmpTime;
    private double mPoisonDps;
    private float mPoisonTime;
    private float mPoisonTick;
    private double mPoisonDamage;

    #region properties
    public Number MaxHealth { get { return mMaxHealth; } }
    public Number CurrentHealth { get { return mCurrentHealth; } }
    public bool IsInAir { get { return MovementType == EnemyMovementType.Arial; } }
    public bool OutOfRange { get { return EnemyCenter.z > GunsReach; } }
    public Vector3 EnemyCenter { get { return transform.position + CenterOffset; } }
    /// <summary>
    /// Read by EnemyAttackEffect to tell whether this enemy's EMP still holds.
    /// </summary>
    internal bool UnderEmp { get { return mIsAlive && mEmpTime > 0; } }
    #endregion

    public bool IsAlive()
    {
        return mIsAlive;
    }

    /// <summary>
    /// Resets every per-life field, since enemies come back from the pool with the state of their
    /// last life.
    /// </summary>
    public void Generate(Transform spawn, Number health, Number reward, EnemyInitializeType init)
    {
        transform.position = spawn.position;
        mGroundHeight = spawn.position.y;
        mSpawnZ = spawn.position.z;
        mMaxHealth = health;
        mCurrentHealth = health;
        mReward = reward;
        mInAttackZone = false;
        // The first hit comes as soon as the attack zone is reached.
        mAttackTimer = AttackInterval;
        mSlow = 0;
        mSlowTime = 0;
        mEmpTime = 0;
        mPoisonDps = 0;
        mPoisonTime = 0;
        mPoisonTick = 0;
        mPoisonDamage = 0;
        mIsAlive = true;

        mParachute = GetComponentInChildren<Parachute>(true);
        if (mParachute != null)
            mParachute.gameObject.SetActive(false);
        gameObject.SetActive(true);

        mLanded = init != EnemyInitializeType.Parachute;
        if (!mLanded)
        {
            transform.position = spawn.position + Vector3.up * ParachuteHeight;
            if (mParachute != null)
                mParachute.Release();
        }

        GUIEnemyIndicatorManager.Instance.GiveMeAIndicator(this);
    }

    void Update()
    {
        if (!mIsAlive)
            return;
        if (OnUpdate != null)
            OnUpdate();

        float deltaTime = Time.deltaTime;
        UpdateEffects(deltaTime);
        if (!mIsAlive)
            return;

        if (!mLanded)
            Fall(deltaTime);
        else if (!mInAttackZone)
            Move(deltaTime);
        else
            Attack(deltaTime);
    }

    void Fall(float deltaTime)
    {
        Vector3 position = transform.position;
        position.y -= ParachuteSpeed * deltaTime;
        if (position.y <= mGroundHeight)
        {
            position.y = mGroundHeight;
            mLanded = true;
            if (mParachute != null)
                mParachute.Landing();
        }
        transform.position = position;
    }

    /// <summary>
    /// The slow effect takes its part of the speed (1 stops it) and the slow-enemy widget scales
    /// what is left (its SpeedReduction falls below 1 as the widget's level rises).
    /// </summary>
    void Move(float deltaTime)
    {
        float speed = Speed * (1 - mSlow) * GamePlayManager.Instance.SpeedReduction;
        transform.position += Vector3.forward * (-speed * deltaTime);
        if (transform.position.z <= AttackZoneLine())
            mInAttackZone = true;
    }

    float AttackZoneLine()
    {
        int[] zones = EnemyManager.Instance.AttackZone;
        if (zones == null || zones.Length == 0)
            return 0;
        return zones[Mathf.Max(0, Mathf.Min(AttackZoneIndex, zones.Length - 1))];
    }

    /// <summary>
    /// The interval keeps counting under an EMP, so the enemy hits as soon as the EMP ends.
    /// </summary>
    void Attack(float deltaTime)
    {
        mAttackTimer += deltaTime;
        if (mEmpTime > 0)
            return;
        if (mAttackTimer >= AttackInterval)
        {
            mAttackTimer = 0;
            GamePlayManager.BaseGetDamage(Damage, ArmorType == EnemyArmorType.Boss);
        }
    }

    /// <summary>
    /// Poison is dealt continuously but reported once a second (and when it ends), so the damage
    /// numbers are not shown every frame.
    /// </summary>
    void UpdateEffects(float deltaTime)
    {
        if (mSlowTime > 0)
        {
            mSlowTime -= deltaTime;
            if (mSlowTime <= 0)
                mSlow = 0;
        }
        if (mEmpTime > 0)
            mEmpTime -= deltaTime;
        if (mPoisonTime > 0)
        {
            mPoisonDamage += mPoisonDps * Mathf.Min(deltaTime, mPoisonTime);
            mPoisonTime -= deltaTime;
            mPoisonTick += deltaTime;
            if (mPoisonTick >= 1 || mPoisonTime <= 0)
            {
                mPoisonTick = 0;
                double damage = mPoisonDamage;
                mPoisonDamage = 0;
                if (damage > 0)
                    TakeDamage(damage, AttackEffect.Poison);
            }
        }
    }

    public void GetAttack(BulletProperty property)
    {
        GetAttack(property.Damage, property.EffectDPS, property.EffectType, property.EffectDuration, property.SpeedReduction, property.EMP);
    }

    public void GetDamage(Number damage)
    {
        GetAttack(damage, 0, AttackEffect.Nothing, 0, 0, false);
    }

    /// <summary>
    /// Damage and poison are raised by the power boost. Effects never stack: a poison hit replaces
    /// the running poison (acid rain re-applies it every frame), a slow replaces a weaker or spent
    /// one, and an EMP keeps the longer of the two times.
    /// </summary>
    public void GetAttack(Number damage, Number dps, AttackEffect effect, float effectTime, float speedReduction, bool emp)
    {
        if (!mIsAlive)
            return;
        float boost = GamePlayManager.Instance.DamageBoost;

        if (effectTime > 0)
        {
            if (effect == AttackEffect.Poison && ValueOf(dps) > 0)
            {
                mPoisonDps = ValueOf(dps) * boost;
                mPoisonTime = effectTime;
            }
            if (speedReduction > 0)
            {
                speedReduction = Mathf.Min(1, speedReduction);
                if (mSlowTime <= 0 || speedReduction > mSlow)
                {
                    mSlow = speedReduction;
                    mSlowTime = effectTime;
                }
                else if (speedReduction == mSlow)
                {
                    mSlowTime = Mathf.Max(mSlowTime, effectTime);
                }
            }
            if (emp)
            {
                mEmpTime = Mathf.Max(mEmpTime, effectTime);
                EnemyAttackEffect.Register(this);
            }
        }

        double hit = ValueOf(damage) * boost;
        if (hit > 0)
            TakeDamage(hit, effect);
    }

    static double ValueOf(Number number)
    {
        return (object)number == null ? 0 : (double)number;
    }

    void TakeDamage(double damage, AttackEffect effect)
    {
        mCurrentHealth = Math.Max(0, (double)mCurrentHealth - damage);
        if (OnDamaged != null)
            OnDamaged(damage, effect);
        if ((double)mCurrentHealth <= 0)
            Die();
    }

    /// <summary>
    /// Runs once per life. An enemy that dies at the base also flashes the near-explosion effect.
    /// </summary>
    void Die()
    {
        if (!mIsAlive)
            return;
        mIsAlive = false;

        EnemyManager.Instance.AnEnemyKilled(this);
        GamePlayManager.Instance.AddCoin(mReward, GunManager.Instance.GunCamera.WorldToScreenPoint(EnemyCenter));
        FxManager.Instance.CreatExplotionForEnemy(this);
        if (mInAttackZone)
            GUIEffectManager.NearEnemyExplode();
        CameraShake.EnemyKilled();
        EnemyManager.Instance.RemoveEnemyFromWarfareEnemies(this);

        gameObject.SetActive(false);
        EnemyPool.JobsDone(this);
        // The pool only takes plain enemies; Boss and ArmouredCarrier are destroyed.
        if (GetType() != typeof(Enemy))
            Destroy(gameObject);
    }

    /// <summary>
    /// Each minion of a boss takes MinionRewardShare of the boss's remaining reward, so the stage
    /// pays no more in all.
    /// </summary>
    public Number ShareReward()
    {
        double share = (double)mReward * MinionRewardShare;
        mReward = (double)mReward - share;
        return share;
    }

    /// <summary>
    /// Sends the enemy back to a runaway point's depth (or its spawn depth when the map has none),
    /// out of its attack zone, to walk in again.
    /// </summary>
    public void PushBack()
    {
        Transform[] points = EnemyManager.Instance.RunAwayPoints;
        float z = points != null && points.Length > 0 ? EnemyManager.Instance.GiveMeRunawayPoint().position.z : mSpawnZ;
        Vector3 position = transform.position;
        position.z = Mathf.Max(position.z, z);
        transform.position = position;
        mInAttackZone = position.z <= AttackZoneLine();
        mAttackTimer = AttackInterval;
    }
}
