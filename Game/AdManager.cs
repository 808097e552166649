using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's ad manager: lives in the Login scene and persists. It starts the provider controllers
/// placed under it that fit the platform, keeps which provider has a video ready for each zone and
/// which native banner each zone holds, and turns the providers' reports into the static events and
/// the callbacks of ShowAdd. Everything is reached through the static members.
/// </summary>
public class AdManager : MonoBehaviour
{
    public delegate void AdZoneCallBack(AdZoneType type);
    public static event AdZoneCallBack OnVideoWatched;
    public static event AdZoneCallBack onVideoNeeded;
    public static event AdZoneCallBack OnAdAvailable;

    public delegate void NativeBannerCallBack(NativeBannerInfo info);
    public static event NativeBannerCallBack OnNativeAvailable;
    public static event NativeBannerCallBack OnNativeDeleted;

    /// <summary>
    /// A request no provider answered (they only log their errors) may be asked again after this
    /// many unscaled seconds.
    /// </summary>
    const float RequestRetryTime = 30f;
    /// <summary>
    /// Some providers only log a failed show. A show with no report after this many seconds of the
    /// game's own frames (the game does not run while a network's ad covers it) counts as not
    /// watched, so ShowAdd still ends in a callback.
    /// </summary>
    const float ShowTimeout = 30f;

    static AdManager mInstance;

    class PendingShow
    {
        public Action Watched;
        public Action NotWatched;
        public float Waited;
    }

    List<AdProviderControler> mProviders = new List<AdProviderControler>();
    Dictionary<AdZoneType, AdProviders> mReadyAds = new Dictionary<AdZoneType, AdProviders>();
    Dictionary<AdZoneType, float> mRequestedAds = new Dictionary<AdZoneType, float>();
    Dictionary<AdZoneType, PendingShow> mShows = new Dictionary<AdZoneType, PendingShow>();
    Dictionary<AdZoneType, NativeBannerInfo> mNativeBanners = new Dictionary<AdZoneType, NativeBannerInfo>();

    private void Awake()
    {
        // Only one manager lives; a second copy (the Login scene loaded again) removes itself.
        if (mInstance != null && mInstance != this)
        {
            Destroy(gameObject);
            return;
        }
        mInstance = this;
        if (transform.parent == null)
            DontDestroyOnLoad(gameObject);

        foreach (var provider in GetComponentsInChildren<AdProviderControler>())
        {
            if (PlatformFits(provider.Platform))
                mProviders.Add(provider);
        }
        foreach (var provider in mProviders)
        {
            Call(provider, p => p.Init());
        }
    }

    /// <summary>
    /// Loads a video for every video zone up front: some zones (the double coin) are asked for by
    /// no one else before they are offered.
    /// </summary>
    private void Start()
    {
        if (mInstance != this)
            return;
        foreach (AdZoneType zone in Enum.GetValues(typeof(AdZoneType)))
        {
            if (IsVideoZone(zone))
                mInstance.Request(zone);
        }
    }

    private void Update()
    {
        if (mShows.Count == 0)
            return;
        // A long frame (the game coming back from the background) counts as a short one.
        float deltaTime = Mathf.Min(Time.unscaledDeltaTime, 0.1f);
        foreach (var zone in new List<AdZoneType>(mShows.Keys))
        {
            PendingShow show;
            if (!mShows.TryGetValue(zone, out show))
                continue;
            show.Waited += deltaTime;
            if (show.Waited > ShowTimeout)
                EndShow(zone, false);
        }
    }

    /// <summary>
    /// The events are static, so they are emptied with the manager that raised them.
    /// </summary>
    private void OnDestroy()
    {
        if (mInstance != this)
            return;
        mInstance = null;
        OnVideoWatched = null;
        onVideoNeeded = null;
        OnAdAvailable = null;
        OnNativeAvailable = null;
        OnNativeDeleted = null;
    }

    /// <summary>
    /// Android builds take AndroidOnly and BothAndroidAndIOS providers; the editor takes only the
    /// Editor ones.
    /// </summary>
    static bool PlatformFits(AdPlatform platform)
    {
        if (Application.isEditor)
            return platform == AdPlatform.Editor;
        if (Application.platform == RuntimePlatform.Android)
            return platform == AdPlatform.AndroidOnly || platform == AdPlatform.BothAndroidAndIOS;
        return false;
    }

    static bool IsVideoZone(AdZoneType zone)
    {
        return zone.IsRewarded() || zone == AdZoneType.Interstitial;
    }

    /// <summary>
    /// One provider's SDK failing must not stop the others, so each call is guarded.
    /// </summary>
    static bool Call(AdProviderControler provider, Action<AdProviderControler> action)
    {
        try
        {
            action(provider);
            return true;
        }
        catch (Exception e)
        {
            Debug.LogError(provider.ProviderType + " ad provider failed: " + e);
            return false;
        }
    }

    AdProviderControler Provider(AdProviders type)
    {
        foreach (var provider in mProviders)
        {
            if (provider != null && provider.ProviderType == type)
                return provider;
        }
        return null;
    }

    /// <summary>
    /// Asks every active provider for the zone unless it is ready or a request is still awaited.
    /// </summary>
    void Request(AdZoneType zone)
    {
        if (mReadyAds.ContainsKey(zone))
            return;
        float askedAt;
        if (mRequestedAds.TryGetValue(zone, out askedAt) && Time.unscaledTime - askedAt < RequestRetryTime)
            return;
        // Marked before asking, since a provider may answer within RequestAd itself.
        mRequestedAds[zone] = Time.unscaledTime;
        foreach (var provider in mProviders.ToArray())
        {
            Call(provider, p => p.RequestAd(zone));
        }
    }

