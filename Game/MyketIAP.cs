/*
 * Adapts the market-neutral purchase flow to a StoreHandler component on the same GameObject,
 * registering itself as the IBillingListener for every billing callback. Restore asks the handler
 * for purchases and product details together, and OnPurchasesAndDetailsUpdated turns both into
 * IAPManager reports, consuming consumables along the way. A finished purchase only triggers
 * Restore, and consumption results come back through OnConsumeFinished. Errors arrive as numeric
 * codes, which OnError routes either to availability changes or to IAPManager failure callbacks.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MyketIAP : MarketIAP, IBillingListener
{
    #region Fields

    /// <summary>
    /// Set in Init and used by Restore and the consume calls, so Init must run first.
    /// </summary>
    private StoreHandler mHandler;

    #endregion Fields

    #region Implemntation

    public override void GetIapInventoryInfo()
    {
    }

    public override void Init()
    {
        mHandler = GetComponent<StoreHandler>();
        mHandler.SetUpBillingService(this);
    }

    public override void PurchaseProduct(IAPInfo info)
    {
        Product product = new Product();
        product.productId = info.ProductId;
        product.type = info.Type == IAPType.Subscription ? Product.ProductType.Subscription : Product.ProductType.InApp;
        // The market receives "subs" for subscriptions and "inapp" for every other type.
        GetComponent<StoreHandler>().BuyProduct(product.productId, info.Type == IAPType.Subscription ? "subs" : "inapp");
    }

    public override void Restore()
    {
        List<Product> products = new List<Product>();
        foreach (var item in IAPManager.Instance.Infos)
        {
            // Consumables are queried as InApp and every other type as Subscription.
            products.Add(new Product()
            { productId = item.ProductId, type = item.Type == IAPType.Consumable ? Product.ProductType.InApp : Product.ProductType.Subscription });
        }
        mHandler.UpdatePurchasesAndDetails(products.ToArray());
    }

    #endregion Implemntation

    #region Calbacks

    public void OnBillingServiceSetupFinished()
    {
        // Availability turns true only here, and OnError can turn it off again.
        ChangeAvalablity(true);
    }

    public void OnConsumeFinished(string productId, string purchaseToken)
    {
        // Consumption is always reported as Purchased, with only the product ID filled in.
        IAPManager.Instance.OnIAPConsume(new IAPPurchesInfo(productId, PurchaseState.Purchased));
    }

    public void OnError(int errorCode, string errorMessage)
    {
        // Codes 2, 3 and 6 turn availability off, 4 reports a failed restore, 5 a failed consume
        // and 7 a failed purchase; any other code is ignored.
        switch (errorCode)
        {
            case 2:
                ChangeAvalablity(false);
                break;

            case 3:
                ChangeAvalablity(false);
                break;

            case 4:
                IAPManager.Instance.OnRestorFailed(errorMessage);
                break;

            case 5:
                IAPManager.Instance.OnConsumeFailed(errorMessage);
                break;

            case 6:
                ChangeAvalablity(false);
                break;

            case 7:
                IAPManager.Instance.OnPurchesedFailed(errorMessage);
                break;

            default:
                break;
        }
    }

    public void OnPurchaseFinished(Purchase purchase)
    {
        // The purchase is reported through the inventory update that follows, not from here.
        Restore();
    }

    private PurchaseState GetState(int state)
    {
        // Every purchase state maps to Purchased, and the argument is not read.
        return PurchaseState.Purchased;
    }

    public void OnPurchasesAndDetailsUpdated(List<Purchase> purchases, List<ProductDetail> products)
    {
        List<IAPInfo> iapInfos = new List<IAPInfo>();
        string price = string.Empty; string amount = string.Empty;
        for (int i = 0; i < products.Count; i++)
        {
            ProductDetail item = products[i];
            // Only the ten Extended Arabic-Indic digit characters are kept, converted to ASCII
            // digits in order, and the number is used undivided, so a price read as 12500 stays
            // 12500.
            for (int m = 0; m < item.price.Length; m++)
            {
                switch (item.price[m])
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
            for (int m = 0; m < item.title.Length; m++)
            {
                // Digits in the title are joined in order to form Amount, so "500 Coins" gives 500
                // and a title without digits gives 0.
                if (char.IsDigit(item.title[m]))
                {
                    amount += item.title[m];
                }
            }
            iapInfos.Add(
                new IAPInfo(item.productId, price == string.Empty ? 0 : int.Parse(price)
                    , amount == string.Empty ? 0 : int.Parse(amount), GetIAPType(item.type), item.title, item.description));
            price = string.Empty;
            amount = string.Empty;
        }
        List<IAPPurchesInfo> iapPurches = new List<IAPPurchesInfo>();
        foreach (var item in purchases)
        {
            // First throws if a purchase has no matching entry in products, so every owned item
            // must be among the queried products.
            var type = GetIAPType(products.First(x => x.productId == item.productId).type);
            iapPurches.Add(new IAPPurchesInfo(item.productId, GetState(item.purchaseState), type));
            if (type == IAPType.Consumable)
            {
                // Consuming right away keeps consumables out of the next update, and the result
                // arrives in OnConsumeFinished.
                mHandler.ConsumePurchase(item.productId, item.purchaseToken);
            }
        }
        // Purchases are reported before product infos.
        IAPManager.Instance.OnRestorSucceeded(iapPurches);
        IAPManager.Instance.OnGetIapInfosSucceeded(iapInfos);
    }

    private IAPType GetIAPType(string type)
    {
        switch (type)
        {
            case "subs":
                return IAPType.Subscription;

            // Unknown or null type strings are treated as consumable.
            default:
            case "inapp":
                return IAPType.Consumable;
        }
    }

    public void OnPurchasesUpdated(List<Purchase> purchases)
    {
    }

    public void OnUserCancelPurchase(string errorMessage)
    {
        // A user cancellation is reported to IAPManager as a failed purchase.
        IAPManager.Instance.OnPurchesedFailed(errorMessage);
    }

    #endregion Calbacks
}
