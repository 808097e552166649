/*
 * Keeps at most one timed special offer, picked when a game starts and dropped once its time runs
 * out or the player claims the IAP with the same key. Start hooks the shop's claim event and the
 * game-start event, and OnDestroy unhooks them. As a data client it saves the offer's key and
 * start time. LoadData reads them into two fields, and Startup rebuilds the offer from them, so
 * Startup restores nothing unless LoadData supplied a non-empty key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SpecialOfferManager : MonoBehaviour, IDataClient
{
    static SpecialOfferManager mInstance;
    public static SpecialOfferManager Instance { get { return mInstance; } }
    /// <summary>
    /// Start time read back by LoadData; Startup passes it to StartSpecial, so a restored offer
    /// keeps its saved start instead of starting now.
    /// </summary>
    DateTime mLastSpecialSatrt = DateTime.Now;
    string mLastOfferKey = "";
    
    private void Awake()
    {
        mInstance = this;
    }

    public SpeciallOfferIAP CurrentOffer { get;  private set; }

    void Start()
    {
        ShopManager.OnIAPClaimed += OnIAPClaimed;

        GameManager.Instance.OnGameStarted += CheckSpecialOffer;
    }

    private void OnDestroy()
    {
        ShopManager.OnIAPClaimed -= OnIAPClaimed;
        GameManager.Instance.OnGameStarted -= CheckSpecialOffer;
    }

    public void CheckCurrentSpecialTime()
    {
        if (CurrentOffer != null && CurrentOffer.RemainingTime() <= 0)
        {
            CurrentOffer = null;
        }
    }

    /// <summary>
    /// Runs on each game start. An existing offer is only checked for expiry here, so a new one is
    /// picked on a later start. A player with at most one game played gets entry 0. Otherwise
    /// Random.Range(1, Length) excludes its int upper bound, so with 4 entries the pick is 1, 2 or
    /// 3.
    /// </summary>
    void CheckSpecialOffer()
    {
        if (CurrentOffer != null)
        {
            CheckCurrentSpecialTime();
        }
        else if (Player.Instance.GamePlayed <= 1)
        {
            CurrentOffer = ShopManager.Instance.SpecialOffersIAP[0].StartSpecial(DateTime.Now);
        }
        else
        {
            CurrentOffer = ShopManager.Instance.SpecialOffersIAP[UnityEngine.Random.Range(1, ShopManager.Instance.SpecialOffersIAP.Length)].StartSpecial(DateTime.Now);
        }
    }

    void OnIAPClaimed(IAP iap)
    {
        if (CurrentOffer != null && iap.Key == CurrentOffer.Key)
        {
            CurrentOffer = null;
        }
    }



    public void LoadDefaults()
    {
        
    }

    public void LoadData(Version serializationVersion, Dictionary<string, object> data)
    {
        mLastSpecialSatrt = TimeStamp.FromEpochTime((int)data["SpecialTime"]);
        mLastOfferKey = (string)data["SpecialKey"];
    }

    public void SaveData(ref Dictionary<string, object> data)
    {
            data["SpecialKey"] = (CurrentOffer != null)? CurrentOffer.Key : "";
            data["SpecialTime"] = (CurrentOffer != null)? TimeStamp.ToEpochTime(CurrentOffer.StartTime): TimeStamp.ToEpochTime(DateTime.Now);

    }

    public void Startup()
    {
        if (mLastOfferKey != "")
        {
            CurrentOffer = ShopManager.Instance.GetSpecialPackWithKey(mLastOfferKey).StartSpecial(mLastSpecialSatrt);
        }
    }
}
