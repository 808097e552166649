/*
 * Drops a reward crate every BaseSpawnTime seconds of play, reusing crates from a static stack
 * that Crate returns to through JobsDone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class CrateManager : MonoBehaviour {
    static Stack<Crate> mCrates = new Stack<Crate>();
    public float BaseSpawnTime = 30;
    public Crate CratePrefab;
    float mLastDropTime;
    public void DropChest() {
        mLastDropTime = 0;
        CrateReward reward = new CrateReward().Reward(TypeOfReward());
        NextCrate().Generate(NextDropPos(), reward);
    }
    void Update() {
        // The timer only runs in the Play and ShowPerks states, so time spent in other states does
        // not count toward the next drop.
        if (GamePlayManager.Instance.CurrentGameState == GameState.Play || GamePlayManager.Instance.CurrentGameState == GameState.ShowPerks) {
            if (mLastDropTime >= BaseSpawnTime) { DropChest(); }
            else mLastDropTime += Time.deltaTime;
        }
    }
    Crate NextCrate() {
        if (mCrates.Count > 0)
        { return mCrates.Pop(); }
        return Instantiate(CratePrefab, transform);
    }
    Vector3 NextDropPos() {
        // The integer Random.Range excludes the maximum: x is -15 to 14 and z is 4 to 14, always
        // at height 40.
        return new Vector3(Random.Range(-15, 15), 40, Random.Range(4, 15));
    }
    public static void JobsDone(Crate crate) {
        mCrates.Push(crate);
    }
    RewardType TypeOfReward()
    {
        int[] weights = { 70, 30, 0, 0 };
        RewardType type = RewardType.Coin;
        int total = 100;
        // A roll of 1 to 100 is compared with running totals 70 and 100: 1 to 69 gives Coin, 70 to
        // 99 gives Gem, and 100 matches no entry and keeps the Coin default; the zero weights are
        // never chosen.
        int roll = Random.Range(1, total + 1);
        int percentTotal = 0;
        for (int i = 0; i < weights.Length; i++)
        {
            percentTotal += weights[i];
            if (roll < percentTotal)
            {
                if (i <= 2) type = (RewardType)i;
                if (i <= 2) break;
                type = (RewardType)Random.Range(3, 8);
                break;
            }
        }
        return type;
    }
    private void OnDestroy() {
        mCrates.Clear();
    }
}
