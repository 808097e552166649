/*
 * Builds the enemy list for one numbered stage and hands it to the enemy queue. GetStage stores
 * the stage number, map and enemy pool. It then draws random enemies until their armor weights
 * reach a budget, and splits the stage's health and gold among them by weight. On every tenth
 * stage it appends the map's boss, and ReleaseStage queues the enemies in that order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EnemyInfo
{
    public Enemy Enemy;
    public Number Health, Reward;
    public EnemyInitializeType typeOfInit;
}
[Serializable]
public class Stage
{
    List<EnemyInfo> mSelectedEnemies = new List<EnemyInfo>();
    StageInfo mInfo;
    int mEnenemyNumber = 40, mStageNumber;
    Map mStageMap;


    public int EnemyInStage { get { return mEnenemyNumber; } }
    public int StageNumber { get { return mStageNumber; } }
    /// <summary>
    /// Gold grows 6% per stage: stage 1 gives 10, stage 11 about 17.9.
    /// </summary>
    public Number StageGold { get { return Mathf.Pow(1.06f, StageNumber - 1) * 10; } }
    public Number BossReward { get { return StageGold; } }
    public Map StageMap { get { return mStageMap; } }
    /// <summary>
    /// Health grows 9% per stage and is divided by 4, 3 and 2 for stages 1 to 3, and by 1 from
    /// stage 4 on. Stage 1 gives 16.25; stage 4 gives about 84.2.
    /// </summary>
    public Number StageHealth { get { return Mathf.Pow(1.09f, StageNumber - 1) * 65 / (5 - Mathf.Min(4, StageNumber)); } }
    public bool IsBossStage { get { return StageNumber % 10 == 0; } }

    public Stage GetStage(int number, StageInfo info, Map map)
    {
        mInfo = info;
        mStageNumber = number;
        mStageMap = map;
        CreatStage();
        return this;
    }

    public void CreatStage()
    {
        CreateEnemies();

        if(IsBossStage)
        CreateBoss();
    }

    public void CreateEnemies()
    {
        // Scales the budget from its current value: starting from 40, stages 1, 2 and 3 give 10,
        // 20 and 30, and stage 4 onward keeps 40.
        mEnenemyNumber = (int)(Mathf.Min(mStageNumber, 4) / 4f * mEnenemyNumber);

        int  totalWeight = 0, chosenEnemyWeight = 0;
        // The budget counts armor weight, not enemies, so the number of enemies drawn varies with
        // the armor types picked.
        while (totalWeight < mEnenemyNumber)
        {
            int enemyIndex = UnityEngine.Random.Range(0, mInfo.AvailableEnemy.Length);
            var enemyInfo = new EnemyInfo();
            var chosedEnemy = mInfo.AvailableEnemy[enemyIndex];
            
            enemyInfo.typeOfInit = EnemyInitializeType.Normal;

            // From stage 5 on, grounded enemies get the first or second EnemyInitializeType value
            // at random, since Range excludes its int upper bound.
            if (StageNumber > 4 && chosedEnemy.MovementType == EnemyMovementType.Grounded)
                enemyInfo.typeOfInit = (EnemyInitializeType)UnityEngine.Random.Range(0, 2);

            chosenEnemyWeight = (int)chosedEnemy.ArmorType;
            enemyInfo.Enemy = chosedEnemy;
            mSelectedEnemies.Add(enemyInfo);
            totalWeight += chosenEnemyWeight;
        }

        SetHealthAndReward(StageHealth, StageGold, totalWeight);


    }

    public void CreateBoss()
    {
        EnemyInfo bossInfo = new EnemyInfo();
       
        bossInfo.Enemy = StageMap.Boss;
        bossInfo.Health = StageHealth * 2.5;
        
        bossInfo.Reward = StageGold;
        mSelectedEnemies.Add(bossInfo);
    }

    /// <summary>
    /// Each enemy gets the share armor / totalWeight, so the regular enemies' health and reward add
    /// up to the stage totals. With totalWeight 12, an armor-3 enemy gets a quarter. The boss is
    /// added after this runs and keeps its own values.
    /// </summary>
    void SetHealthAndReward(Number health, Number reward, int totalWeight)
    {
        foreach (var enemy in mSelectedEnemies)
        {
            int armor = (int)enemy.Enemy.ArmorType;
            enemy.Health = armor * health / totalWeight;
            enemy.Reward = armor * reward / totalWeight;
        }
    }

    public void ReleaseStage()
    {
        foreach (var enemy in mSelectedEnemies)
        {
            EnemyManager.Instance.AddEnemyToQueue(enemy);
        }
    }
}

[Serializable]
public class StageInfo
{
    public Enemy[] AvailableEnemy;

    public StageInfo(Enemy[] enemies)
    {
        AvailableEnemy = enemies;
    }
}
