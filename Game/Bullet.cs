/*
 * Moves a pooled player bullet and resolves its hits. Shoot reinitialises the instance and
 * activates it. FixedUpdate moves it forward and steers it according to Type, and OnTriggerEnter
 * applies single-target or area damage and marks it Destroyed. Destroy runs the Destroing
 * coroutine, which hides the bullet, resets its scale and position, and hands it back to
 * BulletManager; DieCoroutinStarted lets that teardown start only once per shot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Per-shot copy of the weapon's stats that a bullet carries and passes to Enemy.GetAttack on a
/// direct hit.
/// </summary>
public class BulletProperty {
    public float BulletSpeed;
    public AttackEffect EffectType;
    public float EffectDuration;
    public float SpeedReduction;
    public bool EMP;
    public Number EffectDPS;
    public Number Damage;
    public float AOE;
    public float Range = 200;
    public float Accuracy = 1;
    public BulletProperty(Number damage, float speed, float range, float accuracy, AttackEffect effect, float effectDuration, float speedReduction 
    , bool emp, Number effectDps, float aoe) {
        BulletSpeed = speed;
        Range = range;
        Accuracy = accuracy;
        EffectType = effect;
        EffectDuration = effectDuration;
        SpeedReduction = speedReduction;
        EMP = emp;
        EffectDPS = effectDps;
        Damage = damage;
        AOE = aoe;
    }
}
public class Bullet : MonoBehaviour {
    public BulletType Type;
    public ParticleFX HitFX;
    public GameObject BulletObject;
    private BulletProperty mBulletProperty;
    private Enemy mTarget;
    private bool Destroyed;
    private Collider mColider;
    private Vector3 mTargetPosition;
    private float mDistanceTraveled;
    private bool DieCoroutinStarted;
    private TrailRenderer mTrail;
    private Vector3 mFirstObjectScale;
    private Vector3 mTotalFirstScale;
    void Awake() {
        // Original scales are stored once so Wave bullets, which grow in flight, can be restored
        // before the instance is reused.
        mTotalFirstScale = transform.localScale;
        mFirstObjectScale = BulletObject.transform.localScale;
        mColider = GetComponent<Collider>();
        mTrail = gameObject.GetComponentInChildren<TrailRenderer>();
    }

    public void Shoot(GunData property, Transform Rifleing) {
        Shoot(new BulletProperty(property.Damage, property.BulletSpeed, property.Range, property.Accuracy, property.EffectType, property.EffectDuration, property.SpeedReduction
            , property.EMP, property.EffectDPS, property.AOE), Rifleing, EnemyManager.NearestEnemy(transform, property.EnemyAttackType));
    }
    /// <summary>
    /// Every field a previous shot changed is reset here, since the same instance comes back from
    /// the pool.
    /// </summary>
    public void Shoot(BulletProperty property, Transform rifleing, Enemy target) {
        transform.SetPositionAndRotation(rifleing.position, rifleing.rotation);
        mDistanceTraveled = 0;
        DieCoroutinStarted = false;
        mColider.enabled = true;
        mBulletProperty = property;
        Destroyed = false;
        gameObject.SetActive(true);
        mTarget = target;
        // Adds random spread of up to 1 - Accuracy degrees around each axis: Accuracy 1 gives
        // none, Accuracy 0.8 up to 0.2 degrees.
        transform.Rotate(Random.Range(0f, 1-property.Accuracy), Random.Range(0f, 1 - property.Accuracy), Random.Range(0f, 1 - property.Accuracy));
        BulletObject.SetActive(true);
        if(mTrail != null)mTrail.enabled = true;
    }
    void FixedUpdate() {
        if (!Destroyed) {
            transform.Translate(Vector3.forward * Time.deltaTime * mBulletProperty.BulletSpeed);
            mDistanceTraveled += Time.deltaTime * mBulletProperty.BulletSpeed;
            // Range is distance travelled: at BulletSpeed 100 and Range 200 the bullet expires
            // after 2 seconds of flight.
            Destroyed = mDistanceTraveled >= mBulletProperty.Range;
            // Wave bullets widen by 1 unit per second on x and y, on both the root and the visible
            // object.
            if (Type == BulletType.Wave) 
                ScaleBullet(Time.deltaTime);
            if (Type == BulletType.HitSeek && mTarget != null ) {
                // Turns at most 70 degrees per second toward the target's centre; a dead target is
                // replaced by the nearest enemy of either kind.
                if (mTarget.IsAlive()) {
                    Quaternion lookRotation = Quaternion.LookRotation(mTarget.EnemyCenter - transform.position);
                    transform.rotation = Quaternion.RotateTowards(transform.rotation, lookRotation, 70 * Time.deltaTime);
                }
                else
                {
                    mTarget = EnemyManager.NearestEnemy(transform, EnemyTypeCanAttack.Both);
                }
            }
            if (Type == BulletType.Induction && mTarget != null) {
                transform.LookAt(mTarget.EnemyCenter);
            }
            if(Type == BulletType.MainGun) {
                // MainGun bullets follow the gun's target while it is held, and are torn down
                // without a hit effect once aiming stops.
                if (GunManager.Instance.InTarget) {
                    transform.LookAt(GunManager.Instance.Target);
                }
                else if(!DieCoroutinStarted){
                    Destroy(false);
                }
            }
        }
        else  if(!DieCoroutinStarted){
            Destroy(true);
        }
    }
    void ScaleBullet(float deltaTime) {
        Vector3 scaleAdd = new Vector3(1, 1, 0) * deltaTime;
        transform.localScale += scaleAdd;
        BulletObject.transform.localScale += scaleAdd;
    }
    void ResetScaleAndTransform() {
        transform.localScale = mTotalFirstScale;
        BulletObject.transform.localScale = mFirstObjectScale;
        transform.localPosition = Vector3.zero;
    }
    private void OnTriggerEnter(Collider colider) {
        GameObject collided = colider.gameObject;
        bool collideReal = false;
        switch (collided.tag) {
            case "Enemy":  
                // With zero or negative AOE only the struck enemy is damaged; otherwise FxManager
                // applies Damage in a radius around the bullet.
                if (mBulletProperty.AOE <= 0) collided.GetComponent<Enemy>().GetAttack(mBulletProperty);
                else FxManager.Instance.MakeExplosionRadius(mBulletProperty.AOE, mBulletProperty.Damage, transform.position);
                collideReal = true; break;
        }
        if (Type == BulletType.MainGun) { 
            switch (collided.tag) {
                case "Crate": collided.GetComponent<Crate>().On_Collect(); collideReal = true; break;
                case "EnemyRocket": collided.GetComponent<EnemyBullet>().Destroy(); collideReal = true; break; 
               }
        }
        // PassedEnemy and Wave bullets keep flying after any hit; other types stop only when the
        // hit counted.
        Destroyed = Type != BulletType.PassedEnemy && Type != BulletType.Wave ? collideReal : false;

    }
    /// <summary>
    /// WithDecal chooses whether HitFX is spawned: true when the range runs out or a hit counted,
    /// false when a MainGun bullet loses its target.
    /// </summary>
    private void Destroy(bool WithDecal) {
        DieCoroutinStarted = true;
        StartCoroutine(Destroing());
        if(HitFX != null) { if (WithDecal) { FxManager.Instance.Genrate(HitFX, transform.position, 0); } }
    }
    IEnumerator Destroing() {
        mColider.enabled = false;
        BulletObject.SetActive(false);
        // The collider and mesh go off at once, but the object stays active for one more second
        // before it is reset and pooled.
        yield return new WaitForSeconds(1);
        gameObject.SetActive(false);
        ResetScaleAndTransform();
        if (mTrail != null) mTrail.enabled = false;
        BulletManager.JobsDone(this);
    }
}
