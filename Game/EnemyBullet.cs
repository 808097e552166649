using UnityEngine;

/// <summary>
/// A rocket or shell fired by an enemy. It comes from EnemyPool, starts at the rifling and flies
/// toward the base (down the z axis); reaching the base line it hits the base. The main gun can shoot
/// it down on the way.
/// </summary>
public class EnemyBullet : MonoBehaviour
{
    public float Speed = 20;
    /// <summary>
    /// The z of the base: the bullet hits once it gets there.
    /// </summary>
    public float BaseDistance = 0;

    private Number mDamage = 0;
    private bool mIsAlive;

    public bool IsAlive { get { return mIsAlive; } }

    public void Generate(Number damage, Transform rifling)
    {
        transform.position = rifling.position;
        transform.rotation = rifling.rotation;
        mDamage = damage;
        mIsAlive = true;
        gameObject.SetActive(true);
    }

    void Update()
    {
        if (!mIsAlive)
            return;
        transform.position += Vector3.forward * (-Speed * Time.deltaTime);
        if (transform.position.z <= BaseDistance)
        {
            // Ended first, so the hit lands once even if something listening to the base fails.
            Destroy();
            GamePlayManager.BaseGetDamage(mDamage, false);
        }
    }

    /// <summary>
    /// Ends the bullet once, whether it hit the base or was shot down, and gives it back to the pool.
    /// </summary>
    public void Destroy()
    {
        if (!mIsAlive)
            return;
        mIsAlive = false;
        gameObject.SetActive(false);
        EnemyManager.Instance.RemoveBulletFromWarfareBullet(this);
        EnemyPool.JobsDone(this);
    }
}
