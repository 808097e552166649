/*
 * Maps each ad provider and zone type to a zone ID, and each provider to its app key, in both
 * directions, and ranks providers by preference. Controllers call ZoneID to turn a zone type into
 * the string their SDK expects. They call AdType to turn a zone string from an SDK callback back
 * into a zone type, so the two directions must agree for each provider. CompairProrty reads
 * ProviderOrder to decide whether one provider outranks another.
 */
using System.Collections.Generic;
using System.Linq;

public static class AdManagerExtentions
{
    public static string AdsSDKKey = "YOUR_ADS_SDK_KEY";
    /// <summary>
    /// Keyed first by provider, then by zone type; only TapsellPlus, Tapligh and Tapsell have
    /// entries.
    /// </summary>
    public static Dictionary<AdProviders, Dictionary<AdZoneType, string>> ZoneIDs = new Dictionary<AdProviders, Dictionary<AdZoneType, string>>()
    {
        { AdProviders.TapsellPlus,new Dictionary<AdZoneType, string>()
        {
            {AdZoneType.FreeGem ,      "YOUR_FREE_GEM_ZONE_ID" },
            {AdZoneType.Interstitial,  "YOUR_INTERSTITIAL_ZONE_ID" },
            {AdZoneType.DoubleCoin ,  "YOUR_DOUBLE_COIN_ZONE_ID" },
            {AdZoneType.GameNativeBanner,    "YOUR_GAME_NATIVE_BANNER_ZONE_ID" },
            {AdZoneType.MenuNativeBanner,     "YOUR_MENU_NATIVE_BANNER_ZONE_ID" },
            {AdZoneType.LastChance ,  "YOUR_LAST_CHANCE_ZONE_ID" },
            {AdZoneType.GetEnergy ,  "YOUR_GET_ENERGY_ZONE_ID" }
        } },
        { AdProviders.Tapligh,new Dictionary<AdZoneType, string>()
        {
            {AdZoneType.FreeGem ,      "YOUR_TAPLIGH_FREE_GEM_ZONE_ID" },
            {AdZoneType.Interstitial,  "YOUR_TAPLIGH_INTERSTITIAL_ZONE_ID" },
            {AdZoneType.DoubleCoin ,  "YOUR_TAPLIGH_DOUBLE_COIN_ZONE_ID" },
            {AdZoneType.GameNativeBanner,    "YOUR_GAME_NATIVE_BANNER_ZONE_ID" },
            {AdZoneType.MenuNativeBanner,     "YOUR_MENU_NATIVE_BANNER_ZONE_ID" },
            {AdZoneType.LastChance ,  "YOUR_TAPLIGH_LAST_CHANCE_ZONE_ID" },
             {AdZoneType.GetEnergy ,  "" }
        } },
        { AdProviders.Tapsell,new Dictionary<AdZoneType, string>()
        {
            {AdZoneType.FreeGem ,      "YOUR_FREE_GEM_ZONE_ID" },
            {AdZoneType.Interstitial,  "YOUR_INTERSTITIAL_ZONE_ID" },
            {AdZoneType.DoubleCoin ,  "YOUR_DOUBLE_COIN_ZONE_ID" },
            {AdZoneType.GameNativeBanner,    "YOUR_GAME_NATIVE_BANNER_ZONE_ID" },
            {AdZoneType.MenuNativeBanner,     "YOUR_MENU_NATIVE_BANNER_ZONE_ID" },
            {AdZoneType.LastChance ,  "YOUR_LAST_CHANCE_ZONE_ID" },
            {AdZoneType.GetEnergy ,  "YOUR_GET_ENERGY_ZONE_ID" }
        } },
         };


    /// <summary>
    /// Throws KeyNotFoundException when the provider or the zone type has no entry.
    /// </summary>
    public static string ZoneID(this AdZoneType type, AdProviders provider) => ZoneIDs[provider][type];
    /// <summary>
    /// Interstitial and both native banner types return false.
    /// </summary>
    public static bool IsRewarded(this AdZoneType type) => type == AdZoneType.DoubleCoin || type == AdZoneType.FreeGem || type == AdZoneType.LastChance || type == AdZoneType.GetEnergy;
    /// <summary>
    /// Reverse lookup that returns the key of the first entry whose ID equals zoneId; First throws
    /// InvalidOperationException when no entry matches.
    /// </summary>
    public static AdZoneType AdType(this string zoneId, AdProviders provider) => ZoneIDs[provider].First(y => y.Value == zoneId).Key;
    private static Dictionary<AdProviders, string> mKeys = new Dictionary<AdProviders, string>()
     {
         { AdProviders.Tapsell,"YOUR_TAPSELL_APP_KEY"},
         { AdProviders.TapsellPlus,"YOUR_TAPSELL_APP_KEY"},
         { AdProviders.Tapligh,"YOUR_TAPLIGH_APP_KEY"},
     };

    public static string Key(this AdProviders provider) => mKeys[provider];

    /// <summary>
    /// Earlier entries win in CompairProrty.
    /// </summary>
    public static AdProviders[] ProviderOrder = new AdProviders[]
    {
        AdProviders.TapsellPlus,
        AdProviders.Tapligh,
        AdProviders.SabaSell,
        AdProviders.RikaAd,
        AdProviders.Tapsell,
    };
    /// <summary>
    /// Returns true only when nextProvider appears before currentProvider in ProviderOrder.
    /// Example: with current Tapsell and next Tapligh, the loop reaches Tapligh first and returns
    /// true; with current TapsellPlus and next Tapligh, it hits TapsellPlus first and returns
    /// false. Equal providers give false, and so does a next provider that is absent from the list.
    /// </summary>
    public static bool CompairProrty(AdProviders currentProvider, AdProviders nextProvider)
    {
        foreach (var provider in ProviderOrder)
        {
            if (provider == nextProvider)
                return provider != currentProvider;
            else if (provider == currentProvider)
                return false;
        }
        return false;
    }
}
