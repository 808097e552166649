/*
 * Base class for usable perks. It holds the SecureInt-encrypted level and charge count, unlock and
 * upgrade prices, and a state machine. Use spends a charge, marks the perk active with a start
 * time and a timed stop, then starts the subclass's Activate coroutine. StopUsing returns it to
 * the inactive state and calls DeActivate. Subclasses supply duration and stat texts. The
 * IDataClient methods save and load the level and charges.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;


public abstract class Perk : MonoBehaviour, IDataClient {
    public int EnergyNeed;
    public Sprite PerkSprite;
    public float BaseDuration;
    public int BuyGemCost;
    public Number BuyCoinCost;
    public Number[] LevelUpCost;
    public AudioClip SFX;

    DateTime mActiveDateTime;
    PerkSlot mPerkSlot;
    PerksType mType;
    PerkState mState;

    /// <summary>
    /// Level and charges are stored only in encrypted form and read and written through Level and
    /// ChargeCount.
    /// </summary>
    int mLevel = SecureInt.Zero;
    int mCharges = SecureInt.Zero;

    public PerkSlot PerkSlot => mPerkSlot;
    /// <summary>
    /// One level per upgrade cost plus the first level. For example, four costs allow a maximum
    /// level of 5.
    /// </summary>
    public int MaxLevel => LevelUpCost.Length + 1;
    public int Level {
        get {
            return SecureInt.Decrypt(mLevel);
        }
        set {
            mLevel = SecureInt.Encrypt(value);
        }
    }
    public bool IsLocked => Level < 1;
    public bool IsGemUnlock => BuyGemCost > 0;
    public float Duration => PerkDuration();
    public string CurrentStatDescription => CurrentStat();
    public string NextStatDescription => NextStat();
    /// <summary>
    /// Zero unless active. Otherwise the duration minus the time since activation, clamped at zero.
    /// For example, a 10 s perk activated 4 s ago gives 6.
    /// </summary>
    public float RemainingTime => mState != PerkState.Activated ? 0 : (float)Math.Max(Duration - (DateTime.Now - mActiveDateTime).TotalSeconds, 0);
    public PerksType Type => mType;
    public PerkState State => mState;
    public bool IsActive => mState == PerkState.Activated;
    public int ChargeCount {
        get {
            return SecureInt.Decrypt(mCharges);
        }
        set {
            mCharges = SecureInt.Encrypt(value);
        }
    }

    protected Perk(PerksType perkType) {
        mType = perkType;
    }

    void Awake() {
        // Replaces the inspector value with its encrypted form, which GetEnergy then decrypts.
        EnergyNeed = SecureInt.Encrypt(EnergyNeed);
    }

    public int GetEnergy() {
        return SecureInt.Decrypt(EnergyNeed);
    }

    public bool CheckForUpgrade() {
        // Upgrading needs an unlocked perk below MaxLevel and enough coins for the next level.
        bool hasEnoughCurrency = !IsLocked && Level < MaxLevel && Player.Coins.Covers(CostForNextUpgrade());
        if (hasEnoughCurrency) {
            PerkManager.Instance.PerkUpgardeAvailable();
        }
        return hasEnoughCurrency;
    }

    public bool CheckForBuy() {
        // Only a locked perk can be bought. It needs gems if it has a gem price, otherwise coins.
        bool hasEnoughCurrency = IsLocked ? IsGemUnlock ? Player.Gems.Covers(Currency.GemSack(BuyGemCost)) : Player.Coins.Covers(BuyCoinCost) : false;
        if (hasEnoughCurrency) {
            PerkManager.Instance.PerkBuyAvailable();
        }
        return hasEnoughCurrency;
    }

    public void SetPerkSlot(PerkSlot slot) {
        mPerkSlot = slot;
    }

    public void Charge(int count = 1, bool IsUsed = false) {
        ChargeCount = count + ChargeCount;
        // IsUsed true skips the PerkManager charge notice.
        if (!IsUsed) {
            PerkManager.Instance.PerkCharged(this);
        }
    }

    public bool Upgrade(Vector3 starPosition) {
        if (!IsLocked && Level < MaxLevel && Player.Pay(Currency.CoinSack(CostForNextUpgrade()))) {
            ChangeLevel(Level + 1);
            SoundManager.PlayUpgrad();
            Player.AddStars(10, starPosition);
            return true;
        }
        return false;
    }

    public bool Buy(Vector3 starPosition) {
        // The currency is chosen the same way as in CheckForBuy.
        if (Player.Pay(IsGemUnlock ? Currency.GemSack(BuyGemCost) : Currency.CoinSack(BuyCoinCost))) {
            ChangeLevel(1);
            SoundManager.PlayUpgrad();
            Player.AddStars(30, starPosition);
            // A newly bought perk goes into a slot when one is free.
            if (PerkSlotManager.Instance.SlotAvalable()) {
                PerkSlotManager.Instance.SetInASlot(this);
            }
            return true;
        }
        return false;
    }

    public void ChangeLevel(int level) {
        Level = level;
        PerkManager.Instance.PerkUpgrade(this);
    }

    public Number CostForNextUpgrade() {
        // Level 0 and levels past the last cost return 0. For example, with four costs, level 1
        // reads LevelUpCost[0] and level 5 gets 0.
        if (Level < 1 || LevelUpCost.Length < Level)
            return (Number)0;
        return LevelUpCost[Level - 1];
    }

    protected void ChangeState(PerkState newState) {
        mState = newState;
        if (mState == PerkState.Activated) {
            // Starts a StopWatch for the duration in whole seconds, whose callback calls
            // StopUsing. The start time set next is what RemainingTime measures from.
            new StopWatch("Perk: " + mType.ToString(), (int)Duration, w => StopUsing(), -1);
            mActiveDateTime = DateTime.Now;
        }
    }
    private void ActivatePerk() {
        StartCoroutine(Activate());
        PerkManager.Instance.PerkActive(this);
    }

    public void Use() {
        if (mState == PerkState.DeActivated) {
            if (ChargeCount > 0) {
                // The state is set before ActivatePerk so that Activate coroutines that loop on
                // RemainingTime see a nonzero value on their first check.
                ChargeCount--;
                ChangeState(PerkState.Activated);
                ActivatePerk();
                return;
            } else {
                Log.e("[Perk] No charges for " + mType.ToString());
                return;
            }
        }
        Log.e("[Perk] Can not use an active perk: " + mType.ToString());
    }

    public void StopUsing() {
        if (mState == PerkState.Activated) {
            ChangeState(PerkState.DeActivated);
            PerkManager.Instance.PerkDeActive(this);
            DeActivate();
            return;
        }
        Log.e("[Perk] Can not stop a stopped perk: " + mType.ToString());
    }

    protected abstract IEnumerator Activate();

    protected abstract void DeActivate();
    protected abstract string CurrentStat();
    protected abstract string NextStat();
    protected abstract float PerkDuration();

    void IDataClient.LoadDefaults() {
        ChargeCount = 0;
        // Perks with neither a gem nor a coin price start unlocked at level 1, and all others
        // start locked at 0.
        Level = BuyGemCost > 0 || (double)BuyCoinCost > 0d ? 0 : 1;
    }

    void IDataClient.LoadData(Version serializationVersion, Dictionary<string, object> data) {
        ChargeCount = (int)data["ChargedCount"];
        // A saved level above MaxLevel is clamped to it.
        Level = Mathf.Min(MaxLevel, (int)data["Level"]);
    }

    void IDataClient.SaveData(ref Dictionary<string, object> data) {
        data["ChargedCount"] = ChargeCount;
        data["Level"] = Level;
    }

    void IDataClient.Startup() {
    }
}
