/*
 * Spawns enemies from a queue, tracks every live enemy and enemy bullet, and declares the stage
 * won once nothing is left. AddEnemyToQueue feeds a single coroutine that dequeues EnemyInfo
 * entries one at a time, gets instances from EnemyPool and adds them to the live list. Enemies
 * leave that list through RemoveEnemyFromWarfareEnemies, which, like the end of the coroutine,
 * re-checks whether both the queue and the live list are empty. The static helpers read the
 * instance set in Awake, so they only work once that has run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;

public class EnemyManager : MonoBehaviour
{
    static EnemyManager mInstance;
    public static EnemyManager Instance => mInstance;
    public Material EnemyHitMaterial;

    public Transform[] RunAwayPoints;
    public Transform[] SpawnPoints;
    public Transform BossSpawnPoint;

    /// <summary>
    /// Pending spawns; AddEnemyToQueue fills it, RealiseQueue drains it, and a non-empty queue
    /// keeps StageCleared false.
    /// </summary>
    Queue<EnemyInfo> mEnemyQueue = new Queue<EnemyInfo>();
    /// <summary>
    /// Only ever grows in this class; nothing here clears it.
    /// </summary>
    List<Enemy> mEnemyKilled = new List<Enemy>();
    List<EnemyBullet> mBulletInWarFare = new List<EnemyBullet>();
    List<Enemy> mEnemiesInWarfare = new List<Enemy>();
    public List<Enemy> EnemyKilled {
        get {
            return mEnemyKilled;
        }
    }
    public List<EnemyBullet> BulletInWarFare {
        get {
            return mBulletInWarFare;
        }
    }
    public List<Enemy> EnemiesInWarfare {
        get {
            return mEnemiesInWarfare;
        }
    }
    public int[] AttackZone;
    public GameObject[] ZoneObject;
    /// <summary>
    /// The last spawn point used, so SpawnPoint can skip it on the next spawn.
    /// </summary>
    Transform mLastSpawnPoint;
    int mEnemyINWave;
    

    Number mWickEnemyHealth;
    Number mRewardPerWickEnemy;
    public void AnEnemyKilled(Enemy enemy)
    {
        AchivmentManager.Instance.OnEnemyDied(enemy);
        mEnemyKilled.Add(enemy);
    }
    private void Awake()
    {
        mInstance = this;
    }
    private void CheckStageIsClear()
    {
        // The state check stops a second Win transition when later removals find the stage still
        // clear.
        if(StageCleared() && GamePlayManager.Instance.CurrentGameState != GameState.Win){
            DestroyAllBullets();
            GamePlayManager.Instance.ChangeGameState(GameState.Win);
        }
    }
    /// <summary>
    /// Picks a random live enemy outside exceptList, or any live enemy if all are excluded; with no
    /// live enemies the final index is out of range, so callers need at least one.
    /// </summary>
    public static Enemy GetAnEnemy(List<Enemy> exceptList){
        if(Instance.EnemiesInWarfare.Except(exceptList).Any()){
            var list = Instance.EnemiesInWarfare.Except(exceptList).ToList();
            return list[UnityEngine.Random.Range(0, list.Count)];
        }
        return Instance.EnemiesInWarfare[Random.Range(0, Instance.EnemiesInWarfare.Count)];
    }
    public static Enemy NearestEnemy(Transform startTransform, EnemyTypeCanAttack enemyType){
        Enemy nearestTarget = null;
        // Distance is the signed z offset only, so the lowest z ahead wins, e.g. start z 5 with
        // enemies at z 10 and 30 gives 5 and 25, picking the first; null comes back when no enemy
        // qualifies.
        float minDistance = 1000000000;
        List<Enemy> enemies = new List<Enemy>();
        switch (enemyType)
        {
            case EnemyTypeCanAttack.Land:
            enemies = Instance.EnemiesInWarfare.Where(x => x.MovementType == EnemyMovementType.Grounded).ToList();
                break;
            case EnemyTypeCanAttack.Air:
            enemies = Instance.EnemiesInWarfare.Where(x => x.MovementType == EnemyMovementType.Arial).ToList();
                break;
            case EnemyTypeCanAttack.Both:
            enemies = Instance.EnemiesInWarfare;
                break;
            default:
                break;
        }
        foreach (Enemy enemy in enemies)
        {
            if(enemy.OutOfRange)
                continue;
            float dist = enemy.gameObject.transform.position.z - startTransform.position.z;
            if(dist < minDistance){
                minDistance = dist;
                nearestTarget = enemy;
            }
        }
        return nearestTarget;
    }
    public void KillAllEnemy(bool exceptBoss = false){
        // Kills by dealing damage scaled from the stage health; with exceptBoss the first boss
        // found is pushed back instead.
        AttacktoAllEnemy(GamePlayManager.Instance.StageDatas.StageHealth * 100000d, 0, exceptBoss);
        if (exceptBoss){
            if(EnemiesInWarfare.Exists(x => x.ArmorType == EnemyArmorType.Boss)){
                EnemiesInWarfare.FirstOrDefault(x => x.ArmorType == EnemyArmorType.Boss).PushBack();
            }
        }
    }
    public void AttacktoAllEnemy(Number damage, Number dps, bool exceptBoss = false, AttackEffect effect = AttackEffect.Nothing, float effectTime = 0, float speedReduction = 0, bool emp = false, bool bulletDestroyed = true){
        // Copying into a stack lets attacks run while the live list changes, which a foreach over
        // that list would not allow; dead enemies are popped without being attacked.
        Stack<Enemy> enemies = new Stack<Enemy>();
        if (exceptBoss)
        {
            foreach (Enemy enemy in EnemiesInWarfare)
            {
                if(enemy.ArmorType != EnemyArmorType.Boss)
                    enemies.Push(enemy);
            }
        }
        else
        {
            foreach (Enemy enemy in EnemiesInWarfare)
            {
                enemies.Push(enemy);
            }
        }
        while (enemies.Count > 0)
        {
            if(enemies.Peek().IsAlive())
                enemies.Pop().GetAttack(damage, dps, effect, effectTime, speedReduction, emp);
            else
                enemies.Pop();
        }
        if(bulletDestroyed) DestroyAllBullets();
    }
    private void DestroyAllBullets(){
        // Same snapshot pattern as AttacktoAllEnemy, skipping bullets that are no longer alive.
        Stack<EnemyBullet> bullets = new Stack<EnemyBullet>();
        foreach (EnemyBullet bullet in BulletInWarFare)
        {
            bullets.Push(bullet);
        }
        while (bullets.Count > 0)
        {
            if(bullets.Peek().IsAlive)
                bullets.Pop().Destroy();
            else
                bullets.Pop();
        }
    }

    public void ShowZones(bool show){
        foreach (GameObject item in ZoneObject)
        {
            item.SetActive(show);
        }
        // Needs at least two entries in ZoneObject and AttackZone; each marker sits at its zone's
        // z and widens with depth, e.g. z 19.5 gives 140 * 28 / 28 = 140.
        ZoneObject[0].transform.position = new Vector3(0, 0, AttackZone[0]);
        ZoneObject[1].transform.position = new Vector3(0, 0, AttackZone[1]);

        ZoneObject[0].transform.localScale = new Vector3(140 * (ZoneObject[0].transform.position.z + 8.5f) / 28, 2, 1);
        ZoneObject[1].transform.localScale = new Vector3(140 * (ZoneObject[1].transform.position.z + 8.5f) / 28, 2, 1);
    }
    public bool StageCleared(){
        if(mEnemyQueue.Count > 0 || EnemiesInWarfare.Count > 0)
            return false;
        return true;
    }
    Transform SpawnPoint(){
        // Leaving out the last point stops two spawns in a row from sharing it; once one spawn has
        // happened, this needs two or more spawn points, or the list is empty and indexing throws.
        List<Transform> pointList = SpawnPoints.Where(x => x != mLastSpawnPoint).ToList();
        mLastSpawnPoint = pointList[Random.Range(0, pointList.Count)];
        return mLastSpawnPoint;
    }
    public void AddEnemyToQueue(EnemyInfo info){
        mEnemyQueue.Enqueue(info);
        // Only one coroutine runs at a time; a running one picks up new entries because its loop
        // re-reads the queue count.
        if (!mStageReleased) StartCoroutine(RealiseQueue());
    }

    bool mStageReleased;
    IEnumerator RealiseQueue(){
        mStageReleased = true;
        while (mEnemyQueue.Count > 0)
        {
            EnemyInfo enemyInfo = mEnemyQueue.Dequeue();
            CreatNewEnemy(enemyInfo.Enemy, enemyInfo.Reward, enemyInfo.Health, enemyInfo.Enemy.ArmorType == EnemyArmorType.Boss ? BossSpawnPoint : null, enemyInfo.typeOfInit);
            // Waits the armor type's ordinal plus one seconds, e.g. ordinal 2 gives 3 s, when more
            // than two enemies are live or the queue is empty; otherwise the next spawn comes
            // without delay.
            yield return new WaitForSeconds((EnemiesInWarfare.Count > 2 || mEnemyQueue.Count <= 0)? (int)enemyInfo.Enemy.ArmorType + 1 : 0);
        }
        mStageReleased = false;
        // Checking here covers the case where every spawned enemy was already removed before the
        // queue ran out.
        CheckStageIsClear();
    }

    public void CreatNewEnemy(Enemy enemy, Number reward, Number health, Transform spawnTransform = null, EnemyInitializeType initType = EnemyInitializeType.Normal){
        Enemy newEnemy = EnemyPool.NextEnemy(enemy);
        // Bosses arrive with BossSpawnPoint from RealiseQueue; a null transform means a random
        // point from SpawnPoint.
        newEnemy.Generate(spawnTransform == null ? SpawnPoint() : spawnTransform, health, reward, initType);
        mEnemiesInWarfare.Add(newEnemy);
    }
    public void CreatNewEnemyBullet(EnemyBullet bullet, Number damage, Transform transform){
        EnemyBullet newBullet = EnemyPool.NextBullet(bullet);
        newBullet.Generate(damage, transform);
        mBulletInWarFare.Add(newBullet);
    }
    
    public void RemoveEnemyFromWarfareEnemies(Enemy enemy){
        mEnemiesInWarfare.Remove(enemy);
        // Every removal can finish the stage, but only when the queue is also empty.
        CheckStageIsClear();
    }
    public void RemoveBulletFromWarfareBullet(EnemyBullet Bullet){
        mBulletInWarFare.Remove(Bullet);
    }

    public Transform GiveMeRunawayPoint(){
        var index = Random.Range(0, RunAwayPoints.Length);
        return RunAwayPoints[index];
    }

    // Start is called before the first frame update
    void Start()
    {
        // Resets the flag so the first AddEnemyToQueue starts the release coroutine.
        mStageReleased = false;
    }
}
