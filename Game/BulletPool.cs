/*
 * Stack of returned bullets for one prefab; NextBullet reuses the most recently returned one or
 * instantiates a new one under the given parent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BulletPool : MonoBehaviour { 
    Stack<Bullet> mBulletInPool = new Stack<Bullet>();
    private Bullet mPrefab;
   
    public Bullet NextBullet(Transform parrentTransform) {
        // Pooled bullets are inactive, because Destroing deactivates them before returning them;
        // Shoot activates them again.
        if (mBulletInPool.Count > 0) { return mBulletInPool.Pop(); }
        else {
            return Instantiate(mPrefab, parrentTransform);
        }
    }
    public void JobsDone(Bullet bullet) {
        mBulletInPool.Push(bullet);
    }

    public void SetPrefab(Bullet prefab, Transform parrentTransform) {
        mPrefab = prefab;
    }
    
}
