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
        public BazaarPurchaseState PurchaseState { get; private set; }

        public BazaarPurchase(string productId, BazaarPurchaseState state)
        {
            ProductId = productId;
            PurchaseState = state;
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

    public static class IABEventManager
    {
        public static event Action billingSupportedEvent;
        public static event Action<string> billingNotSupportedEvent;
        public static event Action<BazaarPurchase> purchaseSucceededEvent;
        public static event Action<string> purchaseFailedEvent;
        public static event Action<BazaarPurchase> consumePurchaseSucceededEvent;
        public static event Action<string> consumePurchaseFailedEvent;
        public static event Action<List<BazaarSkuInfo>> querySkuDetailsSucceededEvent;
        public static event Action<string> querySkuDetailsFailedEvent;
        public static event Action<List<BazaarPurchase>, List<BazaarSkuInfo>> queryInventorySucceededEvent;
        public static event Action<string> queryInventoryFailedEvent;

        internal static void BillingSupported() => billingSupportedEvent?.Invoke();
        internal static void PurchaseSucceeded(BazaarPurchase p) => purchaseSucceededEvent?.Invoke(p);
        internal static void PurchaseFailed(string error) => purchaseFailedEvent?.Invoke(error);
        internal static void ConsumeSucceeded(BazaarPurchase p) => consumePurchaseSucceededEvent?.Invoke(p);
        internal static void ConsumeFailed(string error) => consumePurchaseFailedEvent?.Invoke(error);
        internal static void SkuDetails(List<BazaarSkuInfo> skus) => querySkuDetailsSucceededEvent?.Invoke(skus);
        internal static void Inventory(List<BazaarPurchase> purchases, List<BazaarSkuInfo> skus) =>
            queryInventorySucceededEvent?.Invoke(purchases, skus);

    }

    public static class BazaarIAB
    {
        static readonly List<BazaarSkuInfo> sCatalogue = new List<BazaarSkuInfo>();
        static readonly List<BazaarPurchase> sOwned = new List<BazaarPurchase>();
        static bool sPayNext;

        // ---- Test hooks ----

        /// <summary>Puts a product in the store's catalogue (type "inapp" or "subs"; price as the store shows it).</summary>
        public static void AddProduct(string productId, string type, string price, string title, string description)
        {
            sCatalogue.RemoveAll(x => x.ProductId == productId);
            sCatalogue.Add(new BazaarSkuInfo(productId, type, price, title, description));
        }

        /// <summary>Gives the player an owned purchase of that product, as if bought earlier.</summary>
        public static void AddOwnedPurchase(string productId,
            BazaarPurchase.BazaarPurchaseState state = BazaarPurchase.BazaarPurchaseState.Purchased)
        {
            sOwned.Add(new BazaarPurchase(productId, state));
        }

        /// <summary>The next purchase (only that one) is paid, if its product is in the catalogue.</summary>
        public static void PayNextPurchase()
        {
            sPayNext = true;
        }

        /// <summary>The purchases the player owns now (read-only copy).</summary>
        public static List<BazaarPurchase> OwnedPurchases => new List<BazaarPurchase>(sOwned);

        // ---- The plugin's calls ----

        public static void init(string publicKey)
        {
            Engine.Later(IABEventManager.BillingSupported);
        }

        public static void querySkuDetails(string[] skus)
        {
            var found = Details(skus);
            Engine.Later(() => IABEventManager.SkuDetails(found));
        }

        /// <summary>All owned purchases, with the details of the asked and owned products.</summary>
        public static void queryInventory(string[] skus)
        {
            var purchases = new List<BazaarPurchase>(sOwned);
            var details = Details(skus.Concat(purchases.Select(x => x.ProductId)));
            Engine.Later(() => IABEventManager.Inventory(purchases, details));
        }

        public static void purchaseProduct(string productId)
        {
            bool pay = sPayNext;
            sPayNext = false;
            if (!sCatalogue.Any(x => x.ProductId == productId))
            {
                Debug.Log("[Bazaar] purchase failed, item unavailable: " + productId);
                Engine.Later(() => IABEventManager.PurchaseFailed("Item unavailable: " + productId));
                return;
            }
            if (!pay)
            {
                Debug.Log("[Bazaar] purchase canceled, not paid: " + productId);
                Engine.Later(() => IABEventManager.PurchaseFailed("User canceled the purchase of " + productId));
                return;
            }
            var purchase = new BazaarPurchase(productId, BazaarPurchase.BazaarPurchaseState.Purchased);
            sOwned.Add(purchase);
            Debug.Log("[Bazaar] purchase paid: " + productId);
            Engine.Later(() => IABEventManager.PurchaseSucceeded(purchase));
        }

        public static void consumeProduct(string productId)
        {
            var purchase = sOwned.FirstOrDefault(x => x.ProductId == productId
                && x.PurchaseState == BazaarPurchase.BazaarPurchaseState.Purchased);
            if (purchase == null)
            {
                Engine.Later(() => IABEventManager.ConsumeFailed("Item not owned: " + productId));
                return;
            }
            sOwned.Remove(purchase);
            Engine.Later(() => IABEventManager.ConsumeSucceeded(purchase));
        }

        static List<BazaarSkuInfo> Details(IEnumerable<string> skus)
        {
            var wanted = new HashSet<string>(skus);
            return sCatalogue.Where(x => wanted.Contains(x.ProductId)).ToList();
        }
    }
}
