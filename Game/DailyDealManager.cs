/*
 * Runs the daily deals: one free gift picked from Gifts, one discounted shop offer, a capped
 * number of rewarded videos that each pay gems, and a one-time comeback reward after a long
 * absence. As a data client it gets saved state through LoadData or LoadDefaults. Startup then
 * rerolls the gift and offer when the calendar date has changed and builds CurrentFree and
 * CurrentOffer. SaveData reads those two back, so Startup has to run before any save. Claims are
 * broadcast through static events.
 */
#region

using System;
using System.Collections.Generic;
using UnityEngine;

#endregion

public class DailyDealManager : MonoBehaviour, IDataClient {
    /// <summary>
    /// Set by Awake; the last instance to wake replaces any earlier one.
    /// </summary>
    private static DailyDealManager mInstance;

    /// <summary>
    /// Saved claim states, indices and discount; Startup turns them into CurrentFree and
    /// CurrentOffer.
    /// </summary>
    private DailyContentState mCurrenDailyFreeState = DailyContentState.Uncailmed;
    private DailyContentState mCurrenDailyOfferState = DailyContentState.Uncailmed;


    public int VideoForDay = 5;
    public int GemAmountForVideo = 5;

    public float TimeForNextAdd = 30.0f;

    public DailyFree[] Gifts;

    /// <summary>
    /// Not saved, so after a restart it stays at its default and the video cooldown reads as
    /// already over.
    /// </summary>
    private DateTime mLastTimeWatchVideo;
    private DateTime mLastTimeShowed;
    private int mAdShown;

    private RewardsBag mBackReward;


    private DailyFree mCurrentFree;
    private DailyOffer mCurrentOffer;

    private GiftAdState mAdState;

    private int mCurrentDailyFreeIndex;
    private int mCurrentDailyOfferIndex;

    /// <summary>
    /// Discount fraction, where 0.2 means 20 percent off the shop price.
    /// </summary>
    private float mCurrenDaulyOfferAmount;
    public delegate void DailyClaimedCallBack(DailyFree dailyFree);

    public delegate void DailyOfferClaimedCallBack(DailyOffer offer);

    public static event DailyClaimedCallBack OnDailyFreeClaimed;
    public static event DailyOfferClaimedCallBack OnDailyOfferDealClaimed;


    public static DailyDealManager Instance {
        get {
            return mInstance;
        }
    }

    private void Awake() {
        mInstance = this;
    }

    public RewardsBag BackReward {
        get {
            return mBackReward;
        }
    }

    public DailyFree CurrentFree {
        get {
            return mCurrentFree;
        }
    }

    public DailyOffer CurrentOffer {
        get {
            return mCurrentOffer;
        }
    }

    public GiftAdState AdState {
        get {
            return mAdState;
        }
    }

    /// <summary>
    /// With VideoForDay 5 and 2 ads shown, this gives 3.
    /// </summary>
    public int RemainingAds {
        get {
            return VideoForDay - mAdShown;
        }
    }

    /// <summary>
    /// Seconds left on the cooldown, clamped at zero: with 30 seconds allowed and 12 elapsed it
    /// returns 18.
    /// </summary>
    public float RemainingTimeForNextVideo() {
        return (float)Math.Max(TimeForNextAdd - (DateTime.Now - mLastTimeWatchVideo).TotalSeconds, 0);
    }

    /// <summary>
    /// Hands out the comeback reward once; later calls return null until Startup builds a new one.
    /// </summary>
    public RewardsBag UseBackReward() {
        var result = BackReward;
        mBackReward = null;
        return result;
    }

    /// <summary>
    /// Seconds until local midnight: at 23:00:00 it is 86400 - 82800 = 3600.
    /// </summary>
    public int RemainingTimeToNextDay() {
        var currTime = DateTime.Now;

        return 24 * 60 * 60 - (currTime.Hour * 3600 + currTime.Minute * 60 + currTime.Second);
    }

    /// <summary>
    /// Checks the daily cap first, then the cooldown, then whether an ad is loaded, so WaitForNext
    /// is reported even when no ad is ready.
    /// </summary>
    public GiftAdState CheckAdReward() {
        if (RemainingAds > 0) {
            if (RemainingTimeForNextVideo() > 0)
                mAdState = GiftAdState.WaitForNext;
            else if (AdManager.AdVideoAvailable(AdZoneType.FreeGem))
                mAdState = GiftAdState.Available;
            else mAdState          = GiftAdState.NoAd;
        } else mAdState            = GiftAdState.Unavailable;

        return AdState;
    }

    /// <summary>
    /// Counts the ad and restarts the cooldown before paying, then raises OnDailyFreeClaimed with a
    /// gem gift built on the spot rather than one from Gifts.
    /// </summary>
    public void ClaimVideoAdReward() {
        mAdShown++;

        mLastTimeWatchVideo = DateTime.Now;

        Player.AddGem(Currency.GemSack(GemAmountForVideo),
                      new Vector3(Screen.width / 2, Screen.height / 2, 0));

        var free = new DailyFree();

        free.Type  = RewardType.Gem;
        free.Count = GemAmountForVideo;

        ADailyClaimed(free);
    }