    public static void PrepareAdd(AdZoneType zone)
    {
        if (onVideoNeeded != null)
            onVideoNeeded(zone);
        if (mInstance != null)
            mInstance.Request(zone);
    }

    /// <summary>
    /// A provider reports a loaded video; a zone already held by a higher-priority provider keeps it.
    /// </summary>
    public static void VideoAdAvailable(VideoAdInfo info)
    {
        if (mInstance == null)
            return;
        mInstance.mRequestedAds.Remove(info.ZoneType);
        AdProviders current;
        if (!mInstance.mReadyAds.TryGetValue(info.ZoneType, out current) || AdManagerExtentions.CompairProrty(current, info.Provider))
            mInstance.mReadyAds[info.ZoneType] = info.Provider;
        if (OnAdAvailable != null)
            OnAdAvailable(info.ZoneType);
    }

    public static bool AdVideoAvailable(AdZoneType zone)
    {
        return mInstance != null && mInstance.mReadyAds.ContainsKey(zone);
    }

    /// <summary>
    /// Ends in exactly one of the callbacks: onNotWatched at once when no provider has the video,
    /// otherwise when the provider reports back through ShowCallBack.
    /// </summary>
    public static void ShowAdd(AdZoneType zone, Action onWatched = null, Action onNotWatched = null)
    {
        AdProviders providerType;
        if (mInstance == null || !mInstance.mReadyAds.TryGetValue(zone, out providerType))
        {
            if (onNotWatched != null)
                onNotWatched();
            return;
        }
        mInstance.mReadyAds.Remove(zone);
        var provider = mInstance.Provider(providerType);
        if (provider == null)
        {
            if (onNotWatched != null)
                onNotWatched();
            return;
        }

        // An earlier show of the same zone still waiting for its report is given up.
        PendingShow earlier;
        if (mInstance.mShows.TryGetValue(zone, out earlier))
        {
            mInstance.mShows.Remove(zone);
            if (earlier.NotWatched != null)
                earlier.NotWatched();
        }
        // Kept before the show, since a provider may report within ShowVideo itself.
        mInstance.mShows[zone] = new PendingShow { Watched = onWatched, NotWatched = onNotWatched };
        if (!Call(provider, p => p.ShowVideo(zone)))
            EndShow(zone, false);
    }

    /// <summary>
    /// A rewarded zone counts as watched only when completed, an interstitial when it closes. Reports
    /// for a zone with no show waiting (a second report of one show) are ignored.
    /// </summary>
    public static void ShowCallBack(VideoAdInfo info)
    {
        EndShow(info.ZoneType, info.ZoneType.IsRewarded() ? info.Completed : true);
    }

    static void EndShow(AdZoneType zone, bool watched)
    {
        PendingShow show;
        if (mInstance == null || !mInstance.mShows.TryGetValue(zone, out show))
            return;
        mInstance.mShows.Remove(zone);
        if (watched)
        {
            if (show.Watched != null)
                show.Watched();
            if (OnVideoWatched != null)
                OnVideoWatched(zone);
        }
        else if (show.NotWatched != null)
        {
            show.NotWatched();
        }
        // The shown video is spent: load the next one for this zone.
        if (mInstance != null)
            mInstance.Request(zone);
    }

    public static void RequestNativeBanner(AdZoneType zone)
    {
        if (mInstance == null)
            return;
        foreach (var provider in mInstance.mProviders.ToArray())
        {
            Call(provider, p => p.ShowNativeBanner(zone));
        }
    }

    /// <summary>
    /// As with videos, a zone keeps the banner of the higher-priority provider; a provider's newer
    /// banner replaces its own.
    /// </summary>
    public static void SetNativeBanner(NativeBannerInfo info)
    {
        if (mInstance == null)
            return;
        NativeBannerInfo current;
        if (mInstance.mNativeBanners.TryGetValue(info.ZoneType, out current) && current.AdProvider != info.AdProvider
            && !AdManagerExtentions.CompairProrty(current.AdProvider, info.AdProvider))
            return;
        mInstance.mNativeBanners[info.ZoneType] = info;
        if (OnNativeAvailable != null)
            OnNativeAvailable(info);
    }

    public static bool NativeBannerAvailable(AdZoneType zone)
    {
        return mInstance != null && mInstance.mNativeBanners.ContainsKey(zone);
    }

    public static NativeBannerInfo GetNativeBanner(AdZoneType zone)
    {
        NativeBannerInfo info;
        if (mInstance != null && mInstance.mNativeBanners.TryGetValue(zone, out info))
            return info;
        return null;
    }

    /// <summary>
    /// A clicked banner is spent: it is dropped from its zone (unless a newer one replaced it).
    /// </summary>
    public static void DeleteNativeBanner(NativeBannerInfo info)
    {
        NativeBannerInfo current;
        if (mInstance != null && mInstance.mNativeBanners.TryGetValue(info.ZoneType, out current) && current == info)
            mInstance.mNativeBanners.Remove(info.ZoneType);
        if (OnNativeDeleted != null)
            OnNativeDeleted(info);
    }
}
