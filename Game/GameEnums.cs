/*
 * Collects general game enumerations: alerts and dialogs, alignment, currency, daily and loot box
 * states, game flow, gifts, graphics quality, language, loading, notifications, panels, scenes,
 * shop items and tutorial phases. GraphicQuality, Language and lootBoxType are marked
 * serializable.
 */
using System;

public enum AlertType
{
    Alert,
    Dialog
}

public enum AlignType
{
    Top,
    Bottom,
    Left,
    Right,
    none
}

public enum CurrencyType
{
    /// <summary>
    /// None is value 0, so an unset CurrencyType reads as no currency.
    /// </summary>
    None,
    Coin,
    Gem
}

public enum DailyContentState
{
    Claimed,
    Uncailmed
}

public enum DialogType
{
    Dialog,
    Question
}

public enum GameState
{
    Start,
    Play,
    ShowPerks,
    Win,
    Loss,
    Quit,
    Pause
}

public enum GiftType
{
    InstaElrobexGift,
    TelegramElrobexGift,
    RhinoGift,
    PixyGift,
    ShahreGhashang,
    WordMaze
}

[Serializable]
public enum GraphicQuality
{
    /// <summary>
    /// High is value 0, so a default GraphicQuality means High, and the number rises as quality
    /// falls.
    /// </summary>
    High,
    Medium,
    low
}

public enum IncomingType
{
    Chitler,
    AngrySoldier,
    SpeakSoldier
}

[Serializable]
public enum Language
{
    En,
    Fa
}

public enum LoadingType
{
    Loading,
    Conecting
}

public enum LootBoxState
{
    Opening,
    WaitForClick,
    Showing,
    Finish,
    Close
}

[Serializable]
public enum lootBoxType
{
    Common,
    Rare,
    Epic,
    Legendry
}

public enum NotificationType
{
    Unlock,
    Upgrade,
    ReadyToUnlock,
    GiftAlert,
    VideoAlert,
    None
}

public enum Panels
{
    Shop,
    Gadgets,
    Home,
    Guns,
    Perks
}

public enum Scenes
{
    Game,
    MainMenu,
    Login
}

public enum ShopContentType
{
    Coin,
    CommonBox,
    RareBox,
    EpicBox,
    LegendryBox
}

public enum TutrialPhase
{
    Welcome,
    Shooting,
    UpgradMG,
    GamePlayPerks
}