    public void ADailyClaimed(DailyFree free) {
        // Copied to a local so a handler removed between the check and the call cannot produce a
        // null invocation.
        var handler = OnDailyFreeClaimed;
        if (handler != null) handler(free);
    }

    public void AOfferCalimed(DailyOffer dailyOffer) {
        var handler = OnDailyOfferDealClaimed;
        if (handler != null) handler(dailyOffer);
    }

    /// <summary>
    /// Returns an index into Gifts, so Gifts needs at least six entries. Range(0, 40) yields 0 to
    /// 39: 39 gives 5 (1 in 40), 35 to 38 give 4, 30 to 34 give 1, 25 to 29 give 2, 15 to 24 give
    /// 3, and 0 to 14 give 0 (15 in 40).
    /// </summary>
    private int RandomGift() {
        var typeNumber = UnityEngine.Random.Range(0, 40);


        if (typeNumber >= 39)
            return 5;
            
        if (typeNumber < 39 && typeNumber >= 35)
            return 4;
            
        if (typeNumber < 35 && typeNumber >= 30)
            return 1;
            
        if (typeNumber < 30 && typeNumber >= 25)
            return 2;
            
        if (typeNumber < 25 && typeNumber >= 15)
            return 3;
            
        return 0;
    }

    /// <summary>
    /// Marks today as already shown, so a Startup later the same day keeps gift 0 and the 20
    /// percent offer instead of rerolling.
    /// </summary>
    public void LoadDefaults() {
        mAdShown                 = 0;
        mLastTimeShowed          = DateTime.Now;
        mCurrentDailyFreeIndex   = 0;
        mCurrenDailyFreeState    = DailyContentState.Uncailmed;
        mCurrentDailyOfferIndex  = UnityEngine.Random.Range(0, ShopManager.Instance.ShopContents.Length);
        mCurrenDailyOfferState   = DailyContentState.Uncailmed;
        mCurrenDaulyOfferAmount  = 0.2f;
    }

    /// <summary>
    /// Key names must match SaveData exactly, including AddShown.
    /// </summary>
    public void LoadData(Version serializationVersion, Dictionary<string, object> data) {
        mAdShown                = (int)data["AddShown"];
        mLastTimeShowed         = TimeStamp.FromEpochTime((int)data["LastEpochTime"]);
        mCurrentDailyFreeIndex  = (int)data["FreeIndex"];
        mCurrenDailyFreeState   = (DailyContentState)data["FreeState"];
        mCurrentDailyOfferIndex = (int)data["OfferIndex"];
        mCurrenDailyOfferState  = (DailyContentState)data["OfferState"];
        mCurrenDaulyOfferAmount = (float)data["OfferAmount"];
    }

    /// <summary>
    /// Claim states come from CurrentFree and CurrentOffer, not from the loaded fields, so a claim
    /// or purchase made since Startup is kept; Startup must have set both objects first.
    /// </summary>
    public void SaveData(ref Dictionary<string, object> data) {
        data["FreeIndex"]  = mCurrentDailyFreeIndex;
        data["AddShown"]   = mAdShown;
        data["LastEpochTime"] = TimeStamp.ToEpochTime(mLastTimeShowed);
        data["FreeState"]     = (int)CurrentFree.State;
        data["OfferState"]    = (int)CurrentOffer.State;
        data["OfferIndex"]    = mCurrentDailyOfferIndex;
        data["OfferAmount"]   = mCurrentOffer.OfferAmount;
    }

    public void Startup() {
        if (Player.Instance.StageNumber > 3) {
            // Needs more than 6 whole days between dates, so a gap of 7 days gets the reward; it
            // is offered only past stage 3.
            if ((DateTime.Now.Date - mLastTimeShowed.Date).TotalDays > 6) {
                mBackReward = new RewardsBag();
                mBackReward.AddReward(RewardType.Gem, 20);
                mBackReward.AddReward(RewardType.CommonLoot, 1);
                mBackReward.AddReward(RewardType.Energy, 50);
            }
        }

        
        // Compares the whole date, so a visit on the same day of a later year starts a new day.
        if (DateTime.Now.Date != mLastTimeShowed.Date) {
            mAdShown = 0;
            mCurrentDailyFreeIndex   = RandomGift();
            mCurrenDailyFreeState    = DailyContentState.Uncailmed;
            mCurrentDailyOfferIndex  = UnityEngine.Random.Range(0, ShopManager.Instance.ShopContents.Length);
            mCurrenDailyOfferState   = DailyContentState.Uncailmed;
            // Float Range includes both ends, so the discount falls between 20 and 40 percent.
            mCurrenDaulyOfferAmount  = UnityEngine.Random.Range(0.2f, 0.4f);
        }

        mLastTimeShowed          = DateTime.Now;
        mCurrentOffer            = new DailyOffer(ShopManager.Instance.ShopContents[mCurrentDailyOfferIndex],
                                                  mCurrenDaulyOfferAmount, mCurrenDailyOfferState);
        // Uses the shared DailyFree object from Gifts directly, and SetData writes the claim state
        // onto that object.
        mCurrentFree             = Gifts[mCurrentDailyFreeIndex];
        mCurrentFree.SetData(mCurrenDailyFreeState);
    }
}
