// Stand-in for the Charkhooneh in-app billing plugin (InAppHelper, InAppEvents, IabResult,
// Inventory, CharkhoonehPurchase; global namespace) as CharkhoonehIAP calls it.
// Every answer comes through InAppEvents on a later frame; a purchase also takes the game's focus
// away and back, as the store's purchase screen does. Setup succeeds (billing supported). The
// store's catalogue and the owned purchases are empty unless a test fills them (AddProduct,
// AddOwnedPurchase). A purchase ends with the user cancelling it, unpaid, unless the test itself
// called InAppHelper.PayNextPurchase() just before: nothing else can make a purchase succeed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class IabResult
{
    // Response codes of the in-app billing protocol.
    public const int OK = 0;
    public const int ITEM_UNAVAILABLE = 4;
    public const int ITEM_NOT_OWNED = 8;
    public const int USER_CANCELLED = -1005;

    readonly int mResponse;
    readonly string mMessage;

    public IabResult(int response, string message)
    {
        mResponse = response;
        mMessage = message;
    }

    public bool isSuccess() => mResponse == OK;
    public string getMessage() => mMessage;
}

public class CharkhoonehPurchase
{
    readonly string mItemType, mSku;
    readonly int mState;

    public CharkhoonehPurchase(string itemType, string sku, int purchaseState)
    {
        mItemType = itemType;
        mSku = sku;
        mState = purchaseState;
    }

    /// <summary>"inapp" or "subs".</summary>
    public string getItemType() => mItemType;
    public string getSku() => mSku;
    /// <summary>0 when purchased.</summary>
    public int getPurchaseState() => mState;
}

public class CharkhoonehSkuDetails
{
    readonly string mJson;

    public CharkhoonehSkuDetails(string json)
    {
        mJson = json;
    }

    public string getJson() => mJson;
}

public class Inventory
{
    readonly Dictionary<string, CharkhoonehPurchase> mPurchases = new Dictionary<string, CharkhoonehPurchase>();
    readonly Dictionary<string, CharkhoonehSkuDetails> mDetails = new Dictionary<string, CharkhoonehSkuDetails>();

    public Inventory(IEnumerable<CharkhoonehPurchase> purchases, IEnumerable<KeyValuePair<string, CharkhoonehSkuDetails>> details)
    {
        foreach (var p in purchases)
            mPurchases[p.getSku()] = p;
        foreach (var d in details)
            mDetails[d.Key] = d.Value;
    }

    public bool hasPurchase(string sku) => mPurchases.ContainsKey(sku);
    public CharkhoonehPurchase getPurchase(string sku) => mPurchases.TryGetValue(sku, out var p) ? p : null;
    public bool hasDetails(string sku) => mDetails.ContainsKey(sku);
    public CharkhoonehSkuDetails getSkuDetails(string sku) => mDetails.TryGetValue(sku, out var d) ? d : null;
}

public static class InAppEvents
{
    public static event Action<IabResult> OnSetupFinished;
    public static event Action<IabResult, Inventory> OnQueryInventoryFinished;
    public static event Action<IabResult, CharkhoonehPurchase> OnPurchaseFinished;
    public static event Action<IabResult, CharkhoonehPurchase> OnConsumeFinished;

    internal static void SetupFinished(IabResult r) => OnSetupFinished?.Invoke(r);
    internal static void QueryInventoryFinished(IabResult r, Inventory i) => OnQueryInventoryFinished?.Invoke(r, i);
    internal static void PurchaseFinished(IabResult r, CharkhoonehPurchase p) => OnPurchaseFinished?.Invoke(r, p);
    internal static void ConsumeFinished(IabResult r, CharkhoonehPurchase p) => OnConsumeFinished?.Invoke(r, p);

}

public static class InAppHelper
{
    // sku -> details json
    static readonly Dictionary<string, string> sCatalogue = new Dictionary<string, string>();
    static readonly List<CharkhoonehPurchase> sOwned = new List<CharkhoonehPurchase>();
    static bool sPayNext;

    // ---- Test hooks ----

