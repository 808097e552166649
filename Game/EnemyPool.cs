/*
 * Reuses enemy and bullet objects through static free lists shared by every instance. NextEnemy
 * and NextBullet hand out a waiting object whose name is the prefab name plus "(Clone)", the name
 * Instantiate gives copies. Otherwise they instantiate a new one under this object's transform.
 * JobsDone puts finished objects back, and OnDestroy empties both lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyPool : MonoBehaviour
{
    static List<Enemy> mEnemyReadyToInstatiate = new List<Enemy>();
    static List<EnemyBullet> mBulletReadyToInstantite = new List<EnemyBullet>();
    static Transform mTransform;
    private void Awake()
    {
        mTransform = transform;
    }
    public static Enemy NextEnemy(Enemy enemy){
        foreach (Enemy item in mEnemyReadyToInstatiate)
        {
            // Matching relies on the clone keeping its Instantiate name; a renamed object will
            // never be reused.
            if(item.gameObject.name == enemy.gameObject.name + "(Clone)")
            {
                Enemy enemyToReturn = item;
                // Removing inside the foreach is fine only because the method returns at once.
                mEnemyReadyToInstatiate.Remove(enemyToReturn);
                return enemyToReturn;
            }
        }
        return Instantiate(enemy, mTransform);
    }
    public static EnemyBullet NextBullet(EnemyBullet bullet){
        foreach (EnemyBullet item in mBulletReadyToInstantite)
        {
            if(item.gameObject.name == bullet.gameObject.name+ "(Clone)")
            {
                EnemyBullet bulletToReturn = item;
                mBulletReadyToInstantite.Remove(bulletToReturn);
                return bulletToReturn;
            }
        }
        return Instantiate(bullet, mTransform);
    }
    public static void JobsDone(object enemy){
        // Exact type comparison: an object whose type derives from Enemy or EnemyBullet is not
        // added to either list.
        if(enemy.GetType() == typeof(Enemy)){
            mEnemyReadyToInstatiate.Add((Enemy) enemy);
        }
        if (enemy.GetType() == typeof(EnemyBullet))
        {
            mBulletReadyToInstantite.Add((EnemyBullet) enemy);
        }
    }

    private void OnDestroy()
    {
        mEnemyReadyToInstatiate.Clear();
        mBulletReadyToInstantite.Clear();
    }
}
