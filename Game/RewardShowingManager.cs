/*
 * Gathers reward events from the shop, gift, daily deal, widget, achievement, gameplay and perk
 * managers and turns each into one static OnRewardShowCallBack event that carries a sprite, a
 * Number amount and an int amount. Start subscribes the handlers and OnDestroy removes the same
 * set, so the events stop calling a destroyed instance. The handlers all lead into ShowReward.
 * GetRewardImage turns a RewardType into a sprite and reads the inspector sprites through the
 * static Instance, so an instance must have woken first.
 */
using UnityEngine;

/// <summary>
/// Turns claim and purchase events from other managers into one reward pop-up event; it only
/// reports rewards and never grants them.
/// </summary>
public class RewardShowingManager : MonoBehaviour
{

    static RewardShowingManager mInstance;


    public Sprite CoinImage;
    public Sprite GemImage;
    public Sprite StarImage;
    public Sprite BaseRepair;
    public Sprite SecondCoinImage;
    /// <summary>
    /// Used for offline gold rather than CoinImage.
    /// </summary>
    public Sprite LargeCoimAmount;
    public Sprite LargeGemAmount;
    public Sprite Energy;



    /// <summary>
    /// Set in Awake, so it is only reliable from Start onward; the last instance to wake wins.
    /// </summary>
    public static RewardShowingManager Instance => mInstance;

    private void Awake()
    {
        mInstance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        ShopManager.OnIAPClaimed += OnInAppPurcheseBuy;
        ShopManager.OnShopItemPurchesed += OnShopItemPurchesed;
        // Unlike the other handlers, this one joins an instance event, so PerkManager.Instance
        // must already be set when this Start runs.
        PerkManager.Instance.OnCharged += OnPerkCharged;
        GamePlayManager.OnBaseHealed += OnBaseHealed;
        GiftManager.OnGiftClaimed += OnGiftClaimed;
        DailyDealManager.OnDailyFreeClaimed += OnDailyDealClaimed;
        DailyDealManager.OnDailyOfferDealClaimed += OnDailyOfferDealClaimed;
        WidgetManager.OnOfflineGoldCalmed += OnOfflineGoldCalmed;
        AchivmentManager.OnAchivementClaimed += ONAchivementClaimed;
    }

    private void OnDestroy()
    {
        ShopManager.OnIAPClaimed -= OnInAppPurcheseBuy;
        ShopManager.OnShopItemPurchesed -= OnShopItemPurchesed;
        PerkManager.Instance.OnCharged -= OnPerkCharged;
        GamePlayManager.OnBaseHealed -= OnBaseHealed;
        GiftManager.OnGiftClaimed -= OnGiftClaimed;
        DailyDealManager.OnDailyFreeClaimed -= OnDailyDealClaimed;
        DailyDealManager.OnDailyOfferDealClaimed -= OnDailyOfferDealClaimed;
        WidgetManager.OnOfflineGoldCalmed -= OnOfflineGoldCalmed;
        AchivmentManager.OnAchivementClaimed -= ONAchivementClaimed;
    }

    void ONAchivementClaimed(Achivment achivment, AchivmentPhase phase)
    {
        // Achievements always show the gem sprite, with the phase amount in the Number slot and
        // intAmount left at 0.
        ShowReward(GemImage, phase.RewardAmount);
    }

    void OnOfflineGoldCalmed(Number amount)
    {
        ShowReward(LargeCoimAmount, amount);
    }

    void OnDailyOfferDealClaimed(DailyOffer offer)
    {
        // Daily offers go through the shop path, so only coin-type offers produce a pop-up.
        OnShopItemPurchesed(offer.ShopItem);
    }

    void OnDailyDealClaimed(DailyFree daily)
    {
        // Coin rewards put their amount in the Number slot, while gem, star and energy counts go
        // in intAmount with a zero Number. Any other reward type shows nothing.
        switch (daily.Type)
        {
            case RewardType.Coin:
                ShowReward(GetRewardImage(daily.Type),daily.CoinAmount);
                break;
            case RewardType.Gem:
                ShowReward(GetRewardImage(daily.Type),0,daily.Count);
                break;
            case RewardType.Star:
                ShowReward(GetRewardImage(daily.Type),0,daily.Count);
                break;
            case RewardType.Energy:
                ShowReward(GetRewardImage(daily.Type), 0, daily.Count);
                break;
        }
    }

