using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The ads: AdManager with the real provider controllers and the ad SDK stand-ins.</summary>
public class AdTests : GameTest
{
    static AdManager Manager => Find<AdManager>();
    static AdProviders ReadyWith(AdZoneType zone) => Get<Dictionary<AdZoneType, AdProviders>>(Manager, "mReadyAds")[zone];

    [Fact]
    public void RewardedVideo_IsRequestedShownAndWatched()
    {
        Boot();
        var needed = new List<AdZoneType>();
        AdManager.onVideoNeeded += needed.Add;
        AdManager.PrepareAdd(AdZoneType.FreeGem);
        RunUntil(() => AdManager.AdVideoAvailable(AdZoneType.FreeGem));
        Assert.Equal(new[] { AdZoneType.FreeGem }, needed);

        var watched = new List<AdZoneType>();
        AdManager.OnVideoWatched += watched.Add;
        string result = null;
        AdManager.ShowAdd(AdZoneType.FreeGem, () => result = "watched", () => result = "not watched");   // the gems it pays: ShopTests.VideoForGems
        Assert.False(AdManager.AdVideoAvailable(AdZoneType.FreeGem));
        Run(2f);
        Assert.Equal("watched", result);
        Assert.Equal(new[] { AdZoneType.FreeGem }, watched);
        // The spent video is replaced by a new one.
        Assert.True(AdManager.AdVideoAvailable(AdZoneType.FreeGem));
        NoErrors();
    }

    [Fact]
    public void UnavailableAd_EndsInNotWatched()
    {
        Boot();
        RunUntil(() => AdManager.AdVideoAvailable(AdZoneType.FreeGem));
        var calls = new List<string>();
        AdManager.ShowAdd(AdZoneType.FreeGem, () => calls.Add("first watched"), () => calls.Add("first not watched"));
        // The only video is being shown: the second tap finds none and ends at once.
        AdManager.ShowAdd(AdZoneType.FreeGem, () => calls.Add("second watched"), () => calls.Add("second not watched"));
        Assert.Equal(new[] { "second not watched" }, calls);
        Run(1f);
        Assert.Equal(new[] { "second not watched", "first watched" }, calls);

        // The network lost its ad (expired): TapsellPlus only logs the failed show, so the show ends unwatched after 30 s.
        RunUntil(() => AdManager.AdVideoAvailable(AdZoneType.LastChance));
        Restore(t => t == typeof(TapsellPlusSDK.TapsellPlus));   // the network loses its ads
        AdManager.ShowAdd(AdZoneType.LastChance, () => calls.Add("third watched"), () => calls.Add("third not watched"));
        Run(29f);
        Assert.Equal(2, calls.Count);
        Run(2f);
        Assert.Equal("third not watched", calls.Last());
        NoErrors();
    }

    [Fact]
    public void Providers_OnlyAndroidOnesStartAndTheHigherPriorityKeepsTheZone()
    {
        Boot();
        var providers = Get<List<AdProviderControler>>(Manager, "mProviders");
        Assert.Equal(new[] { AdProviders.TapsellPlus, AdProviders.Tapligh, AdProviders.Tapsell }, providers.Select(p => p.ProviderType));
        Assert.Equal(("YOUR_TAPSELL_APP_KEY", "YOUR_TAPLIGH_APP_KEY", "YOUR_TAPSELL_APP_KEY"),
            (TapsellPlusSDK.TapsellPlus.AppKey, Tapligh.Reward.AppToken, TapsellSDK.Tapsell.AppKey));

        // All three answered every video zone; TapsellPlus comes first in ProviderOrder.
        RunUntil(() => AdManager.AdVideoAvailable(AdZoneType.GetEnergy));
        Assert.Equal(AdProviders.TapsellPlus, ReadyWith(AdZoneType.GetEnergy));
        bool shown = false;
        AdManager.ShowAdd(AdZoneType.GetEnergy, () => shown = true);
        RunUntil(() => shown);
        // The spent zone is asked of all three again. A lower provider answering first holds it until a higher one answers.
        AdManager.VideoAdAvailable(new VideoAdInfo(AdProviders.Tapsell, AdZoneType.GetEnergy, true, false));
        Assert.Equal(AdProviders.Tapsell, ReadyWith(AdZoneType.GetEnergy));
        Engine.Step(0.02f);
        Assert.Equal(AdProviders.TapsellPlus, ReadyWith(AdZoneType.GetEnergy));
        NoErrors();
    }

    [Fact]
    public void Interstitial_CountsWhenItCloses_RewardedOnlyWhenCompleted()
    {
        Boot();
        RunUntil(() => AdManager.AdVideoAvailable(AdZoneType.Interstitial) && AdManager.AdVideoAvailable(AdZoneType.DoubleCoin));
        var watched = new List<AdZoneType>();
        AdManager.OnVideoWatched += watched.Add;
        string result = null;
        AdManager.ShowAdd(AdZoneType.Interstitial, () => result = "watched", () => result = "not watched");
        Run(0.5f);
        Assert.Equal("watched", result);

        // The player closes a rewarded video before its end: TapsellPlus reports the close with no reward.
        AdManager.ShowAdd(AdZoneType.DoubleCoin, () => result = "watched", () => result = "not watched");
        Find<TapsellPlusControler>().CheckClose(AdZoneType.DoubleCoin);
        Run(0.5f);
        Assert.Equal("not watched", result);
        Assert.Equal(new[] { AdZoneType.Interstitial }, watched);
        NoErrors();
    }

    [Fact]
    public void NativeBanner_IsSetWithItsEventAndDeletedWhenClicked()
    {
        Boot();
        var events = new List<string>();
        AdManager.OnNativeAvailable += info => events.Add("available " + info.AdProvider + " " + info.ZoneType);
        AdManager.OnNativeDeleted += info => events.Add("deleted " + info.AdProvider + " " + info.ZoneType);
        Assert.False(AdManager.NativeBannerAvailable(AdZoneType.GameNativeBanner));
        AdManager.RequestNativeBanner(AdZoneType.GameNativeBanner);
        Run(0.1f);
        var banner = AdManager.GetNativeBanner(AdZoneType.GameNativeBanner);
        Assert.Equal("YOUR_GAME_NATIVE_BANNER_ZONE_ID title", banner.Title);
        // TapsellPlus's banner is kept; Tapsell's later one is lower in ProviderOrder.
        Assert.Equal(new[] { "available TapsellPlus GameNativeBanner" }, events);

        banner.Native_OnClick();
        Assert.Equal(new[] { "YOUR_GAME_NATIVE_BANNER_ZONE_ID" }, TapsellPlusSDK.TapsellPlus.Clicks);
        Assert.False(AdManager.NativeBannerAvailable(AdZoneType.GameNativeBanner));
        Assert.Null(AdManager.GetNativeBanner(AdZoneType.GameNativeBanner));
        Assert.Equal("deleted TapsellPlus GameNativeBanner", events.Last());
        NoErrors();
    }
}
