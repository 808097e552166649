/*
 * One coin-bought upgrade whose level is kept through SecureInt. The cost of the next level
 * depends on the type and grows with the level; a successful purchase raises the level, broadcasts
 * the upgrade through UpgradeManger, and at some levels charges a perk.
 */
using UnityEngine;
[System.Serializable]
public class UpgradeData
{
    public UpgradeType Type;
    public Sprite IconeSprite;
    [Multiline]
    public string DescriptionEn;
    [Multiline]
    public string DescriptionFa;
    private int mLevel = SecureInt.Zero;

    public int Level
    {
        get
        {
            return SecureInt.Decrypt(mLevel);

        }
    }
    public Number CostForNextUpgrade()
    {
        switch (Type)
        {
            case UpgradeType.Damage:
                // Cubic cost: level 1 costs 0 + 60 = 60, and level 3 costs 8 + 60 = 68.
                return Mathf.Pow(Level - 1, 3) + 60;
            case UpgradeType.BaseHealth:
                // Exponential cost: level 2 gives 1.44 × 60 = 86.4, rounded to 86.
                return Mathf.Round(Mathf.Pow(1.2f, Level) * 60);
            case UpgradeType.PowerBoostPerk:
                return Mathf.Round(70 * Mathf.Pow(1.08f, Level));
            case UpgradeType.FireRateBoostPerk:
                return Mathf.Round(60 * Mathf.Pow(1.075f, Level));
            case UpgradeType.FreezeEnemyPerk:
                return Mathf.Round(70 * Mathf.Pow(1.09f, Level));
            case UpgradeType.GoldBoostPerk:
                return Mathf.Round(80 * Mathf.Pow(1.075f, Level));
            case UpgradeType.AtomicBombPerk:
                return Mathf.Round(68 * Mathf.Pow(1.075f, Level));
            default:
                return Mathf.Round(60 * Mathf.Pow(1.075f, Level));
        }
    }

    /// <summary>
    /// Only checks affordability; nothing is spent.
    /// </summary>
    public bool CheckForUpgrade()
    {
        return Player.Coins.Covers(Currency.CoinSack(CostForNextUpgrade()));
    }
    public bool UpgradeWithCoin()
    {

        // Payment comes first, and the level rises only if it succeeds.
        if (Player.Pay(Currency.CoinSack(CostForNextUpgrade())))
        {
            Upgrade(Level + 1);
            SoundManager.PlayUpgrad();
            // Reaching level 6, 11, 16 and so on triggers a perk charge for this upgrade's type.
            if (Level % 5 == 1)
            {
                UpgradeManger.Instance.CheckForReward(Type);
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// amount is the new level, not an increment; every call also raises OnItemUpgraded through
    /// UpgradeManger.
    /// </summary>
    public void Upgrade(int amount)
    {
        mLevel = SecureInt.Decrypt(amount);
        UpgradeManger.UpgradeItem(Type);
    }
}
