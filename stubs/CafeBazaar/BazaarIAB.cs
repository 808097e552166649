// Stand-in for the Cafe Bazaar in-app billing plugin (namespace BazaarPlugin: BazaarIAB,
// IABEventManager, BazaarPurchase, BazaarSkuInfo) as CafeBazarIAP calls it.
// Every answer comes through IABEventManager on a later frame. Setup reports billing supported.
// The store's catalogue and the owned purchases are empty unless a test fills them
// (AddProduct, AddOwnedPurchase). A purchase fails unpaid, unless the test itself called
// PayNextPurchase() just before: nothing else can make a purchase succeed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BazaarPlugin
{
    public class BazaarPurchase
    {
        public enum BazaarPurchaseState
        {
            Purchased,
            Canceled,
            Refunded
        }

        public string ProductId { get; private set; }
        /// <summary>The stand-in holds only purchased products.</summary>
        public BazaarPurchaseState PurchaseState => BazaarPurchaseState.Purchased;

        public BazaarPurchase(string productId)
        {
            ProductId = productId;
        }
    }

    public class BazaarSkuInfo
    {
        public string ProductId { get; private set; }
        /// <summary>"inapp" or "subs".</summary>
        public string Type { get; private set; }
        public string Price { get; private set; }
        public string Title { get; private set; }
        public string Description { get; private set; }

        public BazaarSkuInfo(string productId, string type, string price, string title, string description)
        {
            ProductId = productId;
            Type = type;
            Price = price;
            Title = title;
            Description = description;
        }
    }

    /// <summary>The plugin's events, raised by BazaarIAB; setup and queries never fail here.</summary>
    public static class IABEventManager
    {
        public static Action billingSupportedEvent;
        public static Action<string> billingNotSupportedEvent;
        public static Action<BazaarPurchase> purchaseSucceededEvent;
        public static Action<string> purchaseFailedEvent;
        public static Action<BazaarPurchase> consumePurchaseSucceededEvent;
        public static Action<string> consumePurchaseFailedEvent;
        public static Action<List<BazaarSkuInfo>> querySkuDetailsSucceededEvent;
        public static Action<string> querySkuDetailsFailedEvent;
        public static Action<List<BazaarPurchase>, List<BazaarSkuInfo>> queryInventorySucceededEvent;
        public static Action<string> queryInventoryFailedEvent;
    }

    public static class BazaarIAB
    {
        static readonly List<BazaarSkuInfo> sCatalogue = new List<BazaarSkuInfo>();
        static bool sPayNext;

        // ---- Test hooks ----

        /// <summary>The purchases the player owns now.</summary>
        public static readonly List<BazaarPurchase> OwnedPurchases = new List<BazaarPurchase>();

        /// <summary>Puts a product in the store's catalogue (type "inapp" or "subs"; price as the store shows it).</summary>
        public static void AddProduct(string productId, string type, string price, string title, string description)
        {
            sCatalogue.Add(new BazaarSkuInfo(productId, type, price, title, description));
        }

        /// <summary>Gives the player a purchase of that product, as if bought earlier.</summary>
        public static void AddOwnedPurchase(string productId)
        {
            OwnedPurchases.Add(new BazaarPurchase(productId));
        }

        /// <summary>The next purchase (only that one) is paid.</summary>
        public static void PayNextPurchase()
        {
            sPayNext = true;
        }

        // ---- The plugin's calls ----

        public static void init(string publicKey)
        {
            Engine.Later(() => IABEventManager.billingSupportedEvent?.Invoke());
        }

        public static void querySkuDetails(string[] skus)
        {
            var found = Details(skus);
            Engine.Later(() => IABEventManager.querySkuDetailsSucceededEvent?.Invoke(found));
        }

        /// <summary>All owned purchases, with the details of the asked and owned products.</summary>
        public static void queryInventory(string[] skus)
        {
            var purchases = new List<BazaarPurchase>(OwnedPurchases);
            var details = Details(skus.Concat(purchases.Select(x => x.ProductId)));
            Engine.Later(() => IABEventManager.queryInventorySucceededEvent?.Invoke(purchases, details));
        }

        public static void purchaseProduct(string productId)
        {
            bool pay = sPayNext;
            sPayNext = false;
            if (!pay)
            {
                Debug.Log("[Bazaar] purchase canceled, not paid: " + productId);
                Engine.Later(() => IABEventManager.purchaseFailedEvent?.Invoke("User canceled the purchase of " + productId));
                return;
            }
            var purchase = new BazaarPurchase(productId);
            OwnedPurchases.Add(purchase);
            Debug.Log("[Bazaar] purchase paid: " + productId);
            Engine.Later(() => IABEventManager.purchaseSucceededEvent?.Invoke(purchase));
        }

        public static void consumeProduct(string productId)
        {
            var purchase = OwnedPurchases.FirstOrDefault(x => x.ProductId == productId);
            if (purchase == null)
            {
                Engine.Later(() => IABEventManager.consumePurchaseFailedEvent?.Invoke("Item not owned: " + productId));
                return;
            }
            OwnedPurchases.Remove(purchase);
            Engine.Later(() => IABEventManager.consumePurchaseSucceededEvent?.Invoke(purchase));
        }

        static List<BazaarSkuInfo> Details(IEnumerable<string> skus)
        {
            var wanted = new HashSet<string>(skus);
            return sCatalogue.Where(x => wanted.Contains(x.ProductId)).ToList();
        }
    }
}
