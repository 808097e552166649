/*
 * Tracks a widget's level and card count through SecureInt, works out the cards and coins needed
 * for the next level, and tells WidgetManager whenever the level changes. Upgarde needs enough
 * cards first and coins second; success uses up the needed cards and raises the level by one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class WidgetData
{
    public string name;
    public WidgetType Type;
    public Sprite Image;
    [Multiline]
    public string EnDescription;
    [Multiline]
    public string FaDescription;
    public int MaxLevel;
    #region PrivateRegion
    private int mLevelEncription = SecureInt.Zero;
    private int mCardNumber = SecureInt.Zero;
    /// <summary>
    /// Back-reference assigned by Widget when the game starts.
    /// </summary>
    private Widget mWidgetOfData;
    private bool mIsInDeck;
    #endregion
    public Widget WidgetOfData { get { return mWidgetOfData; } }
    public bool IsInDeck { get { return mIsInDeck; } }
    public int Level
    {
        get
        {
            return SecureInt.Decrypt(mLevelEncription);

        }
        set
        {
            mLevelEncription = SecureInt.Encrypt(value);
        }
    }
    public bool isMaxLevel { get { return Level >= MaxLevel; } }
    public string Name { get { return Type.Name(); } }
    /// <summary>
    /// Cards required for the max level minus cards held: MaxLevel 5 needs 12, so holding 4 leaves
    /// 8.
    /// </summary>
    public int CardCanPick { get { return CardRequireForLevel(MaxLevel) - CardNumber; } }
    public int CardNumber { get { return SecureInt.Decrypt(mCardNumber); } }
    public bool UpgradeCardAvalable { get { return CardNumber >= CardForNextLevel(); } }
    /// <summary>
    /// Three cards per level above 1, with a floor of 1: level 1 needs 1, level 2 needs 3, and
    /// level 5 needs 12.
    /// </summary>
    private int CardRequireForLevel(int level)
    {
        return Mathf.Max(1, (level - 1) * 2 + (level - 1));
    }
    public void AddCards(int amount)
    {
        SetCard(amount + CardNumber);
    }
    public void SetCard(int amount)
    {
        mCardNumber = SecureInt.Encrypt(amount);
    }
    public bool Upgarde()
    {
        // Cards are checked before any payment, so no coins are taken when cards are short.
        if (!UpgradeCardAvalable)
        {
            Alert.Show("Not Enough Cards", "کارت شما کم است", AlertType.Dialog);
            return false;
        }
        // The price is that of the level being bought, Level + 1.
        if (Player.Pay(Currency.CoinSack(CostOfUpgrade(Level + 1))))
        {
            UpgaradeToNextLevel();
            return true;
        }
        return false;
    }
    public void UpgaradeToNextLevel()
    {
        // Subtracts the next level's card requirement, clamped at zero: holding 4 and needing 3
        // leaves 1.
        SetCard(Mathf.Max(0, CardNumber - CardForNextLevel()));
        Analytics.SetDesignEvent(Type + "_Upgrade");
        SetLevel(Level + 1);
    }
    public void SetLevel(int level, bool isInitialize = false)
    {
        // The level is stored before WidgetManager is told, so listeners read the new value.
        Level = level;
        WidgetManager.Instance.WidgetLevelChange(this, isInitialize);
    }
    public Number CostOfUpgrade(int level)
    {
        // Works out to 5 × (4 × level − 3): level 2 costs 25, and level 3 costs 45.
        return 5 * ((level - 1) * 3 + level);
    }
    public int CardForNextLevel()
    {
        return CardRequireForLevel(Level + 1);
    }
    public void SetOrNotSetToDeck(bool isInDeck)
    {
        mIsInDeck = isInDeck;
    }
    public void SetWidget(Widget widget)
    {
        mWidgetOfData = widget;
    }
}

public static class WidgetDataExtention
{
    #region Name
    static Dictionary<WidgetType, string> NameEn = new Dictionary<WidgetType, string>()
    {
        { WidgetType.BaseSheild ,"BASE SHEILD"},
        { WidgetType.CoinMultiplier,"COIN MULTIPLIER"},
        { WidgetType.None,"NONE"},
        { WidgetType.BaseRegenration,"BASE REGENRATION"},
        { WidgetType.AllDamage,"HAND OF POWER"},
        { WidgetType.Health,"MORE HEALTH"},
        { WidgetType.Energy,"MORE ENERGY"},
        { WidgetType.StarBoost,"MORE STARS"},
        { WidgetType.SpeedReduction,"SLOW ENEMY"},
        { WidgetType.OfflineCoin,"OFFLINE COIN"}
    };
    static Dictionary<WidgetType, string> NameFA = new Dictionary<WidgetType, string>()
    {
        { WidgetType.BaseSheild ,"سپر دفاعی"},
        { WidgetType.CoinMultiplier,"افزاینده سکه"},
        { WidgetType.None,"هیچ"},
        { WidgetType.BaseRegenration,"تعمیر مقر"},
        { WidgetType.AllDamage,"دست قدرت"},
        { WidgetType.Health,"افزایش سلامت مقر"},
        { WidgetType.Energy,"افزایش انرژي"},
        { WidgetType.StarBoost,"افزایش ستاره"},
        { WidgetType.SpeedReduction,"کاهش سرعت دشمنان"},
        { WidgetType.OfflineCoin,"سکه خارج بازي"}
    };

    /// <summary>
    /// Picks the Farsi table when the current language is Fa and English otherwise; a type missing
    /// from the table throws KeyNotFoundException.
    /// </summary>
    public static string Name(this WidgetType self)
    {
        if (Setting.Instance.CurrentLanguage == Language.Fa)
            return NameFA[self];
        return NameEn[self];
    }
    #endregion
}
