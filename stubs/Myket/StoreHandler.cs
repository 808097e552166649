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
    // The error code of a failed consume, as MyketIAP reads it.
    const int ERROR_CONSUME = 5;

    static readonly List<ProductDetail> sCatalogue = new List<ProductDetail>();
    static bool sPayNext;
    static int sNextToken;

    IBillingListener mListener;

    // ---- Test hooks ----

    /// <summary>The purchases the player owns now.</summary>
    public static readonly List<Purchase> OwnedPurchases = new List<Purchase>();

    /// <summary>Puts a product in the store's catalogue (type "inapp" or "subs"; price as the store shows it).</summary>
    public static void AddProduct(string productId, string type, string price, string title, string description)
    {
        sCatalogue.Add(new ProductDetail { productId = productId, type = type, price = price, title = title, description = description });
    }

    /// <summary>Gives the player a purchase of that product, as if bought earlier.</summary>
    public static void AddOwnedPurchase(string productId)
    {
        OwnedPurchases.Add(NewPurchase(productId));
    }

    /// <summary>The next purchase (only that one) is paid.</summary>
    public static void PayNextPurchase()
    {
        sPayNext = true;
    }

    // ---- The plugin's calls ----

    public void SetUpBillingService(IBillingListener listener)
    {
        mListener = listener;
        Answer(l => l.OnBillingServiceSetupFinished());
    }

    /// <summary>All owned purchases, with the details of the asked and owned products.</summary>
    public void UpdatePurchasesAndDetails(Product[] products)
    {
        var purchases = new List<Purchase>(OwnedPurchases);
        var wanted = new HashSet<string>(products.Select(x => x.productId).Concat(purchases.Select(x => x.productId)));
        var details = sCatalogue.Where(x => wanted.Contains(x.productId)).ToList();
        Answer(l => l.OnPurchasesAndDetailsUpdated(purchases, details));
    }

    public void BuyProduct(string productId, string type)
    {
        bool pay = sPayNext;
        sPayNext = false;
        if (!pay)
        {
            Debug.Log("[Myket] purchase cancelled, not paid: " + productId);
            Answer(l => l.OnUserCancelPurchase("User cancelled the purchase of " + productId));
            return;
        }
        var purchase = NewPurchase(productId);
        OwnedPurchases.Add(purchase);
        Debug.Log("[Myket] purchase paid: " + productId);
        Answer(l => l.OnPurchaseFinished(purchase));
    }

    public void ConsumePurchase(string productId, string purchaseToken)
    {
        if (OwnedPurchases.RemoveAll(x => x.purchaseToken == purchaseToken) == 0)
        {
            Answer(l => l.OnError(ERROR_CONSUME, "Item not owned: " + productId));
            return;
        }
        Answer(l => l.OnConsumeFinished(productId, purchaseToken));
    }

    void Answer(Action<IBillingListener> answer)
    {
        Engine.Later(() => answer(mListener));
    }

    /// <summary>A purchased (state 0) purchase with its own token.</summary>
    static Purchase NewPurchase(string productId)
    {
        return new Purchase { productId = productId, purchaseToken = "myket-token-" + ++sNextToken };
    }
}
