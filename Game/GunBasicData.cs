/*
 * Holds a gun's shop entry and saved level, and prices its next step. Buying at level 0 costs the
 * base coin or gem price, and each later upgrade costs coins that grow geometrically with level.
 * Upgrade either hands off to an in-app purchase or pays and raises the level, which notifies
 * GunManager.
 */
using System;
using UnityEngine;

[Serializable]
public class GunBasicData
{
    public string Name;
    public GunType Type;

    public Sprite Icon;

    public bool BuyWithGem;
    public int GemCost;
    public bool BuyWithIAP;

    [Multiline]
    public string EnDescription;
    [Multiline]
    public string FaDescription;

    public Number GunBaseCost = 250;
    public Number GunBaseDPS = 15;
    public Number FirstUpgradeCost = 10;

    private int mLevel;

    public int Level { get { return mLevel; } }

    public bool Upgrade()
    {
        // In-app guns return false here; their level changes when the purchase is claimed.
        if (Level <= 0 && BuyWithIAP)
        {
            ShopManager.Instance.GetGunIAP(Type).Buy();
            return false;
        }

        if (Player.Pay(CostForUpgrade()))
        {
            ChangeLevel(Level + 1);
            return true;
        }
        return false;
    }

    public void ChangeLevel(int level, bool isInitializ = false)
    {
        mLevel = level;

        // Loading passes true, so restoring saved levels raises no upgrade events.
        if (!isInitializ)
            GunManager.GunUpgrade(Type);
    }

    public Currency CostForUpgrade()
    {
        if (Level <= 0)
        {
            if (BuyWithGem)
                return Currency.GemSack(GemCost);
            else
                return Currency.CoinSack(GunBaseCost);
        }
        else
        {
            // MG costs grow 7.5% per level and other guns 8.5%: with FirstUpgradeCost 10, an MG at
            // level 3 costs 10 × 1.075² ≈ 11.56.
            if(Type == GunType.MG)
                return Currency.CoinSack(Mathf.Pow(1.075f, Level - 1) * FirstUpgradeCost);
            else
                return Currency.CoinSack(Mathf.Pow(1.085f, Level - 1) * FirstUpgradeCost);
        }
    }

}
