/*
 * Holds a single amount of one currency type: coins as a Number, or gems as an int kept only in
 * SecureInt-encoded form and decoded on every read. The constructor used fixes the type, and the
 * coin and gem accessors, Covers, Add and Take each branch on it. Add and Take change the instance
 * in place and return it so calls can be chained, while Clone gives a separate instance.
 */
#region

using System;

#endregion

public class Currency {
    /// <summary>
    /// None is set only by the private constructor, which the None property uses; IsValid reports
    /// None as invalid and ToString throws for it.
    /// </summary>
    private CurrencyType mType;
    private Number mCoinAmount;
    /// <summary>
    /// Encoded value; read and write it through GemAmount only.
    /// </summary>
    private int mGemAmount;


    public CurrencyType Type {
        get {
            return mType;
        }
    }

    private int GemAmount {
        get {
            return SecureInt.Decrypt(mGemAmount);
        }

        set {
            mGemAmount = SecureInt.Encrypt(value);
        }
    }


    public Number Coins {
        get {
            CheckType(CurrencyType.Coin);
            return mCoinAmount;
        }

        set {
            CheckType(CurrencyType.Coin);
            mCoinAmount = value;
        }
    }

    public int Gems {
        get {
            CheckType(CurrencyType.Gem);
            return GemAmount;
        }

        set {
            CheckType(CurrencyType.Gem);
            GemAmount = value;
        }
    }


    /// <summary>
    /// Throws only when coin access is asked of a non-coin currency; gem access is not checked
    /// here, so Gems on a coin currency reads the gem field, which no coin path sets.
    /// </summary>
    private void CheckType(CurrencyType type) {
        if (type == CurrencyType.Coin && type != mType)
            throw new InvalidOperationException("[Currency] Type to access is not the same as type in the currency: " +
                                                type + "->" + mType);
    }

    private Currency() {
        mType = CurrencyType.None;
    }

    public Currency(CurrencyType type, Number amount) {
        if (type != CurrencyType.Coin)
            throw new InvalidOperationException("[Currency] Coin constructor is called for type: " + type);
        mType = CurrencyType.Coin;
        mCoinAmount = amount;
    }

    /// <summary>
    /// Accepts any non-coin type, including None, so Clone takes this path for every non-coin
    /// currency.
    /// </summary>
    public Currency(CurrencyType type, int amount) {
        if (type == CurrencyType.Coin) throw new InvalidOperationException("[Currency] Not-coin constructor is called for coin");
        mType = type;
        GemAmount = amount;
    }

    public static Currency CoinSack(Number coins) {
        return new Currency(CurrencyType.Coin, coins);
    }

    public static Currency GemSack(int gem) {
        return new Currency(CurrencyType.Gem, gem);
    }

    /// <summary>
    /// Coins must be above zero, and any other type needs a gem amount above zero, so zero or
    /// negative amounts are invalid.
    /// </summary>
    public bool IsValid {
        get {
            //Check if the currency is valid at all
            if (mType == CurrencyType.None) return false;

            //Each type can declare its own invalid conditions
            if (mType == CurrencyType.Coin) return mCoinAmount > 0;

            return GemAmount > 0;
        }
    }

    /// <summary>
    /// Mismatched types never cover each other whatever the amounts, so 10 gems does not cover 5
    /// coins.
    /// </summary>
    public bool Covers(Currency other) {
        if (mType != other.mType) return false;
        if (mType == CurrencyType.Coin) return mCoinAmount >= other.mCoinAmount;
        return GemAmount >= other.GemAmount;
    }

    public bool Covers(Number otherAmount) {
        if (mType != CurrencyType.Coin)
            throw new InvalidOperationException("[Number] Attempt to check a non-coin amount with a number");
        return mCoinAmount >= otherAmount;
    }

    //User integers to compare the amount with gems
    public bool Covers(int otherAmount) {
        // A coin currency compares its Number with the int, so this overload serves coins too,
        // unlike Covers(Number), which throws for gems.
        if (mType == CurrencyType.Coin) return mCoinAmount >= otherAmount;
        return GemAmount >= otherAmount;
    }

    public Currency Add(Number value) {
        if (mType != CurrencyType.Coin)
            throw new InvalidOperationException("[Currency] Currency is not of coin type: " + mType);
        mCoinAmount += value;
        return this;
    }

    /// <summary>
    /// Adds to the coins of a coin currency, else to the gems.
    /// </summary>
    public Currency Add(int value) {
        if (mType == CurrencyType.Coin) mCoinAmount += value;
        else GemAmount += value;
        return this;
    }

    /// <summary>
    /// Types must match exactly; adding a gem currency to a coin one throws rather than converting.
    /// </summary>
    public Currency Add(Currency value) {
        if (mType != value.mType)
            throw new InvalidOperationException("[Currency] Amount to add is not of self type: " + value.mType + "->" +
                                                mType);
        if (mType == CurrencyType.Coin)
            mCoinAmount += value.mCoinAmount;

        else GemAmount += value.GemAmount;

        return this;
    }

    /// <summary>
    /// Subtracts without checking Covers, so 3 gems minus 5 gems leaves -2.
    /// </summary>
    public Currency Take(Currency other) {
        if (mType != other.mType)
            throw new InvalidOperationException("[Currency] Can not take a another type of currency from this one: " +
                                                mType + "->" + other.mType);

        if (mType == CurrencyType.Coin)
            mCoinAmount -= other.mCoinAmount;
        else GemAmount -= other.GemAmount;

        return this;
    }

    /// <summary>
    /// Builds a new None instance on every read, so a change to one never shows in another.
    /// </summary>
    public static Currency None {
        get {
            return new Currency();
        }
    }

    /// <summary>
    /// Goes back through the public constructors, so the copy keeps the same type and amount; the
    /// coin copy receives the same Number value.
    /// </summary>
    public Currency Clone() {
        if (mType == CurrencyType.Coin) return new Currency(mType, mCoinAmount);
        return new Currency(mType, GemAmount);
    }

    /// <summary>
    /// Adds the comma only when lhs has text: Join("", "5 Gem") gives "5 Gem", and Join("3 Coin",
    /// "5 Gem") gives "3 Coin, 5 Gem".
    /// </summary>
    private string Join(string lhs, string rhs) {
        if (lhs.Length > 0) return lhs + ", " + rhs;
        return rhs;
    }

    /// <summary>
    /// Formats as amount then unit, such as 5 Gem; a None currency throws NotImplementedException.
    /// </summary>
    public override string ToString() {
        switch (mType) {
            case CurrencyType.Coin: return mCoinAmount + " Coin";
            case CurrencyType.Gem:  return GemAmount + " Gem";
            default:                throw new NotImplementedException("[Currency] Conversion to string is not supported for " + mType);
        }
    }
}