    /// <summary>Puts a product in the store's catalogue (type "inapp" or "subs"). The sku is the store's full sku.</summary>
    public static void AddProduct(string sku, string type, string price, string title, string description)
    {
        sCatalogue[sku] = "{\"productId\":\"" + sku + "\",\"type\":\"" + type + "\",\"price\":\"" + price
            + "\",\"title\":\"" + title + "\",\"description\":\"" + description + "\"}";
    }

    /// <summary>Gives the player an owned purchase of that sku, as if bought earlier (state 0 = purchased).</summary>
    public static void AddOwnedPurchase(string sku, string itemType = "inapp", int purchaseState = 0)
    {
        sOwned.Add(new CharkhoonehPurchase(itemType, sku, purchaseState));
    }

    /// <summary>The next purchase (only that one) is paid, if its sku is in the catalogue.</summary>
    public static void PayNextPurchase()
    {
        sPayNext = true;
    }

    /// <summary>The purchases the player owns now (copy).</summary>
    public static List<CharkhoonehPurchase> OwnedPurchases => new List<CharkhoonehPurchase>(sOwned);

    // ---- The plugin's calls ----

    public static void initHelper(string publicKey, string secretKey01, string secretKey02, bool debugMode)
    {
        Engine.Later(() => InAppEvents.SetupFinished(new IabResult(IabResult.OK, "Setup successful.")));
    }

    /// <summary>All owned purchases, with the details of the asked and owned skus.</summary>
    public static void queryInventory(string[] skus)
    {
        var purchases = new List<CharkhoonehPurchase>(sOwned);
        var wanted = new HashSet<string>(skus.Concat(purchases.Select(x => x.getSku())));
        var details = sCatalogue.Where(x => wanted.Contains(x.Key))
            .Select(x => new KeyValuePair<string, CharkhoonehSkuDetails>(x.Key, new CharkhoonehSkuDetails(x.Value)))
            .ToList();
        var inventory = new Inventory(purchases, details);
        Engine.Later(() => InAppEvents.QueryInventoryFinished(new IabResult(IabResult.OK, "Inventory refresh successful."), inventory));
    }

    public static void launchPurchase(string sku, string payload)
    {
        Purchase(sku, "inapp");
    }

    public static void launchSubscriptionPurchase(string sku, string payload)
    {
        Purchase(sku, "subs");
    }

    static void Purchase(string sku, string itemType)
    {
        bool pay = sPayNext;
        sPayNext = false;
        if (!sCatalogue.ContainsKey(sku))
        {
            Debug.Log("[Charkhooneh] purchase failed, item unavailable: " + sku);
            InStoreActivity(() => InAppEvents.PurchaseFinished(new IabResult(IabResult.ITEM_UNAVAILABLE, "Item unavailable: " + sku), null));
            return;
        }
        if (!pay)
        {
            Debug.Log("[Charkhooneh] purchase cancelled, not paid: " + sku);
            InStoreActivity(() => InAppEvents.PurchaseFinished(new IabResult(IabResult.USER_CANCELLED, "User canceled."), null));
            return;
        }
        var purchase = new CharkhoonehPurchase(itemType, sku, 0);
        sOwned.Add(purchase);
        Debug.Log("[Charkhooneh] purchase paid: " + sku);
        InStoreActivity(() => InAppEvents.PurchaseFinished(new IabResult(IabResult.OK, "Success"), purchase));
    }

    // The store's purchase screen covers the game: next frame the game loses focus and the result
    // arrives, the frame after it gets focus back (CharkhoonehIAP reports on regaining focus).
    static void InStoreActivity(Action result)
    {
        Engine.Later(() =>
        {
            Engine.Broadcast("OnApplicationFocus", false);
            result();
            Engine.Later(() => Engine.Broadcast("OnApplicationFocus", true));
        });
    }

    public static void consumePurchase(CharkhoonehPurchase purchase)
    {
        if (purchase == null || purchase.getPurchaseState() != 0 || !sOwned.Remove(purchase))
        {
            string sku = purchase?.getSku();
            Engine.Later(() => InAppEvents.ConsumeFinished(new IabResult(IabResult.ITEM_NOT_OWNED, "Item not owned: " + sku), purchase));
            return;
        }
        Engine.Later(() => InAppEvents.ConsumeFinished(new IabResult(IabResult.OK, "Successful consume of sku " + purchase.getSku()), purchase));
    }
}
