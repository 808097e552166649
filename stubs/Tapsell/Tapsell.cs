// Stand-in for the Tapsell ad SDK (namespace TapsellSDK) as TapsellControler calls it.
// No network: every request is answered "ready" on a later frame, a shown video ends as fully
// watched, a native banner is built from its zone id, and banners shown or hidden are recorded.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TapsellSDK
{
    public class TapsellError
    {
        public string error;

        public TapsellError(string error)
        {
            this.error = error;
        }

        public override string ToString() => error;
    }

    public class TapsellAd
    {
        public string adId;
        public string zoneId;
    }

    public class TapsellShowOptions
    {
        public const int ROTATION_UNLOCKED = 3;

        public bool backDisabled;
        public bool showDialog;
        public int rotationMode;
        public bool immersiveMode;
    }

    public class TapsellAdFinishedResult
    {
        public string adId;
        public string zoneId;
        public bool completed;
        public bool rewarded;
    }

    public class TapsellNativeBannerAd
    {
        public string adId;
        public string zoneId;
        public string title;
        public string description;
        public string callToActionText;
        public Texture2D portraitBannerImage;
        public Texture2D landscapeBannerImage;
        public Texture2D iconImage;

        public void onClicked()
        {
            Tapsell.Clicks.Add(zoneId);
            Debug.Log("[Tapsell] native banner clicked: " + zoneId);
        }
    }

    public static class Tapsell
    {
        // Test hooks: what the game did with the SDK.
        public static string AppKey;
        /// <summary>"show:&lt;zoneId&gt;" / "hide:&lt;zoneId&gt;", in call order.</summary>
        public static readonly List<string> Banners = new List<string>();
        /// <summary>Zone ids of the native banners the game clicked.</summary>
        public static readonly List<string> Clicks = new List<string>();

        static Action<TapsellAdFinishedResult> sRewardListener;
        static int sNextAdId;

        public static void initialize(string key)
        {
            AppKey = key;
        }

        public static void setRewardListener(Action<TapsellAdFinishedResult> listener)
        {
            sRewardListener = listener;
        }

        public static void requestAd(string zoneId, bool cached, Action<TapsellAd> onAdAvailable,
            Action<string> onNoAdAvailable, Action<TapsellError> onError, Action<string> onNoNetwork,
            Action<TapsellAd> onExpiring)
        {
            var ad = new TapsellAd { adId = "tapsell-ad-" + (++sNextAdId), zoneId = zoneId };
            Engine.Later(() => onAdAvailable?.Invoke(ad));
        }

        /// <summary>A shown ad is watched to the end; the reward listener hears it on a later frame.</summary>
        public static void showAd(TapsellAd ad, TapsellShowOptions options)
        {
            if (ad == null)
                throw new NullReferenceException("Tapsell.showAd: the ad is null");
            var result = new TapsellAdFinishedResult
            {
                adId = ad.adId,
                zoneId = ad.zoneId,
                completed = true,
                rewarded = IsRewardedZone(ad.zoneId),
            };
            Engine.Later(() => sRewardListener?.Invoke(result));
        }

        // The zone's kind is set on Tapsell's panel; the game's own zone table stands in for it.
        static bool IsRewardedZone(string zoneId)
        {
            if (AdManagerExtentions.ZoneIDs.TryGetValue(AdProviders.Tapsell, out var zones))
                foreach (var zone in zones)
                    if (zone.Value == zoneId)
                        return zone.Key.IsRewarded();
            return true;
        }

        public static void requestNativeBannerAd(MonoBehaviour mono, string zoneId,
            Action<TapsellNativeBannerAd> onRequestFilled, Action<string> onNoAdAvailable,
            Action<TapsellError> onError, Action<string> onNoNetwork)
        {
            var ad = new TapsellNativeBannerAd
            {
                adId = "tapsell-native-" + (++sNextAdId),
                zoneId = zoneId,
                title = zoneId + " title",
                description = zoneId + " description",
                callToActionText = zoneId + " install",
                portraitBannerImage = Image(zoneId + " portrait"),
                landscapeBannerImage = Image(zoneId + " landscape"),
                iconImage = Image(zoneId + " icon"),
            };
            Engine.Later(() => onRequestFilled?.Invoke(ad));
        }

        static Texture2D Image(string name)
        {
            var image = new Texture2D(2, 2);
            image.name = name;
            return image;
        }

        /// <summary>The banner is shown at once (recorded); the filled callback comes on a later frame.</summary>
        public static void requestBannerAd(string zoneId, int bannerType, int horizontalGravity, int verticalGravity,
            Action<string> onRequestFilled, Action<string> onNoAdAvailable, Action<TapsellError> onError,
            Action<string> onNoNetwork, Action<string> onHideBanner)
        {
            Banners.Add("show:" + zoneId);
            Debug.Log("[Tapsell] banner shown: " + zoneId);
            Engine.Later(() => onRequestFilled?.Invoke(zoneId));
        }

        public static void hideBannerAd(string zoneId)
        {
            Banners.Add("hide:" + zoneId);
            Debug.Log("[Tapsell] banner hidden: " + zoneId);
        }
    }
}
