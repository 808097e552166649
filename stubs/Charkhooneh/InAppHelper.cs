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

    public CharkhoonehPurchase(string itemType, string sku)
    {
        mItemType = itemType;
        mSku = sku;
    }

    /// <summary>"inapp" or "subs".</summary>
    public string getItemType() => mItemType;
    public string getSku() => mSku;
    /// <summary>0: purchased (the stand-in holds only purchased products).</summary>
    public int getPurchaseState() => 0;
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
    readonly Dictionary<string, string> mDetails;

    /// <summary>The purchases, and the details json of their skus.</summary>
    public Inventory(IEnumerable<CharkhoonehPurchase> purchases, Dictionary<string, string> details)
    {
        foreach (var p in purchases)
            mPurchases[p.getSku()] = p;
        mDetails = details;
    }

    public bool hasPurchase(string sku) => mPurchases.ContainsKey(sku);
    public CharkhoonehPurchase getPurchase(string sku) => mPurchases[sku];
    public bool hasDetails(string sku) => mDetails.ContainsKey(sku);
    public CharkhoonehSkuDetails getSkuDetails(string sku) => new CharkhoonehSkuDetails(mDetails[sku]);
}

/// <summary>The plugin's events, raised by InAppHelper.</summary>
public static class InAppEvents
{
    public static Action<IabResult> OnSetupFinished;
    public static Action<IabResult, Inventory> OnQueryInventoryFinished;
    public static Action<IabResult, CharkhoonehPurchase> OnPurchaseFinished;
    public static Action<IabResult, CharkhoonehPurchase> OnConsumeFinished;
}

public static class InAppHelper
{
    // sku -> details json
    static readonly Dictionary<string, string> sCatalogue = new Dictionary<string, string>();
    static bool sPayNext;

    // ---- Test hooks ----

    /// <summary>The purchases the player owns now.</summary>
    public static readonly List<CharkhoonehPurchase> OwnedPurchases = new List<CharkhoonehPurchase>();

    /// <summary>Puts a product in the store's catalogue (type "inapp" or "subs"). The sku is the store's full sku.</summary>
    public static void AddProduct(string sku, string type, string price, string title, string description)
    {
        sCatalogue[sku] = "{\"productId\":\"" + sku + "\",\"type\":\"" + type + "\",\"price\":\"" + price
            + "\",\"title\":\"" + title + "\",\"description\":\"" + description + "\"}";
    }

    /// <summary>Gives the player a purchase of that sku ("inapp" or "subs"), as if bought earlier.</summary>
    public static void AddOwnedPurchase(string sku, string itemType)
    {
        OwnedPurchases.Add(new CharkhoonehPurchase(itemType, sku));
    }

    /// <summary>The next purchase (only that one) is paid.</summary>
    public static void PayNextPurchase()
    {
        sPayNext = true;
    }

    // ---- The plugin's calls ----

    public static void initHelper(string publicKey, string secretKey01, string secretKey02, bool debugMode)
    {
        Engine.Later(() => InAppEvents.OnSetupFinished?.Invoke(new IabResult(IabResult.OK, "Setup successful.")));
    }

    /// <summary>All owned purchases, with the details of the asked and owned skus.</summary>
    public static void queryInventory(string[] skus)
    {
        var purchases = new List<CharkhoonehPurchase>(OwnedPurchases);
        var wanted = new HashSet<string>(skus.Concat(purchases.Select(x => x.getSku())));
        var inventory = new Inventory(purchases, sCatalogue.Where(x => wanted.Contains(x.Key)).ToDictionary(x => x.Key, x => x.Value));
        Engine.Later(() => InAppEvents.OnQueryInventoryFinished?.Invoke(new IabResult(IabResult.OK, "Inventory refresh successful."), inventory));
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
        if (!pay)
        {
            Debug.Log("[Charkhooneh] purchase cancelled, not paid: " + sku);
            InStoreActivity(new IabResult(IabResult.USER_CANCELLED, "User canceled."), null);
            return;
        }
        var purchase = new CharkhoonehPurchase(itemType, sku);
        OwnedPurchases.Add(purchase);
        Debug.Log("[Charkhooneh] purchase paid: " + sku);
        InStoreActivity(new IabResult(IabResult.OK, "Success"), purchase);
    }

    // The store's purchase screen covers the game: next frame the game loses focus and the result
    // arrives, the frame after it gets focus back (CharkhoonehIAP reports on regaining focus).
    static void InStoreActivity(IabResult result, CharkhoonehPurchase purchase)
    {
        Engine.Later(() =>
        {
            Engine.Broadcast("OnApplicationFocus", false);
            InAppEvents.OnPurchaseFinished?.Invoke(result, purchase);
            Engine.Later(() => Engine.Broadcast("OnApplicationFocus", true));
        });
    }

    public static void consumePurchase(CharkhoonehPurchase purchase)
    {
        var result = OwnedPurchases.Remove(purchase)
            ? new IabResult(IabResult.OK, "Successful consume of sku " + purchase.getSku())
            : new IabResult(IabResult.ITEM_NOT_OWNED, "Item not owned: " + purchase.getSku());
        Engine.Later(() => InAppEvents.OnConsumeFinished?.Invoke(result, purchase));
    }
}
