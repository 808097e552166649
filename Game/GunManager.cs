/*
 * Singleton that owns every Gun under it. On game start it collects them and hands each its
 * GunBasicData in UnlockOrder, then routes upgrades, targeting and shooting to them. SetTarget and
 * ResetTarget move a shared Target transform and start or stop the main gun, while StartShooting
 * and StopShooting drive the other active guns. Levels are saved and loaded by gun type name
 * through IDataClient, and auto-aim turns the movable mount toward the nearest enemy each frame.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class GunManager : MonoBehaviour, IDataClient
{
    public delegate void GunUpgradeCallBack(Gun gun);
    public static event GunUpgradeCallBack OnGunUpgrade;

    public float GunRotationSpeed = 50;

    public GunBasicData[] UnlockOrder;

    public GameObject MoveAbleGun;

    public Transform Target;

    public Camera GunCamera;

    public Gun MainGun;
		
    public delegate void GunUpgradeAvailableCallBack(Gun gun);
	public static event GunUpgradeAvailableCallBack OnUpgradeAvailable;

	private static GunManager mInstance;

    public static GunManager Instance { get { return mInstance; } }

    private Quaternion mRotation;

    private Gun[] mGuns;

    private bool mIsAutoAiming;

    private bool mInTarget;

    private void Awake()
    {
        mInstance = this;
    }

    public bool InTarget { get { return mInTarget; } }

    private void Start()
    {
        GameManager.Instance.OnGameStarted += OnGameStarted;
    }

    public static Number MainGunBonusDps()
    {
        Number dps = 0;
        foreach (Gun gun in Instance.mGuns)
        {
            if (gun.gameObject.activeSelf && gun.typeOfGun != GunType.MG)
            {
                // Each active non-MG gun adds its base DPS once per full ten levels, plus once
                // more: base 15 at level 23 adds 3 × 15 = 45.
                dps += ((Mathf.Floor(gun.BasicData.Level / 10f)) + 1) * gun.BasicData.GunBaseDPS;
            }
        }
        return dps;
    }

    public static Number TotalGunDps()
    {
        Number dps = 0;
        foreach (Gun gun in Instance.mGuns)
        {
            if (gun.gameObject.activeSelf)
            {
                // SetData runs first so that each Dps reflects the gun's current level.
                gun.GunProperty.SetData(gun);
                dps +=  gun.GunProperty.Dps;
            }
        }
        return dps;
    }

    public static Number MainGunDps()
    {
        Instance.MainGun.GunProperty.SetData(Instance.MainGun);
        return Instance.MainGun.GunProperty.Dps;
    }

    private void OnGameStarted()
    {
        // Inactive children are included, so guns that are hidden still get their data.
        mGuns = gameObject.GetComponentsInChildren<Gun>(true);
        for (int i = 0; i < UnlockOrder.Length; i++)
        {
            // The loop position becomes the gun's index, used for star rewards and
            // CheckForLastLock, and each type in UnlockOrder needs a matching child Gun.
            GetGunWithType(UnlockOrder[i].Type).SetBasicData(UnlockOrder[i], i);
        }
        GameManager.OnScensChanged += OnScensChanged;
    }

    public Gun GetGunWithType(GunType type)
    {
        // Gives the first gun of that type, or null if none; mGuns stays null until the game has
        // started.
        return mGuns.FirstOrDefault(x => x.typeOfGun == type);
    }

    public static void GunUpgrade(GunType type)
    {
        // Listeners hear about the upgrade first, then each gun's Refresh acts only if it has that
        // type.
        OnGunUpgrade?.Invoke(Instance.GetGunWithType(type));
        foreach (Gun gun in Instance.mGuns)
        {
            gun.Refresh(type);
        }
    }

    public Transform SetTarget(Vector3 target)
    {
        mInTarget = true;

        Target.position = target;        
        if (!MainGun.IsShooting)
            MainGun.StartShooting();

        return Target;
    }

    public Transform ResetTarget ()
    {
        mInTarget = false;

        Target.localPosition = new Vector3 (0, 0, 200);

        if (MainGun.IsShooting)
            MainGun.StopShooting();

        return Target;
    }

    private void OnScensChanged (Scenes scenes)
    {
		if (scenes == Scenes.Game)
		{
			GunCamera.gameObject.SetActive(true);
		}
		else
		{
			GunCamera.gameObject.SetActive(false);
		}
        ChangeRotation(Vector3.zero);
    }

	public void UpgradeAvailable(Gun gun)
    {
        OnUpgradeAvailable?.Invoke(gun);
	}

    public bool CheckForLastLock(Gun gun)
    {
        // Guns at index 0 to 2 never report a lock; for index 5 the check reads the gun at index
        // 3, two places earlier.
        if (gun.IndexOfGun <= 2)
            return false;

        return GetGunWithType(UnlockOrder[gun.IndexOfGun - 2].Type).Locked;
    }

    public void StartShooting()
    {
        foreach (Gun gun in mGuns)
        {
            // MG-type guns are skipped here and in StopShooting.
            if (gun.gameObject.activeSelf && gun.typeOfGun != GunType.MG)
            {
                gun.StartShooting();
            }
        }
    }

    public void StopShooting()
    {
        foreach (Gun gun in mGuns)
        {
            if (gun.gameObject.activeSelf && gun.typeOfGun != GunType.MG)
            {
                gun.StopShooting();
            }
        }
    }

    public static void ChangeAimingMode(bool auto)
    {
        Instance.mIsAutoAiming = auto;
    }
	
    public void ChangeRotation(Vector3 angel)
    {
        MoveAbleGun.transform.eulerAngles = angel;
    }

    private void Update()
    {
        if (mIsAutoAiming)
        {
            // While auto-aiming, a perks screen is switched straight back to play on every frame.
            if (GamePlayManager.Instance.CurrentGameState == GameState.ShowPerks)
                GamePlayManager.Instance.ChangeGameState(GameState.Play);

            // With no enemy, the mount turns toward a point 200 units ahead of this object along
            // world z, at GunRotationSpeed degrees per second.
            Vector3 target = EnemyManager.NearestEnemy(transform, EnemyTypeCanAttack.Both) != null ? EnemyManager.NearestEnemy(transform, EnemyTypeCanAttack.Both).EnemyCenter : new Vector3(transform.position.x, transform.position.y, transform.position.z + 200);
            Vector3 targetpoint = target - MoveAbleGun.transform.position;
            mRotation = Quaternion.LookRotation(targetpoint);
            MoveAbleGun.transform.rotation = Quaternion.RotateTowards(MoveAbleGun.transform.rotation, mRotation, GunRotationSpeed * Time.deltaTime);
        }
    }

    void IDataClient.LoadDefaults()
    {
        for (int i = 0; i < UnlockOrder.Length; i++)
        {
            // Defaults unlock only the first gun in UnlockOrder, at level 1.
            if(i == 0)
                UnlockOrder[i].ChangeLevel(1, true);
            else
                UnlockOrder[i].ChangeLevel(0, true);
        }
    }

    void IDataClient.LoadData(System.Version serializationVersion, Dictionary<string, object> data)
    {
        foreach (KeyValuePair<string, object> kvp in data) {
            // Saved keys are gun type names, so unknown keys are skipped, and each value must be a
            // boxed int.
            var gun = UnlockOrder.FirstOrDefault(x => x.Type.ToString() == kvp.Key);
            if (gun != null)
            {
                gun.ChangeLevel((int)kvp.Value, true);
            }
        }
    }

    void IDataClient.SaveData(ref Dictionary<string, object> data)
    {
        foreach (var unlock in UnlockOrder)
        {
            // Writes one entry per gun, keyed the same way LoadData reads it.
            data[unlock.Type.ToString()] = unlock.Level;
        }
    }

    void IDataClient.Startup()
    {
        
    }
}
