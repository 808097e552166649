/*
 * Recycles reward popups. ShowReward takes the first free popup or clones the prefab under this
 * object, and each popup adds itself back through JobsDone after fading out.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUIRewardManager : MonoBehaviour
{
    public GUIReward RewardPrefab;

    /// <summary>
    /// A shared static list, cleared in OnDestroy so that popups from a destroyed scene are not
    /// reused.
    /// </summary>
    static List<GUIReward> mAvailableRewards = new List<GUIReward>();

    GUIReward Reward()
    {
        if (mAvailableRewards.Count > 0)
        {
            var reward = mAvailableRewards[0];
            mAvailableRewards.Remove(reward);
            return reward;
        }

        return Instantiate(RewardPrefab, transform);
    }


    public void ShowReward(Sprite icone, Number numberAmount, int intAmount)
    {
        Reward().Show(icone, numberAmount, intAmount);
    }

    public static void JobsDone(GUIReward reward)
    {
        mAvailableRewards.Add(reward);
    }

    void OnDestroy()
    {
        mAvailableRewards.Clear();
    }
}
