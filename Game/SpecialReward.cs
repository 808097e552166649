/*
 * Serializable reward entry, made of a type and a count, used by special offers. Claim grants it
 * to the player and Icon picks the sprite used to show it. Coins are the only type scaled by the
 * current stage's gold.
 */
using System;
using UnityEngine;

[Serializable]
public class SpecialReward
{
    public int Count;
    public RewardType Type;

    /// <summary>
    /// Worked out on each read from the stage that is current at that moment; Count 3 with
    /// StageGold 100 gives 300.
    /// </summary>
    public Number CoinAmount => Count * GameManager.Instance.CurrentStage.StageGold;

    public SpecialReward(RewardType type, int amount)
    {
        Count = amount;
        Type = type;
    }

    public void Claim()
    {
        int amount = Count;
        switch (Type)
        {
            case RewardType.Coin:
                Player.AddCredit(Currency.CoinSack(CoinAmount));
                break;
            case RewardType.Gem:
                // Gems, stars and energy use Count as it is.
                Player.AddCredit(Currency.GemSack(amount));
                break;
            case RewardType.Star:
                Player.AddStars(amount);
                break;
            // Each loot type creates exactly one box, whatever Count is.
            case RewardType.CommonLoot:
                LootBoxManager.Instance.CreateNew(lootBoxType.Common);
                break;
            case RewardType.RareLoot:
                LootBoxManager.Instance.CreateNew(lootBoxType.Rare);
                break;
            case RewardType.EpicLoot:
                LootBoxManager.Instance.CreateNew(lootBoxType.Epic);
                break;
            case RewardType.LegendryLoot:
                LootBoxManager.Instance.CreateNew(lootBoxType.Legendry);
                break;
            case RewardType.Energy:
                EnergyManager.Instance.AddEnergy(amount);
                break;
        }
    }

    /// <summary>
    /// isLargeIcone only changes the sprite for coins and gems. Stars, loot boxes and energy each
    /// have one sprite, and any type without a case falls back to CoinImage.
    /// </summary>
    public Sprite Icon(bool isLargeIcone)
    {
        switch (Type)
        {
            case RewardType.Coin:
                return isLargeIcone ? RewardShowingManager.Instance.LargeCoimAmount : RewardShowingManager.Instance.SecondCoinImage;
            case RewardType.Gem:
                return isLargeIcone ? RewardShowingManager.Instance.LargeGemAmount : RewardShowingManager.Instance.GemImage;
            case RewardType.Star:
                return RewardShowingManager.Instance.StarImage;
            case RewardType.CommonLoot:
                return LootBoxManager.Instance.LootBoxIcon(lootBoxType.Common);
            case RewardType.RareLoot:
                return LootBoxManager.Instance.LootBoxIcon(lootBoxType.Rare);
            case RewardType.EpicLoot:
                return LootBoxManager.Instance.LootBoxIcon(lootBoxType.Epic);
            case RewardType.LegendryLoot:
                return LootBoxManager.Instance.LootBoxIcon(lootBoxType.Legendry);
            case RewardType.Energy:
                return RewardShowingManager.Instance.Energy;
        }

        return RewardShowingManager.Instance.CoinImage;
    }
}
