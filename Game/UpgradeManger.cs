/*
 * Owns the inspector array of UpgradeData, looks entries up by upgrade type or perk type,
 * broadcasts upgrades, and persists levels through IDataClient. Instance is set in Awake, and the
 * static helpers read it, so they work only after that. Levels are saved as one entry per type,
 * keyed by the type's name; loading reads the same keys back, and defaults set every upgrade to
 * level 1. A successful coin upgrade ends in CheckForReward, which charges the perk that matches
 * the upgrade.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
public class UpgradeManger : MonoBehaviour, IDataClient
{
    private static UpgradeManger mInstance;
    public static UpgradeManger Instance { get { return mInstance; } }
    public UpgradeData[] Upgrades;
    private Dictionary<PerksType, UpgradeType> mPerkUpgrade;

    public delegate void UpgradeCallBack(UpgradeType type);
    public UpgradeManger()
    {
        // Maps five perk types to their upgrades; any other perk type passed to DataOfPerkUpgrade
        // throws KeyNotFoundException.
        mPerkUpgrade = new Dictionary<PerksType, UpgradeType>
        {
            {PerksType.AtomeBomb,UpgradeType.AtomicBombPerk},
            {PerksType.FireRateBoost,UpgradeType.FireRateBoostPerk},
            {PerksType.FreezeEnemy,UpgradeType.FreezeEnemyPerk},
            {PerksType.GoldBoost,UpgradeType.GoldBoostPerk},
            {PerksType.PowerBoost,UpgradeType.PowerBoostPerk}
        };
    }

    private void Awake()
    {
        mInstance = this;
    }
    public event UpgradeCallBack OnItemUpgraded;

    public static UpgradeData DataOfUpgrade(UpgradeType type)
    {

        // Returns null when no entry has this type; with duplicates, the first entry wins.
        return Instance.Upgrades.FirstOrDefault(upgrade => upgrade.Type == type);
    }
    public static void UpgradeItem(UpgradeType type)
    {
        // The handler is copied to a local so that an unsubscription between the null check and
        // the call cannot leave it null.
        var handler = Instance.OnItemUpgraded;
        if (handler != null)
            handler(type);
    }
    public void CheckForReward(UpgradeType type)
    {
        switch (type)
        {
            // Damage and BaseHealth upgrades charge no perk.
            case UpgradeType.Damage:
            case UpgradeType.BaseHealth:
                break;
            case UpgradeType.PowerBoostPerk:
                PerkManager.GetPerk(PerksType.PowerBoost).Charge();
                break;
            case UpgradeType.FireRateBoostPerk:
                PerkManager.GetPerk(PerksType.FireRateBoost).Charge();
                break;
            case UpgradeType.FreezeEnemyPerk:
                PerkManager.GetPerk(PerksType.FreezeEnemy).Charge();
                break;
            case UpgradeType.GoldBoostPerk:
                PerkManager.GetPerk(PerksType.GoldBoost).Charge();
                break;
            case UpgradeType.AtomicBombPerk:
                PerkManager.GetPerk(PerksType.AtomeBomb).Charge();
                break;

            default:
                break;
        }

    }
    public static UpgradeData DataOfPerkUpgrade(PerksType perk)
    {
        return DataOfUpgrade(Instance.mPerkUpgrade[perk]);
    }
    void IDataClient.LoadDefaults()
    {
        foreach (var item in Upgrades)
        {
            // Each call also fires OnItemUpgraded, once per upgrade.
            item.Upgrade(1);
        }
    }

    void IDataClient.LoadData(Version serializationVersion, Dictionary<string, object> data)
    {
        foreach (var item in Upgrades)
        {
            // The key must exist, or the lookup throws, and the value must be a boxed int for this
            // unboxing cast to succeed.
            item.Upgrade((int)data[item.Type.ToString()]);
        }

    }

    void IDataClient.SaveData(ref Dictionary<string, object> data)
    {
        foreach (var item in Upgrades)
        {
            // Stores the decoded level, which LoadData passes back to Upgrade.
            data[item.Type.ToString()] = item.Level;

        }

    }

    void IDataClient.Startup()
    {

    }
}

public static class UpgradeDataExtention
{
    #region Name
    static Dictionary<UpgradeType, string> NameFa = new Dictionary<UpgradeType, string>()
    {
        {UpgradeType.Damage,"قدرت تفنگ ها"},
        {UpgradeType.BaseHealth,"سلامت مقر"},
        {UpgradeType.AtomicBombPerk,"قدرت دهنده بمبراتم"},
        {UpgradeType.FireRateBoostPerk,"قدرت دهنده نرخ آتش"},
        {UpgradeType.FreezeEnemyPerk,"قدرت دهنده فریز دشمنان"},
        {UpgradeType.GoldBoostPerk,"قدرت دهنده افزایش سکه "},
        {UpgradeType.PowerBoostPerk,"قدرت دهنده تفنگ ها"},

    };
    static Dictionary<UpgradeType, string> NameEn = new Dictionary<UpgradeType, string>()
    {
        {UpgradeType.Damage,"All Gun Damage"},
        {UpgradeType.BaseHealth,"Base Hitpoint"},
        {UpgradeType.AtomicBombPerk,"Atomic Bomb Booster"},
        {UpgradeType.FireRateBoostPerk,"Fire Rate Booster"},
        {UpgradeType.FreezeEnemyPerk,"Freez Booster"},
        {UpgradeType.GoldBoostPerk,"More Gold Booster"},
        {UpgradeType.PowerBoostPerk,"More Damage Booster"},

    };
    /// <summary>
    /// Picks the Farsi table when the current language is Fa and English otherwise; a type missing
    /// from the table throws KeyNotFoundException.
    /// </summary>
    public static string Name(this UpgradeType self)
    {
        if (Setting.Instance.CurrentLanguage == Language.Fa)
            return NameFa[self];
        return NameEn[self];
    }
    #endregion
}
