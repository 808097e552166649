/*
 * Base component that each ad provider implements: initialize its SDK, request and show video ads,
 * and show or hide banners, with public platform and provider type fields.
 */
using UnityEngine;

public abstract class AdProviderControler : MonoBehaviour
{
    public AdPlatform Platform;
    public AdProviders ProviderType;

    public abstract void Init();
    public abstract void RequestAd(AdZoneType type);
    public abstract void ShowNativeBanner(AdZoneType type);
    public abstract void HideStandardBanner(AdZoneType type);
    public abstract void ShowStandardBanner(BannerType BannerType, AdZoneType type);
    public abstract void ShowVideo(AdZoneType type);
}
