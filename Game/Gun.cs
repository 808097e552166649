/*
 * Controls one turret. A coroutine fires bullets at the rate given by its GunData, while
 * FixedUpdate re-aims the barrel or body according to the aiming type. StartShooting first
 * recomputes GunData's damage from the current level. StopShooting ends the loop and, for any type
 * but MG, restores the rotation captured in Start. Level and unlock state come from a GunBasicData
 * handed in by GunManager, and upgrades pay through it and award stars.
 */
using System.Collections;
using UnityEngine;

public class Gun : MonoBehaviour
{
    public GunType typeOfGun = GunType.MG;

    public GunData GunProperty;

    public Transform Rifling;

    public Bullet BulletPrfab;

    public ParticleFX FireVfx;
    public GameObject ReloadObject;

    public AudioClip GunShootSound;

    public Animator GunAnimator;

    public GameObject ShellObject;

    public int IndexOfGun { get { return mIndexOfGun; } }

    public bool IsShooting { get { return mIsShooting; } }

    /// <summary>
    /// A level of zero or below means the gun has not been bought; this reads BasicData, so
    /// SetBasicData must have run first.
    /// </summary>
    public bool Locked { get { return BasicData.Level <= 0; } }

    public GunBasicData BasicData { get { return mBasicData; } }

    private Coroutine ShootingCorotine;

    private AudioSource mAudioSource;

    private Quaternion mBasicRotation;

    private int mIndexOfGun;

    private bool mIsShooting;

    /// <summary>
    /// The level-scaled rate from GunData times the gameplay boost, in volleys per second; Shooting
    /// waits 1 / FireRate per volley.
    /// </summary>
    private float FireRate { get { return GunProperty.FireRate * GamePlayManager.Instance.FirerateBoost; } }

    private GunBasicData mBasicData;

    private void FixedUpdate()
    {
        // Checked every physics step, so leaving the game scene ends any running volley loop.
        if (!Scenes.Game.IsActive())
            StopShooting();

        if (ShellObject != null)
            ShellObject.SetActive(mIsShooting);

        if (EnemyManager.Instance == null)
            return;

        if (mIsShooting)
            SetTarget(Time.deltaTime);
    }

    public void StartShooting()
    {
        if (!Scenes.Game.IsActive())
            return;

        GunProperty.SetData(this);
               
        mIsShooting = true;
        ShootingCorotine = StartCoroutine(Shooting());
    }


    public void StopShooting()
    {
        mIsShooting = false;
        if (ShootingCorotine != null)
            StopCoroutine(ShootingCorotine);

        if (typeOfGun != GunType.MG)
            transform.rotation = mBasicRotation;
    }



    public IEnumerator Shooting()
    {
        // The first volley waits one full period, so a gun that is started and stopped within that
        // time never fires.
        yield return new WaitForSeconds(1f / FireRate);

        while (mIsShooting)
        {
            float elapesdTime = 0f;

            for (int i = 0; i < GunProperty.BulletPerShot; i++)
            {
                ShootBullet();

                if(GunAnimator != null)
                    GunAnimator.SetTrigger("Shoot");

                if (FireVfx != null)
                    FxManager.Instance.Genrate(FireVfx, Rifling.position);

                // Bullets in a multi-bullet volley are 0.2 s apart, and that time is taken off the
                // period: with FireRate 1 and BulletPerShot 3 the three waits add 0.6 s, the
                // closing wait is 0.4 s, and a volley still starts each second.
                if (GunProperty.BulletPerShot > 1)
                {
                    yield return new WaitForSeconds(0.2f);
                    elapesdTime += 0.2f;
                }
            }

            yield return new WaitForSeconds((1f / FireRate) - elapesdTime);
        }
    }

