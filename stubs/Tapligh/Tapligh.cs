// Stand-in for the Tapligh ad SDK (Tapligh.Reward) as TaplighControler calls it. Its listeners use
// the game's own global enums AdResult, LoadErrorStatus and TokenResult.
// No network: initialization is done at once, a loaded zone answers "ready" on a later frame, and a
// shown ad is reported on a later frame as closed after a full view.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tapligh
{
    public static class Reward
    {
        public static Action<string, LoadErrorStatus> OnLoadErrorListener;
        public static Action<string, string> OnLoadReadyListener;
        public static Action<AdResult, string> OnAdListener;
        public static Action<string> OnRewardReadyListener;
        public static Action<TokenResult> OnTokenVerifyFinishedListener;

        // Test hooks.
        public static string AppToken;
        public static bool IsTestMode;

        static bool sInitialized;
        static int sNextToken;
        // Zones with a loaded ad and the ad's token.
        static readonly Dictionary<string, string> sLoaded = new Dictionary<string, string>();

        public static void Initialize(string token, bool isTestMode)
        {
            AppToken = token;
            IsTestMode = isTestMode;
            sInitialized = true;
        }

        public static bool IsInitializeDone() => sInitialized;

        public static void LoadAd(string zone)
        {
            if (!sInitialized)
            {
                Engine.Later(() => OnLoadErrorListener?.Invoke("Tapligh is not initialized", LoadErrorStatus.INTERNAL_ERROR));
                return;
            }
            string token = "tapligh-token-" + (++sNextToken);
            Engine.Later(() =>
            {
                sLoaded[zone] = token;
                OnLoadReadyListener?.Invoke(zone, token);
            });
        }

        /// <summary>
        /// On a later frame: the reward is ready, then the ad closes after a full view. A zone with
        /// no loaded ad is reported as NO_AD_READY.
        /// </summary>
        public static void ShowAd(string zone)
        {
            if (!sLoaded.TryGetValue(zone, out string token))
            {
                Engine.Later(() => OnAdListener?.Invoke(AdResult.NO_AD_READY, ""));
                return;
            }
            sLoaded.Remove(zone);
            Engine.Later(() =>
            {
                OnRewardReadyListener?.Invoke("1");
                OnAdListener?.Invoke(AdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW, token);
            });
        }
    }
}
