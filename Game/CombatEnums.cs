/*
 * Defines the combat enumerations: how guns aim, what hits inflict, how bullets behave, and the
 * states of characters, enemies, perks and crates. Enemies are typed by armour, attack style,
 * spawn method, movement and what they can attack, and upgrade, widget and terrain kinds sit here
 * too. AimingType, EnemyArmorType, EnemyType, UpgradeType and WidgetType are marked serializable.
 */
using System;

[Serializable]
public enum AimingType
{
    Manual,
    Automatic,
    LockToTarget,
    FreeAim,
    AutomaticAndLock
}

public enum AttackEffect
{
    Nothing,
    Bash,
    Emp,
    Poison,
    Freeze
}

public enum BulletType
{
    Normal,
    HitSeek,
    PassedEnemy,
    Induction,
    Wave,
    MainGun
}

public enum CharacterState
{
    Rest,
    Shooting,
    Perk
}

[Serializable]
public enum EnemyArmorType
{
    /// <summary>
    /// Values are 1, 2, 3 and 10 instead of counting up from 0. A default value of 0 names no
    /// armour class, and Boss stands apart from the other three.
    /// </summary>
    wick = 1,
    Normal = 2,
    Heavy = 3,
    Boss = 10
}

public enum EnemyAttackType
{
    RocketLuncher,
    Gunner,
    Demolotion,
    Bomber,
    Boss,
    Mixed
}

public enum EnemyInitializeType
{
    Normal,
    Parachute
}

public enum EnemyMovementType
{
    Arial,
    Grounded
}

public enum EnemyState
{
    Move,
    AttackTobase,
    Killed,
    Died,
    BackInPool,
    Stop
}

[Serializable]
public enum EnemyType
{
    jeep,
    ArmoredCar,
    BattleShip,
    BomberPlane,
    FastBoat,
    HoverCraft,
    OldFighter,
    Tank,
    UFO,
    Walking_UFO,
    Zeplins,
    AirRobot,
    Big_UFO,
    Chinook,
    KingTank,
    LandRobot,
    Navy,
    HeliCopter,
    ArmouredCarrier,
    Jetpack
}

public enum EnemyTypeCanAttack
{
    Land,
    Air,
    Both
}

public enum GunType
{
    MG,
    AcidGun,
    FreezeGun,
    WaveGun,
    TeslaTower,
    EMPGun,
    BashBoltTower,
    HandOfCyborg,
    HomingMissleRight,
    HomingMissleLeft,
    Sniper,
    MiniGunner,
    /// <summary>
    /// None sits in the middle at value 12, so Cannon through AntiAircraft take 13 to 18.
    /// </summary>
    None,
    Cannon,
    GatlingGun,
    Bazooka,
    Grenadelauncher,
    LaserGun,
    AntiAircraft
}

public enum PerkState
{
    DeActivated,
    Activated
}

public enum TerrainType
{
    Land,
    Water,
    Space
}

[Serializable]
public enum UpgradeType
{
    Damage,
    BaseHealth,
    PowerBoostPerk,
    FireRateBoostPerk,
    FreezeEnemyPerk,
    GoldBoostPerk,
    AtomicBombPerk
}

[Serializable]
public enum WidgetType
{
    BaseSheild,
    CoinMultiplier,
    BaseRegenration,
    AllDamage,
    Health,
    None,
    Energy,
    StarBoost,
    SpeedReduction,
    OfflineCoin
}

public enum CrateState
{
    Drop,
    Collect,
    Wait
}
