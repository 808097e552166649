/*
 * Drives the TapsellPlus SDK: RequestAd asks for a rewarded or interstitial video by zone, OnReady
 * reports it to AdManager, and ShowVideo plays it. Each show yields one result for AdManager.
 * OnRewarded reports a completed reward and remembers it so the later close adds nothing. A close
 * without that reward reports an incomplete show.
 */
using TapsellPlusSDK;
using UnityEngine;

public class TapsellPlusControler : AdProviderControler
{
    public override void Init()
    {
        TapsellPlus.initialize(AdManagerExtentions.Key(ProviderType));
    }
    public override void HideStandardBanner(AdZoneType type) => TapsellPlus.hideBanner();
    public override void RequestAd(AdZoneType type)
    {
        // Rewarded zone types use the rewarded-video request; all others are requested as
        // interstitials.
        if (type.IsRewarded())
            TapsellPlus.requestRewardedVideo(type.ZoneID(ProviderType), OnReady, OnError);
        else
            TapsellPlus.requestInterstitial(type.ZoneID(ProviderType), OnReady, OnError);
    }
    public override void ShowNativeBanner(AdZoneType type)
    {
        TapsellPlus.requestNativeBanner(this, type.ZoneID(ProviderType), result => AdManager.SetNativeBanner(new NativeBannerInfo
        (ProviderType, type, result.getTitle(), result.getDescription(), result.getCallToAction(), result.getPortraitBannerImage(), result.getLandscapeBannerImage(), result.getIcon(), () => result.clicked())), OnError);
    }

    public override void ShowStandardBanner(BannerType BannerType, AdZoneType type)
    {
        TapsellPlus.showBannerAd(type.ZoneID(ProviderType), (int)BannerType, 2, 5, OnBannerShown, OnError);
    }
    public override void ShowVideo(AdZoneType type)
    {
        TapsellPlus.showAd(type.ZoneID(ProviderType), OnOpen, OnClosed, OnRewarded, OnShowError);
    }

    #region CallBack
    /// <summary>
    /// Reward is derived from the zone type, and completed is false at load.
    /// </summary>
    private void OnReady(string zoneId) => AdManager.VideoAdAvailable(new VideoAdInfo(ProviderType, zoneId.AdType(ProviderType), zoneId.AdType(ProviderType).IsRewarded(),false));
    private void OnBannerShown(string zoneId) { }
    private void OnError(TapsellError error)
    {
        Debug.LogError("Error " + error.message);
    }
    private void OnShowError(TapsellError error)
    {
        Debug.Log("onError " + error.message);
    }

    private void OnOpen(string zoneId) { }
    /// <summary>
    /// Set by OnRewarded and cleared at every rewarded close, so CheckClose can skip a second
    /// report.
    /// </summary>
    VideoAdInfo mLastCalimedRewardedInfo;
    private void OnClosed(string zoneId)
    {
        var type = zoneId.AdType(ProviderType);
        if (!type.IsRewarded())
            AdManager.ShowCallBack(new VideoAdInfo(ProviderType, type, false,false));
        else
            CheckClose(type);
    }
    /// <summary>
    /// Example: a fully watched FreeGem triggers OnRewarded first, so the close finds the same zone
    /// and reports nothing more; if closed early, no reward was stored and a non-completed result
    /// is sent.
    /// </summary>
    public void CheckClose(AdZoneType zone)
    {
        if (mLastCalimedRewardedInfo == null)
            AdManager.ShowCallBack(new VideoAdInfo(ProviderType, zone, zone.IsRewarded(), false));
        else if (mLastCalimedRewardedInfo.ZoneType != zone)
            AdManager.ShowCallBack(new VideoAdInfo(ProviderType, zone, zone.IsRewarded(), false));
        mLastCalimedRewardedInfo = null;
    }
    private void OnRewarded(string zoneId)
    {
        var type = zoneId.AdType(ProviderType);
        mLastCalimedRewardedInfo = new VideoAdInfo(ProviderType, type, type.IsRewarded(), true);
        AdManager.ShowCallBack(mLastCalimedRewardedInfo);
    }
    #endregion
}
