// Stand-in for the Tapsell ad SDK (namespace TapsellSDK) as TapsellControler calls it.
// No network: every request is answered "ready" on a later frame, a shown video ends as fully
// watched, a native banner is built from its zone id, and banners shown or hidden are logged.
using System;
using UnityEngine;

namespace TapsellSDK
{
    /// <summary>Named by the error callbacks; this stand-in reports no errors.</summary>
    public class TapsellError
    {
        public string error;
    }

    public class TapsellAd
    {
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
        public string zoneId;
        public bool completed;
        public bool rewarded;
    }

    public class TapsellNativeBannerAd
    {
        public string zoneId;
        public string title;
        public string description;
        public string callToActionText;
        public Texture2D portraitBannerImage;
        public Texture2D landscapeBannerImage;
        public Texture2D iconImage;

        public void onClicked()
        {
            Debug.Log("[Tapsell] native banner clicked: " + zoneId);
        }
    }

    public static class Tapsell
    {
        // Test hook: the key the game started the SDK with.
        public static string AppKey;

        static Action<TapsellAdFinishedResult> sRewardListener;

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
            var ad = new TapsellAd { zoneId = zoneId };
            Engine.Later(() => onAdAvailable(ad));
        }

        /// <summary>
        /// A shown ad is watched to the end; the reward listener hears it on a later frame. The zone's
        /// kind (rewarded or not) is set on Tapsell's panel; the game's own zone table stands in for it.
        /// </summary>
        public static void showAd(TapsellAd ad, TapsellShowOptions options)
        {
            var result = new TapsellAdFinishedResult
            {
                zoneId = ad.zoneId,
                completed = true,
                rewarded = ad.zoneId.AdType(AdProviders.Tapsell).IsRewarded(),
            };
            Engine.Later(() => sRewardListener(result));
        }

        public static void requestNativeBannerAd(MonoBehaviour mono, string zoneId,
            Action<TapsellNativeBannerAd> onRequestFilled, Action<string> onNoAdAvailable,
            Action<TapsellError> onError, Action<string> onNoNetwork)
        {
            var ad = new TapsellNativeBannerAd
            {
                zoneId = zoneId,
                title = zoneId + " title",
                description = zoneId + " description",
                callToActionText = zoneId + " install",
                portraitBannerImage = new Texture2D { name = zoneId + " portrait" },
                landscapeBannerImage = new Texture2D { name = zoneId + " landscape" },
                iconImage = new Texture2D { name = zoneId + " icon" },
            };
            Engine.Later(() => onRequestFilled(ad));
        }

        /// <summary>The banner is shown at once (logged); the filled callback comes on a later frame.</summary>
        public static void requestBannerAd(string zoneId, int bannerType, int horizontalGravity, int verticalGravity,
            Action<string> onRequestFilled, Action<string> onNoAdAvailable, Action<TapsellError> onError,
            Action<string> onNoNetwork, Action<string> onHideBanner)
        {
            Debug.Log("[Tapsell] banner shown: " + zoneId);
            Engine.Later(() => onRequestFilled(zoneId));
        }

        public static void hideBannerAd(string zoneId)
        {
            Debug.Log("[Tapsell] banner hidden: " + zoneId);
        }
    }
}
