/*
 * Sums reward amounts per reward type in a dictionary of Number values. Adding either creates an
 * entry or adds to the existing one, and reading an unknown type stores and returns zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class RewardsBag
{
    private Dictionary<RewardType, Number> mRewards = new Dictionary<RewardType, Number>();

    /// <summary>
    /// The int amount is stored or summed as a Number through the dictionary's value type.
    /// </summary>
    public void AddReward(RewardType reward, int amount)
    {
        if (!mRewards.ContainsKey(reward))
        {
            mRewards.Add(reward, amount);
            return;
        }
        mRewards[reward] += amount;
    }

    public void AddReward(RewardType reward, Number amount)
    {
        if (!mRewards.ContainsKey(reward))
        {
            mRewards.Add(reward, amount);
            return;
        }
        mRewards[reward] += amount;
    }

    /// <summary>
    /// Reading an unseen type inserts 0 for it, so later reads and adds find an entry.
    /// </summary>
    public Number GetAReward(RewardType type)
    {
        if (!mRewards.ContainsKey(type))
        {
            mRewards.Add(type, 0d);
        }
        return mRewards[type];
    }
}
