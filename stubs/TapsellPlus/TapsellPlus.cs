// Stand-in for the TapsellPlus ad SDK (namespace TapsellPlusSDK) as TapsellPlusControler calls it,
// and the TapsellPlusPlugin base class that the repo's TapsellPlusIOSPlugin derives from.
// TapsellError is the repo's own (TapsellPlusSDK/TapsellError.cs).
// No network: a request answers "ready" on a later frame; a shown ad opens, rewards (rewarded
// videos only) and closes as fully watched; a native banner is built from its zone id; banners
// shown or hidden are recorded.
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
        public string zoneId;
        string mTitle, mDescription, mCallToAction;
        Texture2D mPortrait, mLandscape, mIcon;

        public TapsellPlusNativeBannerAd(string zoneId)
        {
            this.zoneId = zoneId;
            mTitle = zoneId + " title";
            mDescription = zoneId + " description";
            mCallToAction = zoneId + " install";
            mPortrait = Image(zoneId + " portrait");
            mLandscape = Image(zoneId + " landscape");
            mIcon = Image(zoneId + " icon");
        }

        static Texture2D Image(string name)
        {
            var image = new Texture2D(2, 2);
            image.name = name;
            return image;
        }

        public string getTitle() => mTitle;
        public string getDescription() => mDescription;
        public string getCallToAction() => mCallToAction;
        public Texture2D getPortraitBannerImage() => mPortrait;
        public Texture2D getLandscapeBannerImage() => mLandscape;
        public Texture2D getIcon() => mIcon;

        public void clicked()
        {
            TapsellPlus.Clicks.Add(zoneId);
            Debug.Log("[TapsellPlus] native banner clicked: " + zoneId);
        }
    }

    public static class TapsellPlus
    {
        // Test hooks: what the game did with the SDK.
        public static string AppKey;
        /// <summary>"show:&lt;zoneId&gt;" and "hide" (hideBanner names no zone), in call order.</summary>
        public static readonly List<string> Banners = new List<string>();
        /// <summary>Zone ids of the native banners the game clicked.</summary>
        public static readonly List<string> Clicks = new List<string>();

        // Zones with an ad ready to show, and whether that ad is a rewarded video.
        static readonly Dictionary<string, bool> sReady = new Dictionary<string, bool>();

        /// <summary>Test hook: forgets the key, the ready ads and the records.</summary>
        public static void Reset()
        {
            AppKey = null;
            Banners.Clear();
            Clicks.Clear();
            sReady.Clear();
        }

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
                onReady?.Invoke(zoneId);
            });
        }

        /// <summary>
        /// On a later frame: open, reward (rewarded videos only) and close, as a fully watched ad.
        /// A zone with no ready ad gets the error callback instead.
        /// </summary>
        public static void showAd(string zoneId, Action<string> onOpen, Action<string> onClose,
            Action<string> onReward, Action<TapsellError> onError)
        {
            if (!sReady.TryGetValue(zoneId, out bool rewarded))
            {
                Engine.Later(() => onError?.Invoke(new TapsellError(zoneId, "No ad is ready for this zone")));
                return;
            }
            sReady.Remove(zoneId);
            Engine.Later(() =>
            {
                onOpen?.Invoke(zoneId);
                if (rewarded)
                    onReward?.Invoke(zoneId);
                onClose?.Invoke(zoneId);
            });
        }

        public static void requestNativeBanner(MonoBehaviour mono, string zoneId,
            Action<TapsellPlusNativeBannerAd> onRequestResponse, Action<TapsellError> onRequestError)
        {
            var ad = new TapsellPlusNativeBannerAd(zoneId);
            Engine.Later(() => onRequestResponse?.Invoke(ad));
        }

        /// <summary>The banner is shown at once (recorded); the shown callback comes on a later frame.</summary>
        public static void showBannerAd(string zoneId, int bannerType, int horizontalGravity, int verticalGravity,
            Action<string> onShown, Action<TapsellError> onError)
        {
            Banners.Add("show:" + zoneId);
            Debug.Log("[TapsellPlus] banner shown: " + zoneId);
            Engine.Later(() => onShown?.Invoke(zoneId));
        }

        public static void hideBanner()
        {
            Banners.Add("hide");
            Debug.Log("[TapsellPlus] banner hidden");
        }
    }
}
