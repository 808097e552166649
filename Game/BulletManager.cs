/*
 * Hands out pooled bullets, keeping one BulletPool component per prefab on the manager's object,
 * keyed by the name Unity gives that prefab's clones.
 */
using System.Collections.Generic;
using UnityEngine;

public class BulletManager : MonoBehaviour {
    static Dictionary<string, BulletPool> mBulletPools = new Dictionary<string, BulletPool>();
    private static BulletManager mInstance;
    public static BulletManager Instance { get { return mInstance; } }

    private void Awake() {
        mInstance = this;
    }
    public static Bullet AccuredBullet(Bullet BulletPrefab) {
        {
            string bulletName = BulletPrefab.name + "(Clone)";
            // A pool is created on the first request for a prefab; JobsDone finds it later through
            // the clone's name, so a bullet must keep that name.
            if (!mBulletPools.ContainsKey(bulletName)) {
                mBulletPools.Add(bulletName, Instance.gameObject.AddComponent<BulletPool>());
                mBulletPools[bulletName].SetPrefab(BulletPrefab, Instance.transform);
            }
            return mBulletPools[bulletName].NextBullet(Instance.transform);
        }
    }
    private void OnDestroy() {
        // The dictionary is static, so it is cleared to drop pools that belonged to this object.
        mBulletPools.Clear();
    }
    public static void JobsDone(Bullet bullet) {
        string bulletName = bullet.name;
        mBulletPools[bulletName].JobsDone(bullet);
    }
}
