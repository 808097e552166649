/*
 * Sets out the terms used by ad code: which platform a setup targets, which provider serves ads,
 * and what a show or load attempt returned. It also covers the zone being filled, banner sizes,
 * the state of a gift offer, token check results and reward kinds. BannerType is the only one here
 * that is marked serializable or given explicit values.
 */
using System;

public enum AdPlatform
{
    BothAndroidAndIOS,
    AndroidOnly,
    IOSOnly,
    Editor
}

public enum AdProviders
{
    Dummy,
    Tapsell,
    SabaSell,
    RikaAd,
    Tapligh,
    TapsellPlus
}

public enum AdResult
{
    NO_INTERNET_ACSSES,
    BAD_TOKEN_USED,
    NO_AD_READY,
    INTERNAL_ERROR,
    TOKEN_EXPIRED,
    AD_CLICKED,
    AD_IMAGE_CLOSED,
    AD_VIDEO_CLOSED_AFTER_FULL_VIEW,
    AD_VIDEO_CLOSED_ON_VIEW,
    SKIP_AND_CLICKED,
    SKIP_AND_CLOSED
}

public enum AdZoneType
{
    FreeGem,
    Interstitial,
    DoubleCoin,
    GameNativeBanner,
    MenuNativeBanner,
    LastChance,
    GetEnergy
}

[Serializable]
public enum BannerType
{
    /// <summary>
    /// Values start at 1, so a default BannerType is 0 and matches no banner size.
    /// </summary>
    BANNER_320x50 = 1,
    BANNER_320x100 = 2,
    BANNER_250x250 = 3,
    BANNER_300x250 = 4,
    BANNER_468x60 = 5,
    BANNER_728x90 = 6
}

public enum GiftAdState
{
    Available,
    WaitForNext,
    NoAd,
    Unavailable
}

public enum LoadErrorStatus
{
    NO_INTERNET_ACCSSES,
    APP_NOT_FOUND,
    AD_UNIT_DISABLED,
    AD_UNIT_NOT_FOUND,
    AD_UNIT_NOT_READY,
    INTERNAL_ERROR,
    NO_AD_READY
}

public enum TokenResult
{
    TOKEN_NOT_FOUND,
    TOKEN_EXPIRED,
    NOT_USED,
    SUCCESS,
    INTERNAL_ERROR
}

public enum RewardType
{
    Coin,
    Gem,
    HealthPack,
    AtomicBomb,
    CoinMultiplier,
    FreezeEnemy,
    FirerateBoost,
    DamageBoost,
    Star,
    CommonLoot,
    RareLoot,
    EpicLoot,
    LegendryLoot,
    Energy
}
