/*
 * Wraps the Tapligh rewarded SDK: Init registers callbacks, RequestAd loads a zone and ShowVideo
 * plays it, with results reported to AdManager. The banner methods do nothing for this provider.
 */
using Tapligh;
using UnityEngine;
public class TaplighControler : AdProviderControler
{
    /// <summary>
    /// Tapligh's show callback carries no zone, so the zone passed to ShowVideo is kept here to
    /// label the result.
    /// </summary>
    private AdZoneType mShownZone;
    public override void Init()
    {
        Reward.Initialize(AdManagerExtentions.Key(ProviderType), false);

        Reward.OnLoadErrorListener = ErrorCallBack;
        Reward.OnLoadReadyListener = AvalableCallBack;
        Reward.OnAdListener = VideoCallBack;
        Reward.OnRewardReadyListener = RewardedCallBack;
        Reward.OnTokenVerifyFinishedListener = TokenCallBack;
    }

    private void TokenCallBack(TokenResult result)
    {
    }

    private void RewardedCallBack(string amount)
    {
    }

    private void VideoCallBack(AdResult result, string token)
    {
        // Counts as completed only when the video closed after a full view.
        AdManager.ShowCallBack(new VideoAdInfo(ProviderType, mShownZone, mShownZone != AdZoneType.Interstitial, result == AdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW));
    }

    private void AvalableCallBack(string zone, string token)
    {
        // Maps the SDK's zone string back to a zone type; reward and completed are false at load
        // time.
        AdManager.VideoAdAvailable(new VideoAdInfo(ProviderType, zone.AdType(ProviderType), false,false));
    }

    private void ErrorCallBack(string error, LoadErrorStatus status)
    {
        Debug.LogError(error + " Status = " + status);
    }

    public override void RequestAd(AdZoneType type)
    {
        // A load before initialization finishes is logged and skipped, so no availability callback
        // follows.
        if (!Reward.IsInitializeDone())
        {
            Debug.LogError("Tapligh Not Init");
            return;
        }
        Reward.LoadAd(type.ZoneID(ProviderType));
    }

    public override void ShowVideo(AdZoneType type)
    {
        mShownZone = type;
        Reward.ShowAd(type.ZoneID(ProviderType));
    }

    public override void HideStandardBanner(AdZoneType type)
    {

    }
    public override void ShowNativeBanner(AdZoneType type)
    {

    }
    public override void ShowStandardBanner(BannerType BannerType, AdZoneType type)
    {

    }
}
