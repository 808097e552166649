/*
 * Adapts the market-neutral purchase flow to the Charkhooneh InAppHelper plugin, whose SKUs are
 * the game's product IDs with the CharkhoonehSku prefix in front. Init builds the prefixed SKU
 * list, starts the helper and hooks InAppEvents, and each result has the prefix removed before it
 * reaches IAPManager. Purchase results are only recorded in two flags and acted on when the app
 * regains focus: a success runs Restore and a failure is reported. Restore queries the inventory,
 * reports owned items and consumes consumables, and the consume outcome then arrives in
 * onConsumeFinished.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharkhoonehIAP : MarketIAP
{
    #region Fields

    /// <summary>
    /// Set by onPurchaseFinished and cleared by OnApplicationFocus once the result has been
    /// handled.
    /// </summary>
    private bool IsPurched;
    private bool IsPurcheFailed;

    /// <summary>
    /// Market SKUs, each being CharkhoonehSku followed by a product ID from
    /// IAPManager.Instance.Infos.
    /// </summary>
    private List<string> mSku = new List<string>();
    private string mPublicKey =
        "YOUR_MARKET_PUBLIC_KEY";

    private string mSecretkey01 =
        "YOUR_SECRET_KEY_01";

    private string MsecretKey02 =
        "YOUR_SECRET_KEY_02";
    /// <summary>
    /// This prefix links game product IDs to market SKUs, so changing it changes every SKU sent to
    /// the market.
    /// </summary>
    public string CharkhoonehSku = "Charkhoone Be Ye Shenasheh Bishtar Niaz Dare";

    #endregion Fields

    #region Public Methods

    public override void Init()
    {
        foreach (var item in IAPManager.Instance.Infos)
        {
            // Calling Init more than once adds the SKUs again and subscribes the handlers a second
            // time.
            mSku.Add(GetCharkhoonehSKU(item.ProductId));
        }
        InAppHelper.initHelper(mPublicKey, mSecretkey01, MsecretKey02
             , true);
        InAppEvents.OnSetupFinished += onSetupFinished;
        InAppEvents.OnQueryInventoryFinished += onQueryInventoryFinished;
        InAppEvents.OnPurchaseFinished += onPurchaseFinished;
        InAppEvents.OnConsumeFinished += onConsumeFinished;

    }

    public override void GetIapInventoryInfo()
    {
    }

    /// <summary>
    /// For product ID "coins100", the market SKU is CharkhoonehSku followed directly by "coins100".
    /// </summary>
    public string GetCharkhoonehSKU(string globalSku)
    {
        return CharkhoonehSku + globalSku;
    }

    private string GetGlobalSKU(string marketSKU)
    {
        // Replace removes every occurrence of the prefix, not only a leading one, so a product ID
        // that itself contains the prefix text would also lose it.
        return marketSKU.Replace(CharkhoonehSku, "");
    }

    public override void PurchaseProduct(IAPInfo info)
    {
        TestLog("Start purches " + info.ProductId);
        // Subscriptions use a separate launch call, and every non-subscription type goes through
        // launchPurchase.
        if (info.Type == IAPType.Consumable)
        {
            InAppHelper.launchPurchase(GetCharkhoonehSKU(info.ProductId), "");
        }
        else
        {
            InAppHelper.launchSubscriptionPurchase(GetCharkhoonehSKU(info.ProductId), "");
        }
    }

    public override void Restore()
    {
        string[] skus = mSku.ToArray();
        InAppHelper.queryInventory(skus);
    }

    #endregion Public Methods

    #region Calbacks

    public void onSetupFinished(IabResult result)
    {
        TestLog("setup\n" + result.getMessage());

        ChangeAvalablity(result.isSuccess());
    }

    public void onQueryInventoryFinished(IabResult result, Inventory inventory)
    {
        TestLog("Charkhooneh Restored " + result.getMessage());
        if (result.isSuccess())
        {
            List<IAPPurchesInfo> Purchesedinfos = new List<IAPPurchesInfo>();
            List<IAPInfo> IAPinfos = new List<IAPInfo>();
            if (inventory != null)
            {
                TestLog("Charkhooneh Has Inventory");
                // Each known SKU is looked up instead of walking the inventory, so purchases of
                // SKUs not in mSku are never reported.
                foreach (var sku in mSku)
                {
                    if (inventory.hasPurchase(sku))
                    {
                        CharkhoonehPurchase purchase = inventory.getPurchase(sku);
                        var type = GetIAPType(purchase.getItemType());
                        TestLog(sku + " Was Purchesd = " + GetStateOfPurchesed(purchase.getPurchaseState()) + type);
                        // The SKU is converted back to the game product ID before reporting.
                        Purchesedinfos.Add(new IAPPurchesInfo(GetGlobalSKU(sku), GetStateOfPurchesed(purchase.getPurchaseState()), type));
                        if (type == IAPType.Consumable)
                        {
                            // Consuming right after reporting keeps a consumable out of the next
                            // inventory query; the outcome arrives through onConsumeFinished.
                            InAppHelper.consumePurchase(purchase);
                        }
                    }
                    // Details found here are only logged; this query reports no product infos.
                    if (inventory.hasDetails(sku))
                    {
                        var skuDetails = inventory.getSkuDetails(sku);
                        TestLog("detail\n" + skuDetails.getJson());

                    }
                }
            }
            // A successful query with a null inventory still reports success, with an empty list.
            IAPManager.Instance.OnRestorSucceeded(Purchesedinfos);
        }
        else
        {
            IAPManager.Instance.OnRestorFailed(result.getMessage());
        }
    }

    private IAPType GetIAPType(string type)
    {
        switch (type)
        {
            case "subs":
                return IAPType.Subscription;

            default:
            case "inapp":
                return IAPType.Consumable;
        }
    }

    /// <summary>
    /// Only records the outcome; IAPManager is notified later from OnApplicationFocus.
    /// </summary>
    public void onPurchaseFinished(IabResult result, CharkhoonehPurchase purchase)
    {
        TestLog("Purchesd Finish with" + result.getMessage());
        if (result.isSuccess())
        {
            TestLog("Purches Done with =" + purchase.getPurchaseState() + result.getMessage());
            if (purchase != null)
            {
                // A successful result with a null purchase sets neither flag, so nothing is
                // reported for it.
                IsPurched = true;
            }
        }
        else
        {
            IsPurcheFailed = true;
        }
    }

    public void onConsumeFinished(IabResult result, CharkhoonehPurchase purchase)
    {
        if (result.isSuccess())
        {
            TestLog("consume\n" + result.getMessage() + "Resault Succes =" + result.isSuccess());
            if (purchase != null)
            {
                TestLog("Consumed " + GetGlobalSKU(purchase.getSku() + purchase.getPurchaseState()));
                // The consume is always reported with the Purchased state and with the prefix
                // stripped from the product ID.
                IAPManager.Instance.OnIAPConsume(new IAPPurchesInfo(GetGlobalSKU(purchase.getSku()), PurchaseState.Purchased));
            }
        }
        else
        {
            IAPManager.Instance.OnConsumeFailed(result.getMessage());
        }
    }

    /// <summary>
    /// 0 maps to Purchased, 1 to Refunded, and every other value to Canceled.
    /// </summary>
    private PurchaseState GetStateOfPurchesed(int state)
    {
        if (state == 0)
            return PurchaseState.Purchased;
        else if (state == 1)
            return PurchaseState.Refunded;
        return PurchaseState.Canceled;
    }

    private void TestLog(string log)
    {
    }

    /// <summary>
    /// Unity calls this message when focus changes, and this is where pending purchase results are
    /// delivered to IAPManager.
    /// </summary>
    private void OnApplicationFocus(bool hasFocus)
    {
        TestLog("Focus Changed = " + Application.isFocused);
        if (hasFocus)
        {
            // A pending success is handled before a pending failure; if both are set, the failure
            // flag stays until a later focus gain.
            if (IsPurched)
            {
                Restore();
                IsPurched = false;
            }
            else if (IsPurcheFailed)
            {
                IAPManager.Instance.OnPurchesedFailed("Purchesed Failed");
                IsPurcheFailed = false;
            }
        }
    }

    #endregion Calbacks
}
