/*
 * Names the ten perk kinds, which take values 0 to 9 in declaration order.
 */
using UnityEngine;
using UnityEngine.UI;

public enum PerksType
{
    FreezeEnemy,
    FireRateBoost,
    GoldBoost,
    PowerBoost,
    AtomeBomb,
    Health,
    AcidRain,
    AddShield,
    MisslesRush,
    Emp
}
