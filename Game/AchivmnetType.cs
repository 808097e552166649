/*
 * Lists the kinds of progress that achievements count, such as kills by enemy kind, item use,
 * stages, coins and loot box openings. It is marked serializable, and members are numbered from 0
 * in declaration order.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public enum AchivmnetType
{
    KillEnemies,
    KillBosses,
    KillArmoredCar,
    Killjeep,
    KillBattleShip,
    GunUpgrades,
    PassStage,
    GunUnlock,
    GetCoin,
    FreezeEnemyUse,
    AtomicBombUse,
    CoinMultiplierUse,
    DamgeBoostUse,
    FireRateBoostUse,
    ReachLevel,
    GetGadgets,
    OpenLootBoxes,
    OpenCommonLootBoxes,
    OpenRareLootBoxeses,
    OpenEpicLootBoxeses,
    OpenLegendryLootBoxeses,
    PerkUsed,
    /// <summary>
    /// These kill entries come after PerkUsed, so they take values 22 to 30 and leave every earlier
    /// member's number unchanged.
    /// </summary>
    KillBomberPlane,
    KillFastBoat,
    KillHoverCraft,
    KillOldFighter,
    KillTank,
    KillUFO,
    KillWalkingUFO,
    KillZepline,
    KillHelicopter
}
