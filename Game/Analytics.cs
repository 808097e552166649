/*
 * Forwards game, shop, ad and perk events to GameAnalytics and AppMetrica. Start initializes
 * GameAnalytics and subscribes one handler per game event. Most handlers build a name and pass it
 * to SetDesignEvent, which reports it to both services. Progression, resource and business events
 * go to GameAnalytics directly, and revenue is also sent to AppMetrica.
 */
using UnityEngine;
using GameAnalyticsSDK;
using System;

public class Analytics : MonoBehaviour
{
    void Start()
    {
        GameAnalytics.Initialize();
        ShopManager.OnIAPRequest += OnIapRequested;
        ShopManager.OnIAPClaimed += ShopData_OnInAppPurcheseBuy;
        Player.OnGemChanged += Player_OnGemChanged;
        // PerkManager.Instance must already exist when Start runs, or these subscriptions throw.
        PerkManager.Instance.OnActivated += OnActivated;
        PerkManager.Instance.OnCharged += OnCharged;
        PerkManager.Instance.OnUpgraded += OnUpgraded;

        GameManager.OnScensChanged += OnScensChanged;
        ShopManager.OnShopItemPurchesed += OnShopItemPurchesed;
        AdManager.OnVideoWatched += OnVideoWatched;
        AdManager.onVideoNeeded += onVideoNeeded;
        GiftManager.OnGiftClaimed += OnGiftClaimed;
        EnergyManager.OnEnergyRefilled += OnEnergyRefilled;

        GunManager.OnGunUpgrade += OnGunUpgrade;
        TutorialManager.OnTutorialFinished += OnTutorialFinished;
        AchivmentManager.OnAchivementClaimed += OnAchivementClaimed;
    }


    private void OnAchivementClaimed(Achivment achivment, AchivmentPhase phase)
    {
        SetDesignEvent($"{achivment.Type.ToString()}");
    }

    private void OnTutorialFinished(TutrialPhase phase)
    {
        SetDesignEvent($"{phase.ToString()}_Finished");
    }

    private void OnUpgraded(Perk perk)
    {
        // A level above 1 counts as an upgrade; level 1 or below is logged as the first purchase.
        SetDesignEvent(perk.Type.ToString() + (perk.Level > 1 ? "_Upgrade" : "_Bought"));
    }

    private void OnGunUpgrade(Gun gun)
    {
        SetDesignEvent($"{gun.typeOfGun.ToString()}_Upgrade");
    }

    private void OnEnergyRefilled()
    {
        SetDesignEvent("Energy_Refill");
    }

    private void OnIapRequested(IAP iap)
    {
        SetDesignEvent("IAP_Requested");
    }

    private void OnGiftClaimed(GiftType type, int gemAmount)
    {
        // Gift types not listed here log nothing.
        if (type == GiftType.InstaElrobexGift)
            SetDesignEvent("Instagram_Follow");
        else if (type == GiftType.TelegramElrobexGift)
            SetDesignEvent($"Telegram_Joined");
        else if (type == GiftType.PixyGift)
            SetDesignEvent("Pixy_Downloaded");
        else if (type == GiftType.RhinoGift)
            SetDesignEvent("Rhino_Downloaded");
    }

    private void onVideoNeeded(AdZoneType type)
    {
        SetDesignEvent($"{type}_Prepare");
    }

    public static void SetErrorEvent(string message, GAErrorSeverity severity)
    {
        GameAnalytics.NewErrorEvent(severity, message);
        AppMetrica.Instance.ReportError(severity.ToString(), message);
    }

    public static void SetDesignEvent(string name)
    {
        GameAnalytics.NewDesignEvent(name);
        AppMetrica.Instance.ReportEvent(name);
    }

    private void OnVideoWatched(AdZoneType type)
    {
        SetDesignEvent($"{type}_Show");
    }

    private void OnShopItemPurchesed(ShopContent content)
    {
        // Content types other than coins and the four box kinds log nothing.
        switch (content.type)
        {
            case ShopContentType.Coin:
                SetDesignEvent($"Coin_{content.CoinMultiplier}x_Buy");
                break;
            case ShopContentType.CommonBox:
            case ShopContentType.RareBox:
            case ShopContentType.EpicBox:
            case ShopContentType.LegendryBox:
                SetDesignEvent(content.type + "_Buy");
                break;
        }
    }

    private void OnScensChanged(Scenes scenes)
    {
        switch (scenes)
        {
            case Scenes.Game:
                SetDesignEvent("Battle_Start");
                // Starting a battle also opens a GameAnalytics progression for the player's
                // current stage, which SetProgressEvent later reports under the same name.
                GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, $"Stage {Player.Instance.StageNumber}");
                break;
            case Scenes.MainMenu:
                SetDesignEvent("MainMenu_Start");
                break;
            case Scenes.Login:
                SetDesignEvent("Login_Start");
                break;
        }
    }

    /// <summary>
    /// Reports the stage as Complete or Fail under the same "Stage N" name used at battle start,
    /// plus two design events.
    /// </summary>
    public static void SetProgressEvent(bool IsWon, int stageNumber)
    {
        GameAnalytics.NewProgressionEvent(IsWon ? GAProgressionStatus.Complete : GAProgressionStatus.Fail, $"Stage {stageNumber.ToString()}");
        SetDesignEvent($"Stage_{stageNumber}Played");
        SetDesignEvent("Battle" + (IsWon ? "_Won" : "_Fail"));
    }

    private void OnCharged(Perk perk)
    {
        SetDesignEvent(perk.Type.ToString() + "_Charge");
    }

    private void OnActivated(Perk perk)
    {
        SetDesignEvent(perk.Type.ToString() + "_Used");
    }

    private void Player_OnGemChanged(Currency prevCredit, Currency newCredit)
    {
        // Source when the new balance covers the previous one according to Currency.Covers,
        // otherwise Sink.
        var flowType = newCredit.Covers(prevCredit) ? GAResourceFlowType.Source : GAResourceFlowType.Sink;
        // Multiplying by the sign gives the absolute change: 50 to 30 is -20 times -1, so 20;
        // Mathf.Sign of 0 is 1, so no change stays 0.
        int gemChange = (newCredit.Gems - prevCredit.Gems) * (int)Mathf.Sign(newCredit.Gems - prevCredit.Gems);
        GameAnalytics.NewResourceEvent(flowType, "Gem", gemChange, "Gem", "Gem");
    }
    private void ShopData_OnInAppPurcheseBuy(IAP iap)
    {
        // Example: a Cost of 1000 gives 1000 * 10 * 64.22 / 100 = 6422; the business event gets
        // this truncated to int, while AppMetrica gets the float.
        float val = (iap.Cost * 10) * 64.22f / 100;
        GameAnalytics.NewBusinessEvent("IRR", (int)val, iap.ModelOfIAP.ToString(), iap.Key, "");
        AppMetrica.Instance.ReportRevenue(new YandexAppMetricaRevenue(val, "IRR"));
    }
}
