/*
 * Purchase enumerations for product model, product type, stores and outcome. Myket is 0 in
 * MarketType but 2 in Markets.
 */
using System;

public enum IAPModel
{
    GemPack,
    Gun,
    Special,
    Test
}

public enum IAPType
{
    Consumable,
    Subscription
}

public enum MarketType
{
    Myket,
    GooglePlay
}

[Serializable]
public enum Markets
{
    CafeBazaar,
    GooglePlay,
    Myket,
    IranApps,
    Charkhooneh,
    SibApp,
    AppStore
}

public enum PurchaseState
{
    Purchased,
    Canceled,
    Refunded
}
