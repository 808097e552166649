/*
 * Keeps the player's coin and gem balances, stars, stage number and count of games played.
 * Balances live in a static Currency array indexed by CurrencyType. Pay checks coverage and shows
 * an alert when it fails. Adding or paying raises a type-specific event with the old and new
 * balance. AddCoin, AddGem and the positioned AddStars only start a drop animation through
 * UIItemDropedManager. Stars and stage pass through SecureInt on every read and write, and all
 * values are saved and loaded under fixed keys through IDataClient.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour, IDataClient
{
    public delegate void CreditChangeCallBack(Currency prevCredit, Currency newCredit);
    public delegate void StarChangeCallBack(int prevStars, int newStars);
    public static event CreditChangeCallBack OnCoinChanged;
    public static event CreditChangeCallBack OnGemChanged;
    public static event StarChangeCallBack OnStarChanged;
    private static Player mInstance;
    public static Player Instance
    {
        get { return mInstance; }
    }

    void Awake()
    {
        mInstance = this;
    }

    /// <summary>
    /// Entries are read with (int)CurrencyType, so their order must line up with that enum's
    /// values.
    /// </summary>
    public static Currency[] mCredits =  {
        Currency.None,
        Currency.CoinSack(0),
        Currency.GemSack(0)
    };
    private static int mStars = SecureInt.Zero;

    public static Currency Coins
    {
        get { return mCredits[(int)CurrencyType.Coin]; }
    }
    public static Currency Gems
    {
        get { return mCredits[(int)CurrencyType.Gem]; }
    }

    /// <summary>
    /// Reads go through SecureInt.Encrypt and writes through SecureInt.Decrypt, so Stars += n
    /// performs a read, an add and a write through both calls.
    /// </summary>
    public static int Stars
    {
        get
        {
            return SecureInt.Encrypt(mStars);
        }
        set
        {
            mStars = SecureInt.Decrypt(value);
        }
    }


    private int mGamePlayed;
    public int GamePlayed
    {
        get { return mGamePlayed; }
    }


    private int mStageNumber;
    public int StageNumber
    {
        get { return SecureInt.Encrypt(mStageNumber); }
        set { mStageNumber = SecureInt.Decrypt(value); }
    }

    public static bool Pay(CurrencyType type, int amount)
    {
        return Pay(new Currency(type, amount));
    }

    public static bool Pay(CurrencyType type, Number amount)
    {
        return Pay(new Currency(type, amount));
    }

    /// <summary>
    /// When the balance does not cover the amount, coins and gems each get their own alert, any
    /// other type gets none, and the method returns false with the balance unchanged.
    /// </summary>
    public static bool Pay(Currency amount)
    {
        if (!mCredits[(int)amount.Type].Covers(amount))
        {
            switch (amount.Type)
           {
                case CurrencyType.Coin:
                    Alert.Show("Not Enough Coins", "سکه شما کافی نیست",AlertType.Dialog);
                    break;
                case CurrencyType.Gem:
                    Alert.Show("Not Enough Gem", "الماس شما کافی نیست", AlertType.Dialog);
                    break;
            }
            return false;
        }
        // The clone is taken before Take, so listeners receive the balance from before the payment
        // together with the updated one.
        var prev = mCredits[(int)amount.Type].Clone();
        mCredits[(int)amount.Type].Take(amount);
        Instance.ProcessCreditChange(prev, mCredits[(int)amount.Type]);
        return true;
    }

    /// <summary>
    /// The balance is not changed here, and zero or negative coin amounts do nothing. Coins go in
    /// the drop call's fourth argument, while gems and stars use the third.
    /// </summary>
    public static void AddCoin(Currency worth,Vector3 posision)
    {
        if (worth.Coins <= 0) return;
        UIItemDropedManager.Instance.DropCurrencys(posision, RewardType.Coin, 0, worth.Coins);
    }

    public static void AddGem(Currency worth,Vector3 position)
    {
        if (worth.Gems <= 0) return;
        UIItemDropedManager.Instance.DropCurrencys(position, RewardType.Gem, worth.Gems, 0);
    }

    /// <summary>
    /// Adds straight to the stored balance and notifies listeners, with no drop animation.
    /// </summary>
    public static void AddCredit(Currency worth)
    {
        var prev = mCredits[(int)worth.Type].Clone();
        mCredits[(int)worth.Type].Add(worth);
        Instance.ProcessCreditChange(prev, mCredits[(int)worth.Type]);
    }

    public static void AddStars(int amount, UnityEngine.Vector3 position)
    {
        if (amount <= 0) return;
        UIItemDropedManager.Instance.DropCurrencys(position, RewardType.Star, amount, 0);
    }

    public static void AddStars(int amount)
    {
        Stars += amount;
        StarChangeCallBack pEvent = OnStarChanged;
        // The previous value is computed by subtracting amount from the new Stars value.
        if (pEvent != null) pEvent(Stars - amount, Stars);
    }

    /// <summary>
    /// A currency type other than Coin or Gem, such as the None entry, throws here. When called
    /// from Pay or AddCredit, that happens after the balance has already changed.
    /// </summary>
    public void ProcessCreditChange(Currency prevCredit, Currency newCredit)
    {
        CreditChangeCallBack rEvent;
        if (newCredit.Type == CurrencyType.Coin)
        {
            rEvent = OnCoinChanged;
        }
        else if (newCredit.Type == CurrencyType.Gem)
        {
            rEvent = OnGemChanged;
        }
        else
        {
            throw new NotImplementedException("[GameManager] Fire event for resource type " + newCredit.Type + " is not implemented");
        }
        if (rEvent != null) rEvent(prevCredit, newCredit);
    }

    /// <summary>
    /// A new player starts with 2 gems, 0 stars, stage 1 and no games played. Coins keep their
    /// initial empty sack.
    /// </summary>
    void IDataClient.LoadDefaults()
    {
        mCredits[(int)CurrencyType.Gem].Gems = 2;
        Stars = 0;
        StageNumber = 1;
        mGamePlayed = 0;
    }

    void IDataClient.LoadData(Version serializationVersion, Dictionary<string, object> data)
    {
        // Coins are stored as a string through Number.Serialize, while the other values are stored
        // as plain ints. A missing key or a mismatched type throws.
        mCredits[(int)CurrencyType.Coin].Coins = Number.Deserialize(data["Coins"] as string);
        mCredits[(int)CurrencyType.Gem].Gems = (int)data["Gems"];
        Stars =  (int)data["Stars"];
        StageNumber = (int)data["Stage"];
        mGamePlayed = (int)data["GamePlayed"];
    }

    void IDataClient.SaveData(ref Dictionary<string, object> data)
    {
        data["Coins"] = Number.Serialize(mCredits[(int)CurrencyType.Coin].Coins);
        data["Gems"] = mCredits[(int)CurrencyType.Gem].Gems;
        data["Stars"] = Stars;
        data["Stage"] = StageNumber;
        data["GamePlayed"] = mGamePlayed;
    }

    void IDataClient.Startup()
    {
        // The count goes up once per startup, and SaveData writes it out later.
        mGamePlayed++;
    }
}
