/*
 * Acts as an ad provider that answers immediately without any SDK. Every request is reported
 * available, every video is reported fully watched, and native banners come from an inspector-set
 * list. NativeBannerInfo carries a native banner's content to AdManager. On click it runs the
 * provider's action or opens the stored URL, then asks AdManager to drop the banner.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class DummyControler : AdProviderControler
{
    public NativeBannerInfo[] OurNativeBanners;

    public override void HideStandardBanner(AdZoneType type)
    {
        Debug.Log("Dummy Add Not Support Banner Ads");
    }

    public override void Init()
    {
        Debug.Log("Dummy Add Worked");
    }

    public override void RequestAd(AdZoneType type)
    {
        // Reward is set for every zone except Interstitial.
        AdManager.VideoAdAvailable(new VideoAdInfo(ProviderType, type, type != AdZoneType.Interstitial, true));
    }

    public override void ShowNativeBanner(AdZoneType type)
    {
        // The chosen entry is the shared serialized object, so its ZoneType is overwritten on each
        // call.
        var option = OurNativeBanners[Random.Range(0, OurNativeBanners.Length)];
        option.ZoneType = type;
        AdManager.SetNativeBanner(option);
        Debug.Log("Dummy Native");
    }

    public override void ShowStandardBanner(BannerType BannerType, AdZoneType type)
    {
        Debug.Log("Dummy Add Not Support Banner Ads");
    }

    public override void ShowVideo(AdZoneType type)
    {
        AdManager.ShowCallBack(new VideoAdInfo(ProviderType, type, type != AdZoneType.Interstitial,true));
    }
}
[Serializable]
public class NativeBannerInfo
{
    public AdProviders AdProvider;
    public AdZoneType ZoneType;
    public Texture2D PortraitBannerImage;
    public Texture2D LandscapeBannerImage;
    public Texture2D IconImage;
    public string Title;
    public string Description, CallToActionText;
    public string URL = "bazaar://details?id=com.elrobex.pixy";
    private Action mNativeClickAction;

    public NativeBannerInfo(AdProviders provider, AdZoneType zoneType,
        string title, 
        string description, 
        string callToActionText, 
        Texture2D portraitBannerImage, 
        Texture2D landscapeBannerImage, 
        Texture2D iconImage, 
        Action nativeClickAction)
    {
        AdProvider = provider;
        ZoneType = zoneType;
        Title = title;
        Description = description;
        CallToActionText = callToActionText;
        PortraitBannerImage = portraitBannerImage;
        LandscapeBannerImage = landscapeBannerImage;
        IconImage = iconImage;
        mNativeClickAction = nativeClickAction;
    }
    public void Native_OnClick()
    {
        // SabaSell banners open URL, and other providers run their click action when one was
        // given; in every case the banner is removed afterwards.
        if (AdProvider == AdProviders.SabaSell)
            Application.OpenURL(URL);
        else if (mNativeClickAction != null)
            mNativeClickAction();
        AdManager.DeleteNativeBanner(this);
    }
}