	public bool Upgrade (Vector3 pos)
	{
		// Locked is read before the upgrade, because a successful buy raises the level and would
		// clear it.
		var prewState = Locked;
		if (BasicData.Upgrade())
        {
			if(prewState)
            {
				// Unlocking pays 60 stars per place in the unlock order, so index 3 gives 180 and
				// index 0 gives none; later upgrades give 10.
				Player.AddStars(60 * mIndexOfGun, pos);
            }
			else
            {
				Player.AddStars(10, pos);
            }
			SoundManager.PlayUpgrad();
			return true;
        }
		return false;
	}

    public void SetBasicData (GunBasicData basicData, int index)
    {
        mIndexOfGun = index;
        mBasicData = basicData;
        // Locked guns are hidden, so the active flag also decides which guns GunManager's loops
        // include.
        gameObject.SetActive(!Locked);
    }

	public bool CheckForUpgarde()
    {
		var canUpgrade = false;
		if(Locked)
        {
			// While locked, a gun sold for real money never reports an affordable upgrade.
			if(BasicData.BuyWithIAP)
            {
				canUpgrade = false;
            }
			else if(BasicData.BuyWithGem)
            {
				canUpgrade = Player.Gems.Covers(BasicData.CostForUpgrade());
            }
			else
            {
				canUpgrade = Player.Coins.Covers(BasicData.CostForUpgrade());
			}
        }
		else
        {
			// Once unlocked, upgrades are priced in coins, matching CostForUpgrade for levels
			// above zero.
			canUpgrade = Player.Coins.Covers(BasicData.CostForUpgrade());
		}

		if(canUpgrade)
        {
			// An affordable upgrade also raises GunManager's upgrade-available event.
			GunManager.Instance.UpgradeAvailable(this);
        }

		return canUpgrade;
    }

    public void ShootBullet()
    {
        mAudioSource.PlayOneShot(GunShootSound);
        if (BulletManager.Instance != null)
        {
            BulletManager.AccuredBullet(BulletPrfab).Shoot(GunProperty, Rifling);
        }
    }



    private void SetTarget(float deltaTime)
    {
        // Manual aim follows the shared crosshair target; every other mode's fallback point lies
        // Range units along world forward from the barrel.
        Vector3 aimTarget = GunProperty.AimType == AimingType.Manual ? GunManager.Instance.Target.position : Rifling.position + Vector3.forward * GunProperty.Range;
        // The nearest attackable enemy replaces the fallback point for Automatic, LockToTarget and
        // AutomaticAndLock.
        Vector3 attacktarget = EnemyManager.NearestEnemy(transform, GunProperty.EnemyAttackType) != null ? EnemyManager.NearestEnemy(transform, GunProperty.EnemyAttackType).EnemyCenter : aimTarget;
        var rotation = Quaternion.LookRotation(attacktarget - transform.position);
        switch (GunProperty.AimType)
        {
            case AimingType.Manual:
                Rifling.LookAt(aimTarget);
                break;
            case AimingType.Automatic:
                // Turn rates are in degrees per second: 30 for the laser gun and 10 for others,
                // while AutomaticAndLock snaps the barrel and turns the body at 5.
                float rotationSpeed = typeOfGun == GunType.LaserGun ? 30 : 10;
                transform.rotation = Quaternion.RotateTowards(transform.rotation, rotation, rotationSpeed * deltaTime);
                break;
            case AimingType.LockToTarget:
                Rifling.LookAt(attacktarget);
                break;
            case AimingType.AutomaticAndLock:
                Rifling.LookAt(attacktarget);
                transform.rotation = Quaternion.RotateTowards(transform.rotation, rotation, 5 * deltaTime);
                break;
            case AimingType.FreeAim:
                break;
        }
    }

    void Start()
    {
        mAudioSource = GetComponent<AudioSource>();
        // Captured once so that StopShooting can return non-MG guns to this rest pose.
        mBasicRotation = transform.rotation;
    }

    public void Refresh(GunType type)
    {
        // Only the gun of the upgraded type reacts: it is shown once unlocked, and its damage is
        // recomputed for the new level.
        if(type == typeOfGun)
        {
            gameObject.SetActive(!Locked);

            if(!Locked)
            {
                GunProperty.SetData(this);
            }
        }
    }
}