    void OnGiftClaimed(GiftType type,int gemAmount)
    {
        // The gift type is ignored, and the gem count always goes in the int slot.
        ShowReward(GemImage,0, gemAmount);
    }

    void OnShopItemPurchesed(ShopContent content)
    {
        if (content.type == ShopContentType.Coin)
        {
            // The shown amount is recomputed from the current stage, e.g. multiplier 5 with stage
            // gold 200 shows 1000.
            ShowReward(CoinImage, content.CoinMultiplier* GameManager.Instance.CurrentStage.StageGold);
        }
    }

    void OnInAppPurcheseBuy(IAP iap)
    {
        if (iap.ModelOfIAP == IAPModel.GemPack)
        {
            // Throws if no gem pack has this key, since GetGemPackWithKey returns null then.
            ShowReward(GemImage, 0 ,ShopManager.Instance.GetGemPackWithKey(iap.Key).GetRewardAmount());
        }
    }


    void OnBaseHealed(Number healAmount,bool IsHealtPack)
    {
        // Heals that don't come from a health pack produce no pop-up.
        if (IsHealtPack)
        {
            ShowReward(BaseRepair, healAmount);
        }
    }

    /// <summary>
    /// Listeners get two amount slots. The handlers here fill NumberAmount for coins, heals and
    /// achievement amounts and intAmount for counts, leaving the other at zero.
    /// </summary>
    public delegate void RewardShowCallBack(Sprite Image  , Number NumberAmount ,int intAmount = 0  ); 
    public static event RewardShowCallBack OnRewardShowCallBack;

    void OnPerkCharged(Perk perk)
    {
        // A charged perk shows its own sprite with a count of one.
        ShowReward(perk.PerkSprite,0,1);
    }

    public void ShowReward(Sprite Image , Number NumberAmount, int intAmount = 0)
    {
        // With no subscribers nothing happens, and no player state changes here in either case.
        OnRewardShowCallBack?.Invoke(Image, NumberAmount ,intAmount);
    }

    public static Sprite GetRewardImage(RewardType type)
    {
        switch (type)
        {
            case RewardType.Coin:
                return Instance.CoinImage;
            case RewardType.Gem:
                return Instance.GemImage;
            case RewardType.HealthPack:
                return Instance.BaseRepair;
            case RewardType.AtomicBomb:
                // Perk sprites come from PerkManager.GetPerk with the matching PerksType, for
                // example CoinMultiplier maps to GoldBoost and DamageBoost to PowerBoost.
                return PerkManager.GetPerk(PerksType.AtomeBomb).PerkSprite;
            case RewardType.CoinMultiplier:
                return PerkManager.GetPerk(PerksType.GoldBoost).PerkSprite;
            case RewardType.FreezeEnemy:
                return PerkManager.GetPerk(PerksType.FreezeEnemy).PerkSprite;
            case RewardType.FirerateBoost:
                return PerkManager.GetPerk(PerksType.FireRateBoost).PerkSprite;
            case RewardType.DamageBoost:
                return PerkManager.GetPerk(PerksType.PowerBoost).PerkSprite;
            case RewardType.Star:
                return Instance.StarImage;
            case RewardType.CommonLoot:
                // Loot box rewards take their icon from LootBoxManager.Instance, so that manager
                // must exist when these cases are hit.
                return LootBoxManager.Instance.LootBoxIcon(lootBoxType.Common);
            case RewardType.RareLoot:
                return LootBoxManager.Instance.LootBoxIcon(lootBoxType.Rare);
            case RewardType.EpicLoot:
                return LootBoxManager.Instance.LootBoxIcon(lootBoxType.Epic);
            case RewardType.LegendryLoot:
                return LootBoxManager.Instance.LootBoxIcon(lootBoxType.Legendry);
            case RewardType.Energy:
                return Instance.Energy;
        }

        // Any unlisted reward type falls back to the coin sprite.
        return Instance.CoinImage;

    }

}
