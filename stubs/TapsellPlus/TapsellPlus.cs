// Stand-in for the TapsellPlus ad SDK (namespace TapsellPlusSDK) as TapsellPlusControler calls it,
// and the TapsellPlusPlugin base class that the repo's TapsellPlusIOSPlugin derives from.
// TapsellError is the repo's own (Game/TapsellPlusSDK/TapsellError.cs).
// No network: a request answers "ready" on a later frame; a shown ad opens, rewards (rewarded
// videos only) and closes as fully watched; a native banner is built from its zone id; banners
// shown or hidden are logged.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TapsellPlusSDK
{
    public class TapsellPlusPlugin
    {
    }

    public class TapsellPlusNativeBannerAd
    {
        readonly string mZoneId;

        public TapsellPlusNativeBannerAd(string zoneId)
        {
            mZoneId = zoneId;
        }

        public string getTitle() => mZoneId + " title";
        public string getDescription() => mZoneId + " description";
        public string getCallToAction() => mZoneId + " install";
        public Texture2D getPortraitBannerImage() => new Texture2D { name = mZoneId + " portrait" };
        public Texture2D getLandscapeBannerImage() => new Texture2D { name = mZoneId + " landscape" };
        public Texture2D getIcon() => new Texture2D { name = mZoneId + " icon" };

        public void clicked()
        {
            TapsellPlus.Clicks.Add(mZoneId);
            Debug.Log("[TapsellPlus] native banner clicked: " + mZoneId);
        }
    }

    public static class TapsellPlus
    {
        // Test hooks: what the game did with the SDK.
        public static string AppKey;
        /// <summary>Zone ids of the native banners the game clicked.</summary>
        public static readonly List<string> Clicks = new List<string>();

        // Zones with an ad ready to show, and whether that ad is a rewarded video.
        static readonly Dictionary<string, bool> sReady = new Dictionary<string, bool>();

        public static void initialize(string key)
        {
            AppKey = key;
        }

        public static void requestRewardedVideo(string zoneId, Action<string> onReady, Action<TapsellError> onError)
        {
            Request(zoneId, true, onReady);
        }

        public static void requestInterstitial(string zoneId, Action<string> onReady, Action<TapsellError> onError)
        {
            Request(zoneId, false, onReady);
        }

        static void Request(string zoneId, bool rewarded, Action<string> onReady)
        {
            Engine.Later(() =>
            {
                sReady[zoneId] = rewarded;
                onReady(zoneId);
            });
        }

        /// <summary>
        /// On a later frame: open, reward (rewarded videos only) and close, as a fully watched ad.
        /// A zone with no ready ad gets the error callback instead.
        /// </summary>
        public static void showAd(string zoneId, Action<string> onOpen, Action<string> onClose,
            Action<string> onReward, Action<TapsellError> onError)
        {
            if (!sReady.Remove(zoneId, out bool rewarded))
            {
                Engine.Later(() => onError(new TapsellError(zoneId, "No ad is ready for this zone")));
                return;
            }
            Engine.Later(() =>
            {
                onOpen(zoneId);
                if (rewarded)
                    onReward(zoneId);
                onClose(zoneId);
            });
        }

        public static void requestNativeBanner(MonoBehaviour mono, string zoneId,
            Action<TapsellPlusNativeBannerAd> onRequestResponse, Action<TapsellError> onRequestError)
        {
            var ad = new TapsellPlusNativeBannerAd(zoneId);
            Engine.Later(() => onRequestResponse(ad));
        }

        /// <summary>The banner is shown at once (logged); the shown callback comes on a later frame.</summary>
        public static void showBannerAd(string zoneId, int bannerType, int horizontalGravity, int verticalGravity,
            Action<string> onShown, Action<TapsellError> onError)
        {
            Debug.Log("[TapsellPlus] banner shown: " + zoneId);
            Engine.Later(() => onShown(zoneId));
        }

        public static void hideBanner()
        {
            Debug.Log("[TapsellPlus] banner hidden");
        }
    }
}
