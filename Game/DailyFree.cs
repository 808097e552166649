/*
 * A serializable daily reward of one Type and Count that grants itself to the player on Claim,
 * then marks itself claimed, schedules a notification for the next day and raises the manager's
 * claimed event. Coin rewards scale with the current stage's gold, while loot box rewards create a
 * single box. State is set from saved data through SetData and read from the object when
 * DailyDealManager saves. Icon maps the type to a sprite for display.
 */
#region

using System;
using UnityEngine;

#endregion

[Serializable]
public class DailyFree {
    private DailyContentState mState = DailyContentState.Uncailmed;
    public int Count;
    public RewardType Type;

    /// <summary>
    /// Scales with the current stage, so the same gift is worth more later; Count 3 with StageGold
    /// 100 pays 300 coins.
    /// </summary>
    public Number CoinAmount {
        get {
            return Count * GameManager.Instance.CurrentStage.StageGold;
        }
    }

    public DailyContentState State {
        get {
            return mState;
        }

        set {
            mState = value;
        }
    }

    public void SetData(DailyContentState state) {
        mState = state;
    }

    /// <summary>
    /// Loot box rewards ignore Count and always create one box.
    /// </summary>
    public void Claim(Vector3 pos) {
        var count = Count;
        switch (Type) {
            case RewardType.Coin:
                // Coins use CoinAmount rather than Count, so the payout depends on the stage at
                // the moment of claiming.
                Player.AddCoin(Currency.CoinSack(CoinAmount), pos);
                break;
            case RewardType.Gem:
                Player.AddGem(Currency.GemSack(count), pos);
                break;
            case RewardType.Star:
                Player.AddStars(count, pos);
                break;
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
                // Energy is added as the raw Count, with no stage scaling.
                EnergyManager.Instance.AddEnergy(count);
                break;
            default: break;
        }

        // Marked claimed only after the reward has been granted.
        State = DailyContentState.Claimed;


        // English text is used only for En; every other language gets the non-English strings.
        var IsEnglist = Setting.Instance.CurrentLanguage == Language.En;

        // The delay rounds the seconds left until midnight up to whole minutes: 19800 s gives
        // (19800 + 59) / 60 = 330, and 61 s gives 2.
        NotificationManager.Instance.SendNotification(IsEnglist ? "Daily Deal" : "جایزه روزانه",
                                                      !IsEnglist
                                                          ? "جایزه روزانه شما حاضر است"
                                                          : "Your Daily Gift Is Ready"
                                                    , (DailyDealManager.Instance.RemainingTimeToNextDay() + 59) / 60);
        // Raised after State is set, so listeners already see the gift as Claimed.
        DailyDealManager.Instance.ADailyClaimed(this);
    }

    /// <summary>
    /// isLargeIcone only affects coin and gem sprites; any type not listed falls back to the plain
    /// coin image.
    /// </summary>
    public Sprite Icon(bool isLargeIcone) {
        switch (Type) {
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
            default: return RewardShowingManager.Instance.CoinImage;
        }
    }
}
