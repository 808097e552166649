// Stand-in for the Tapligh ad SDK (Tapligh.Reward) as TaplighControler calls it. Its listeners use
// the game's own global enums AdResult, LoadErrorStatus and TokenResult.
// No network: initialization is done at once, a load answers "ready" on a later frame, and a shown
// ad is reported on a later frame as closed after a full view.
using System;
using UnityEngine;

namespace Tapligh
{
    public static class Reward
    {
        // Set by the game; this stand-in raises no load errors and verifies no tokens.
        public static Action<string, LoadErrorStatus> OnLoadErrorListener;
        public static Action<TokenResult> OnTokenVerifyFinishedListener;
        public static Action<string, string> OnLoadReadyListener;
        public static Action<AdResult, string> OnAdListener;
        public static Action<string> OnRewardReadyListener;

        // Test hook.
        public static string AppToken;

        static bool sInitialized;

        public static void Initialize(string token, bool isTestMode)
        {
            AppToken = token;
            sInitialized = true;
        }

        public static bool IsInitializeDone() => sInitialized;

        /// <summary>The ad's token names its zone.</summary>
        public static void LoadAd(string zone)
        {
            Engine.Later(() => OnLoadReadyListener?.Invoke(zone, "tapligh-" + zone));
        }

        /// <summary>On a later frame: the reward is ready, then the ad closes after a full view.</summary>
        public static void ShowAd(string zone)
        {
            Engine.Later(() =>
            {
                OnRewardReadyListener?.Invoke("1");
                OnAdListener?.Invoke(AdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW, "tapligh-" + zone);
            });
        }
    }
}
