/*
 * Time-limited in-app offer with English and Farsi names and a list of SpecialRewards.
 * StartSpecial stamps the start time and RemainingTime counts down from AvailableTime.
 * ClaimingSpecial, run as a coroutine by ShopManager.Claim, grants the rewards and shows them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SpeciallOfferIAP : IAP
{

    public string EnglishName;
    public string FarsiName;

    public DateTime StartTime
    {
        get;
        private set;
    }

    public SpecialReward[] Rewards; 

    /// <summary>
    /// Length of the offer in seconds, compared against TotalSeconds in RemainingTime.
    /// </summary>
    public int AvailableTime = 259200;

    public SpeciallOfferIAP() :base(IAPModel.Special)
    {

    }

    public  string Title
    {
        get
        {
            if (Setting.Instance.CurrentLanguage != Language.En)
            {
                return FarsiName;
            }
            else
            {
                return EnglishName;
            }
        }
    }

    public double RemainingTime()
    {
   
            // Goes negative once the offer expires; started 1000 s ago with the default length, it
            // gives 258200. Before StartSpecial runs, StartTime is DateTime's default, so the
            // result is a large negative number.
            return AvailableTime - (DateTime.Now - StartTime).TotalSeconds;
    
    }

    protected override void OnClaimed()
    {
        
    }

    public SpeciallOfferIAP StartSpecial(DateTime satrtTime)
    {
        StartTime = satrtTime;
        return this;
    }


    public IEnumerator ClaimingSpecial()
    {
       var lootboxes = new List<SpecialReward>();
        foreach (var reward in Rewards)
        {
           
            // Coin, gem and energy rewards are claimed and shown one at a time, with a 1.5 s pause
            // after each. Everything else is held back and claimed after the loop without being
            // shown.
            if(reward.Type == RewardType.Coin || reward.Type == RewardType.Gem || reward.Type == RewardType.Energy)
            {
                reward.Claim();
                RewardShowingManager.Instance.ShowReward(reward.Icon(false), reward.Type == RewardType.Coin ? reward.CoinAmount : 0,
            reward.Type == RewardType.Coin ? 0 : reward.Count);

                yield return new WaitForSeconds(1.5f);
            }
            else
            {
                lootboxes.Add(reward);
            }
           
            
        }
        foreach (var loots in lootboxes)
        {
            loots.Claim();
        }
    }



}
