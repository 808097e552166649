/*
 * Connects the game's market-neutral purchase flow to the Bazaar billing plugin. Init collects
 * every product ID from IAPManager.Instance.Infos, starts the plugin and hooks its static events,
 * and from then on each plugin result is forwarded to an IAPManager callback. Purchases are not
 * reported directly: a successful purchase triggers Restore, and the inventory result reports
 * owned items, consumes consumables and then republishes product details. Init must run after
 * IAPManager has its product list and before any other method, or mSku stays empty.
 */
using System.Collections.Generic;
using System.Linq;
using BazaarPlugin;

public class CafeBazarIAP : MarketIAP
{
    #region Fields

    public string PublicKey;
    /// <summary>
    /// Product IDs sent to the market on every details or inventory query; only Init fills it.
    /// </summary>
    private List<string> mSku = new List<string>();

    #endregion Fields

    #region Implemntation

    public override void Init()
    {
        foreach (var item in IAPManager.Instance.Infos)
        {
            mSku.Add(item.ProductId);
        }
        BazaarIAB.init(PublicKey);
        // These availability events drive IsIAPAvailable through the base class, which stays false
        // until billingSupportedEvent fires.
        IABEventManager.billingSupportedEvent += () => ChangeAvalablity(true);
        IABEventManager.billingNotSupportedEvent += (x) => ChangeAvalablity(false);
        IABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
        IABEventManager.purchaseFailedEvent += (x) => IAPManager.Instance.OnPurchesedFailed(x);
        IABEventManager.consumePurchaseFailedEvent += (x) => IAPManager.Instance.OnConsumeFailed(x);
        // Consumption results arrive here after queryInventorySucceededEvent calls consumeProduct,
        // and are reported with the state the plugin gives for the consumed purchase.
        IABEventManager.consumePurchaseSucceededEvent +=
            (x) => IAPManager.Instance.OnIAPConsume(new IAPPurchesInfo(x.ProductId, GetState(x.PurchaseState)));
        IABEventManager.querySkuDetailsSucceededEvent += querySkuDetailsSucceededEvent;
        IABEventManager.querySkuDetailsFailedEvent += (x) => IAPManager.Instance.OnGetIapInfosFailed(x);
        IABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        IABEventManager.queryInventoryFailedEvent += (x) => IAPManager.Instance.OnRestorFailed(x);
    }

    public override void GetIapInventoryInfo()
    {
        BazaarIAB.querySkuDetails(mSku.ToArray());
    }

    public override void Restore()
    {
        BazaarIAB.queryInventory(mSku.ToArray());
    }

    public override void PurchaseProduct(IAPInfo info)
    {
        BazaarIAB.purchaseProduct(info.ProductId);
    }

    #endregion Implemntation

    #region Calbacks

    /// <summary>
    /// A finished purchase is not reported here; querying the inventory again makes
    /// queryInventorySucceededEvent report it and consume it if it is consumable.
    /// </summary>
    private void purchaseSucceededEvent(BazaarPurchase item)
    {
        Restore();
    }

    private void queryInventorySucceededEvent(List<BazaarPurchase> arg1, List<BazaarSkuInfo> arg2)
    {
        List<IAPPurchesInfo> purchases = new List<IAPPurchesInfo>();
        foreach (var item in arg1)
        {
            // First throws if the inventory holds a purchase whose product ID has no entry in the
            // returned SKU details, so every owned item must also be among the queried SKUs.
            var type = GetIAPType(arg2.First(x => x.ProductId == item.ProductId).Type);
            purchases.Add(new IAPPurchesInfo(item.ProductId, GetState(item.PurchaseState), type));
            if (type == IAPType.Consumable)
            {
                // Consumables are consumed as soon as they are reported, so the next inventory
                // query no longer lists them, while subscriptions stay owned.
                BazaarIAB.consumeProduct(item.ProductId);
            }
        }
        IAPManager.Instance.OnRestorSucceeded(purchases);
        // The SKU details that come with the inventory are also published as product infos, so a
        // restore refreshes prices too.
        querySkuDetailsSucceededEvent(arg2);
    }

    private IAPType GetIAPType(string type)
    {
        switch (type)
        {
            case "subs":
                return IAPType.Subscription;

            // Any type other than "subs", including null or an unknown string, is treated as
            // consumable.
            default:
            case "inapp":
                return IAPType.Consumable;
        }
    }

    private PurchaseState GetState(BazaarPurchase.BazaarPurchaseState state)
    {
        switch (state)
        {
            case BazaarPurchase.BazaarPurchaseState.Purchased:
                return PurchaseState.Purchased;

            case BazaarPurchase.BazaarPurchaseState.Refunded:
                return PurchaseState.Refunded;

            // Canceled and any state not listed both map to Canceled.
            default:
            case BazaarPurchase.BazaarPurchaseState.Canceled:
                return PurchaseState.Canceled;
        }
    }

    private void querySkuDetailsSucceededEvent(List<BazaarSkuInfo> obj)
    {
        List<IAPInfo> iapInfos = new List<IAPInfo>();
        string price = string.Empty; string amount = string.Empty;
        for (int i = 0; i < obj.Count; i++)
        {
            BazaarSkuInfo item = obj[i];
            // Only the ten Extended Arabic-Indic digit characters are kept, converted to ASCII
            // digits in order; separators, currency text and ASCII digits in the price string are
            // skipped.
            for (int m = 0; m < item.Price.Length; m++)
            {
                switch (item.Price[m])
                {
                    case '۰':
                        price += "0"; break;

                    case '۱':
                        price += "1"; break;

                    case '۲':
                        price += "2"; break;

                    case '۳':
                        price += "3"; break;

                    case '۴':
                        price += "4"; break;

                    case '۵':
                        price += "5"; break;

                    case '۶':
                        price += "6"; break;

                    case '۷':
                        price += "7"; break;

                    case '۸':
                        price += "8"; break;

                    case '۹':
                        price += "9"; break;
                }
            }
            for (int m = 0; m < item.Title.Length; m++)
            {
                // Every character char.IsDigit accepts is kept in order, so a title like "500
                // Coins" gives 500 and "2x100" gives 2100.
                if (char.IsDigit(item.Title[m]))
                {
                    amount += item.Title[m];
                }
            }
            iapInfos.Add(
                new IAPInfo(item.ProductId, price == string.Empty ? 0 : int.Parse(price) / 10
                    , amount == string.Empty ? 0 : int.Parse(amount), GetIAPType(item.Type), item.Title, item.Description));
            // Both buffers are declared outside the loop, so they are reset here for each SKU.
            price = string.Empty;
            amount = string.Empty;
        }
        IAPManager.Instance.OnGetIapInfosSucceeded(iapInfos);
    }

    #endregion Calbacks
}
