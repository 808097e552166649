/*
 * Enemy that spawns SpawnEnemy at SpawnTransform SpawnRate times per second and gives each spawn a
 * share of its reward; it shows the Chitler character once, when its health falls below a third.
 */
using UnityEngine;

public class Boss : Enemy {

    [Header("Spawner Data")]
    public EnemyInitializeType initializeType;
    public Enemy SpawnEnemy;
    public float SpawnRate;
    public Transform SpawnTransform;
    public ParticleFX Effect;
    private float mLastSpawnTime;
    bool mChitlerShow;
    void OnEnable () {
        OnUpdate += Boss_OnUpdate;
        GamePlayManager.BossIncoming();
    }

    private void Boss_OnUpdate() {
        // The timer is not advanced on a spawn frame, so with SpawnRate 0.5 a spawn comes slightly
        // more than 2 seconds apart.
        if (mLastSpawnTime > 1/SpawnRate) {
            mLastSpawnTime = 0;
            EnemyManager.Instance.CreatNewEnemy(SpawnEnemy, ShareReward(), (double)MaxHealth / 1000, SpawnTransform, initializeType);
            if (Effect != null) FxManager.Instance.Genrate(Effect, SpawnTransform.position, 0);
        }
        else mLastSpawnTime += Time.deltaTime;
        if (CurrentHealth < (MaxHealth / 3) && !mChitlerShow) {
            mChitlerShow = true;
            GUIEffectManager.ShowCaracter(IncomingType.Chitler);
            }
    }
}
