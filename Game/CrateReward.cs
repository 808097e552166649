/*
 * Holds one reward type and applies it when a crate is claimed. Coin and gem rewards are shown
 * from the crate's screen position, a health pack repairs the base by 50 percent, and the other
 * types add one charge to the matching perk.
 */
using UnityEngine;

public class CrateReward
{
    RewardType mRewardType;
    /// <summary>
    /// Returns itself so creating the reward and setting its type fit in one expression.
    /// </summary>
    public CrateReward Reward(RewardType type) {
        mRewardType = type;
        return this;
    }
    public void Claim(Vector3 position) {
        switch (mRewardType) {
            case RewardType.Coin:
                GamePlayManager.Instance.AddCoin(GameManager.Instance.CurrentStage.StageGold / 40, GunManager.Instance.GunCamera.WorldToScreenPoint(position)); break; 
            case RewardType.Gem: Player.AddGem(Currency.GemSack(1), GunManager.Instance.GunCamera.WorldToScreenPoint(position)); break; 
            case RewardType.HealthPack: GamePlayManager.BaseRepairPrecent(50, true); break;
            case RewardType.AtomicBomb: PerkManager.GetPerk(PerksType.AtomeBomb).Charge(1, false); break; 
            case RewardType.CoinMultiplier: PerkManager.GetPerk(PerksType.GoldBoost).Charge(1, false); break; 
            case RewardType.FreezeEnemy: PerkManager.GetPerk(PerksType.FreezeEnemy).Charge(1, false); break; 
            case RewardType.FirerateBoost: PerkManager.GetPerk(PerksType.FireRateBoost).Charge(1, false); break; 
            case RewardType.DamageBoost: PerkManager.GetPerk(PerksType.PowerBoost).Charge(1, false); break; 
        }
    }
}
