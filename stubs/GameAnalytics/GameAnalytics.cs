// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK.GameAnalytics) as Analytics calls it; the
// enums are the repo's own (Game/GameAnalyticsSDK/GameAnalyticsEnums.cs).
// No network: each event is kept in GameAnalytics.Events (as text, e.g. "Design:Battle_Start")
// and logged.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        // Test hooks.
        public static bool Initialized;
        /// <summary>
        /// Every event in order: "Design:&lt;name&gt;", "Error:&lt;severity&gt;:&lt;message&gt;",
        /// "Progression:&lt;status&gt;:&lt;progression&gt;",
        /// "Resource:&lt;flow&gt;:&lt;currency&gt;:&lt;amount&gt;:&lt;itemType&gt;:&lt;itemId&gt;",
        /// "Business:&lt;currency&gt;:&lt;amount&gt;:&lt;itemType&gt;:&lt;itemId&gt;:&lt;cartType&gt;".
        /// </summary>
        public static readonly List<string> Events = new List<string>();

        public static void Initialize()
        {
            Initialized = true;
            Debug.Log("[GameAnalytics] initialized");
        }

        public static void NewDesignEvent(string eventName)
        {
            Record("Design:" + eventName);
        }

        public static void NewErrorEvent(GAErrorSeverity severity, string message)
        {
            Record("Error:" + severity + ":" + message);
        }

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01)
        {
            Record("Progression:" + progressionStatus + ":" + progression01);
        }

        public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
        {
            Record("Resource:" + flowType + ":" + currency + ":" + amount.ToString(CultureInfo.InvariantCulture) + ":" + itemType + ":" + itemId);
        }

        public static void NewBusinessEvent(string currency, int amount, string itemType, string itemId, string cartType)
        {
            Record("Business:" + currency + ":" + amount + ":" + itemType + ":" + itemId + ":" + cartType);
        }

        static void Record(string e)
        {
            Events.Add(e);
            Debug.Log("[GameAnalytics] " + e);
        }
    }
}
