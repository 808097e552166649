// Not a stand-in itself: one call for tests to put every SDK and phone stand-in in stubs/ back to
// its first state (records, catalogues, owned purchases, pending PayNextPurchase, SDK listeners
// and event subscribers), e.g. beside UnityEngine.Engine.Reset() between tests.
using System;

public static class StandIns
{
    public static void ResetAll()
    {
        TapsellSDK.Tapsell.Reset();
        TapsellPlusSDK.TapsellPlus.Reset();
        Tapligh.Reward.Reset();
        BazaarPlugin.BazaarIAB.Reset();
        StoreHandler.Reset();
        InAppHelper.Reset();
        GameAnalyticsSDK.GameAnalytics.Reset();
        AppMetrica.Reset();
        ir.brisato.Unity.UniyInterface.Reset();
    }
}
