// Stand-in for the Myket in-app billing plugin (StoreHandler, a component, and IBillingListener)
// as MyketIAP calls it. Product, ProductDetail and Purchase are the repo's own.
// Every answer reaches the listener on a later frame. Setup finishes (billing supported). The
// store's catalogue and the owned purchases are empty unless a test fills them (AddProduct,
// AddOwnedPurchase). A purchase ends with the user cancelling it, unpaid, unless the test itself
// called StoreHandler.PayNextPurchase() just before: nothing else can make a purchase succeed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public interface IBillingListener
{
    void OnBillingServiceSetupFinished();
    void OnPurchasesAndDetailsUpdated(List<Purchase> purchases, List<ProductDetail> products);
    void OnPurchaseFinished(Purchase purchase);
    void OnUserCancelPurchase(string errorMessage);
    void OnConsumeFinished(string productId, string purchaseToken);
    void OnError(int errorCode, string errorMessage);
}

public class StoreHandler : MonoBehaviour
{
    // Error codes as MyketIAP reads them.
    const int ERROR_CONSUME = 5;
    const int ERROR_PURCHASE = 7;

    static readonly List<ProductDetail> sCatalogue = new List<ProductDetail>();
    static readonly List<Purchase> sOwned = new List<Purchase>();
    static bool sPayNext;
    static int sNextOrder;

    IBillingListener mListener;

    // ---- Test hooks ----

    /// <summary>Puts a product in the store's catalogue (type "inapp" or "subs"; price as the store shows it).</summary>
    public static void AddProduct(string productId, string type, string price, string title, string description)
    {
        sCatalogue.RemoveAll(x => x.productId == productId);
        sCatalogue.Add(new ProductDetail { productId = productId, type = type, price = price, title = title, description = description });
    }

    /// <summary>Gives the player an owned purchase of that product, as if bought earlier (state 0 = purchased).</summary>
    public static void AddOwnedPurchase(string productId, int purchaseState = 0)
    {
        sOwned.Add(NewPurchase(productId, purchaseState));
    }

    /// <summary>The next purchase (only that one) is paid, if its product is in the catalogue.</summary>
    public static void PayNextPurchase()
    {
        sPayNext = true;
    }

    /// <summary>The purchases the player owns now (copy).</summary>
    public static List<Purchase> OwnedPurchases => new List<Purchase>(sOwned);

    // ---- The plugin's calls ----

    public void SetUpBillingService(IBillingListener listener)
    {
        mListener = listener;
        Answer(l => l.OnBillingServiceSetupFinished());
    }

    /// <summary>All owned purchases, with the details of the asked and owned products.</summary>
    public void UpdatePurchasesAndDetails(Product[] products)
    {
        var purchases = new List<Purchase>(sOwned);
        var wanted = new HashSet<string>(products.Select(x => x.productId).Concat(purchases.Select(x => x.productId)));
        var details = sCatalogue.Where(x => wanted.Contains(x.productId)).ToList();
        Answer(l => l.OnPurchasesAndDetailsUpdated(purchases, details));
    }

    public void BuyProduct(string productId, string type)
    {
        bool pay = sPayNext;
        sPayNext = false;
        if (!sCatalogue.Any(x => x.productId == productId))
        {
            Debug.Log("[Myket] purchase failed, item unavailable: " + productId);
            Answer(l => l.OnError(ERROR_PURCHASE, "Item unavailable: " + productId));
            return;
        }
        if (!pay)
        {
            Debug.Log("[Myket] purchase cancelled, not paid: " + productId);
            Answer(l => l.OnUserCancelPurchase("User cancelled the purchase of " + productId));
            return;
        }
        var purchase = NewPurchase(productId, 0);
        sOwned.Add(purchase);
        Debug.Log("[Myket] purchase paid: " + productId);
        Answer(l => l.OnPurchaseFinished(purchase));
    }

    public void ConsumePurchase(string productId, string purchaseToken)
    {
        var purchase = sOwned.FirstOrDefault(x => x.productId == productId && x.purchaseToken == purchaseToken && x.purchaseState == 0);
        if (purchase == null)
        {
            Answer(l => l.OnError(ERROR_CONSUME, "Item not owned: " + productId));
            return;
        }
        sOwned.Remove(purchase);
        Answer(l => l.OnConsumeFinished(productId, purchaseToken));
    }

    // The plugin answers on a later frame, and only while this component still exists.
    void Answer(Action<IBillingListener> answer)
    {
        var listener = mListener;
        Engine.Later(() =>
        {
            if (this != null && listener != null)
                answer(listener);
        });
    }

    static Purchase NewPurchase(string productId, int state)
    {
        int n = ++sNextOrder;
        return new Purchase
        {
            orderId = "myket-order-" + n,
            purchaseToken = "myket-token-" + n,
            productId = productId,
            purchaseState = state,
            purchaseTime = DateTime.UtcNow.ToString("o"),
            payload = "",
            packageName = Application.identifier,
            json = "",
        };
    }
}
