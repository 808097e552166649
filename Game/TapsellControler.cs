/*
 * Drives the Tapsell SDK. RequestAd fetches a video and caches the returned ad per zone type, and
 * ShowVideo plays that cached ad. The reward listener set in Init reports each finished show to
 * AdManager. Standard banners are requested and hidden by zone ID, native banner results are
 * wrapped in NativeBannerInfo for AdManager, and the remaining callbacks only log.
 */
using System.Collections.Generic;
using TapsellSDK;
using UnityEngine;

public class TapsellControler : AdProviderControler
{
    /// <summary>
    /// Filled by CallBack; ShowVideo needs an entry for its zone type, otherwise the indexer throws
    /// KeyNotFoundException.
    /// </summary>
    Dictionary<AdZoneType, TapsellAd> mAds = new Dictionary<AdZoneType, TapsellAd>();

    public override void Init()
    {
        Tapsell.initialize(AdManagerExtentions.Key(ProviderType));
        // Registered once for every zone; AdShowFinished recovers the zone from the result's zone
        // ID.
        Tapsell.setRewardListener((TapsellAdFinishedResult resault) => AdShowFinished(resault));
    }

    public override void RequestAd(AdZoneType type)
    {
        // Looks the zone up under AdProviders.Tapsell directly. Only the first callback reports
        // success; each of the other four stores null for the zone.
        Tapsell.requestAd(type.ZoneID(AdProviders.Tapsell), true,
           resault => CallBack(resault, true, type), err => CallBack(null, false, type), er => CallBack(null, false, type),
           id => CallBack(null, false, type), r => CallBack(null, false, type));
    }

    void CallBack(TapsellAd ad, bool available, AdZoneType type)
    {
        if (available)
            AdManager.VideoAdAvailable(new VideoAdInfo(ProviderType, type, false,false));
        // Runs on failure too, so a failed request replaces any earlier cached ad with null.
        mAds[type] = ad;
    }

    public override void ShowNativeBanner(AdZoneType type)
    {
        Tapsell.requestNativeBannerAd(this, type.ZoneID(ProviderType), result => OnNativeBannerResult(result, type), NoNativeAdCallback, NativeErrorCallback, NativeNetworkUnavailableCallback);
    }

    public override void HideStandardBanner(AdZoneType type)
    {
        Tapsell.hideBannerAd(type.ZoneID(ProviderType));
    }

    public override void ShowStandardBanner(BannerType BannerType, AdZoneType type)
    {
        Tapsell.requestBannerAd(type.ZoneID(ProviderType), (int)BannerType, 2, 5, ErrorFunction, NoAdCallBack,
                TapsellErrorsCallback, NetworkUnavailableCallback, HideCallBack);
    }

    public override void ShowVideo(AdZoneType type)
    {
        TapsellShowOptions showOptions = new TapsellShowOptions
        {
            backDisabled = type != AdZoneType.Interstitial,
            showDialog = false,
            rotationMode = TapsellShowOptions.ROTATION_UNLOCKED,
            immersiveMode = true,
        };
        Tapsell.showAd(mAds[type], showOptions);
    }

    private void AdShowFinished(TapsellAdFinishedResult result)
    {
        // Passes the SDK's rewarded and completed flags through unchanged.
        AdManager.ShowCallBack(new VideoAdInfo(ProviderType, result.zoneId.AdType(ProviderType), result.rewarded, result.completed));
    }

    #region BannerAdCallbacks
    private void NetworkUnavailableCallback(string zoneId)
    {
        Debug.Log("Network Unavailable " + zoneId);
    }

    private void ErrorFunction(string error)
    {
        Debug.Log("Request Banner Failed With Error " + error);
    }

    private void TapsellErrorsCallback(TapsellError error)
    {
        Debug.Log("Banner Errored With Error " + error);
    }

    private void HideCallBack(string zoneId)
    {
        Debug.Log("Banner Hide " + zoneId);
    }

    private void NoAdCallBack(string zoneId)
    {
        Debug.Log("No Ad Availble Because " + zoneId);
    }
    #endregion

    #region NativeBannerAdCallbacks
    private void OnNativeBannerResult(TapsellNativeBannerAd result, AdZoneType type)
    {
        Debug.LogError("NativeBanner Request Done");
        // The click action forwards to the SDK ad's own onClicked.
        AdManager.SetNativeBanner(new NativeBannerInfo(ProviderType,type,result.title,result.description,result.callToActionText, result.portraitBannerImage, result.landscapeBannerImage, result.iconImage, () => result.onClicked()));
    }

    private void NoNativeAdCallback(string zoneId)
    {
        Debug.LogError("No NativeAd Available");
    }

    private void NativeErrorCallback(TapsellError error)
    {
        Debug.LogError(error.error);
    }

    private void NativeNetworkUnavailableCallback(string zoneId)
    {
        Debug.LogError("No Network Available For NativeAd");
    }
    #endregion
}
