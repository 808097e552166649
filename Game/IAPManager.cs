/*
 * Routes in-app purchase requests to the one child MarketIAP whose market type matches the current
 * market, and turns results passed to the public On* methods into static events for the rest of
 * the game. Init must run before BuyInApp, GetIapInventoryInfo or Restore, because those use the
 * market it selects. In the editor, buying fakes a purchased consumable, and inventory and restore
 * requests do nothing.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class IAPManager : MonoBehaviour
{
    public delegate void SubcriptionPurchesCallBack(
        List<IAPPurchesInfo> SsbscibtionsPurchesed);

    public delegate void IAPChangeCallBack(List<IAPInfo> Infos);

    public delegate void IAPConsumeCallBack(IAPPurchesInfo info);

    public static event IAPChangeCallBack OnIapInfoChanges;

    public static event IAPConsumeCallBack OnIapConsumed;

    public static event SubcriptionPurchesCallBack OnSubcriptionAvailable;

    /// <summary>
    /// Set in Awake, so Instance is null until an IAPManager has woken, and the last one to wake
    /// replaces any earlier one.
    /// </summary>
    private static IAPManager mInstance;
    private MarketIAP[] mMarketsIap;

    MarketIAP mCurrentMarket;

    public static IAPManager Instance { get { return mInstance; } }

    List<IAPPurchesInfo> mSubscibtionsPurchesed = new List<IAPPurchesInfo>();

    /// <summary>
    /// Market packages
    /// </summary>
    List<IAPInfo> mInfos = new List<IAPInfo>();

    void Awake()
    {
        mInstance = this;
    }

    public List<IAPPurchesInfo> SubscibtionsPurchesed
    {
        get
        {
            return mSubscibtionsPurchesed;
        }
    }

    public List<IAPInfo> Infos
    {
        get
        {
            return mInfos;
        }
    }

    public void Init(List<IAPInfo> iAPInfos)
    {
        mInfos = iAPInfos;

        mMarketsIap = GetComponentsInChildren<MarketIAP>();

        // First throws if no child MarketIAP matches the current market, so Init needs exactly
        // such a child to be present.
        mCurrentMarket = mMarketsIap.First(x => x.MarketType == MarketManager.Instance.CurrentMarket);

        mCurrentMarket.Init();
    }

    public void BuyInApp(IAPInfo iap)
    {
        // for use in UnityEditor
        if (Application.isEditor)
        {
            // The fake info is always Purchased, so OnIAPConsume passes its state check and raises
            // OnIapConsumed at once.
            OnIAPConsume(new IAPPurchesInfo(iap.ProductId, PurchaseState.Purchased, IAPType.Consumable, "", 0, "", "", "", ""));
            return;
        }

        if (mCurrentMarket.IsIAPAvailable)
        {
            mCurrentMarket.PurchaseProduct(iap);
        }
        else
        {
            DialogBox.Show(DialogType.Dialog, "Market is not available", "مارکت در دسترس نیست", null);
        }
    }

    public void GetIapInventoryInfo()
    {
        //don't call in Editor
        if (Application.isEditor) return;

        if (mCurrentMarket.IsIAPAvailable)
        {
            mCurrentMarket.GetIapInventoryInfo();
        }
    }

    public void Restore()
    {
        // don't call in Editor
        if (Application.isEditor)
            return;

        if (mCurrentMarket.IsIAPAvailable)
        {
            mCurrentMarket.Restore();
            // The loading screen stays up until OnRestorFailed or OnRestorSucceeded hides it.
            Loading.Instance.Show(null, LoadingType.Conecting);
        }
        else
        {
            DialogBox.Show(DialogType.Dialog, "Market is not available", "مارکت در دسترس نیست", null);
        }
    }

    public void OnIAPConsume(IAPPurchesInfo info)
    {

        // Any other purchase state is dropped without an event or a message.
        if (info.PurchaseState == PurchaseState.Purchased)
        {
            OnIapConsumed?.Invoke(info);
        }
    }

    public void OnRestorFailed(string obj)
    {
        Loading.Instance.DoNotShow();
    }

    public void OnRestorSucceeded(List<IAPPurchesInfo> purchesInfo)
    {

        List<IAPPurchesInfo> sub = new List<IAPPurchesInfo>();
        Loading.Instance.DoNotShow();

        // An empty result leaves the previously stored subscriptions unchanged.
        if (purchesInfo.Count == 0)
        {
            DialogBox.Show(DialogType.Dialog, "Nothing to restore", "خريدي براي شما ثبت نشده است", null);
        }
        else
        {
            foreach (var item in purchesInfo)
            {
                if (item.Type == IAPType.Subscription)
                {
                    sub.Add(item);
                }
            }
            // The stored list is replaced, not merged: three restored items with one subscription
            // leave a one-item list, and items with no subscriptions leave an empty list that
            // still raises the event.
            mSubscibtionsPurchesed = sub;
            OnSubcriptionAvailable?.Invoke(mSubscibtionsPurchesed);
        }
    }

    /// <summary>
    /// Failures are ignored, so Infos keeps its previous list.
    /// </summary>
    public void OnGetIapInfosFailed(string obj)
    {

    }

    public void OnGetIapInfosSucceeded(List<IAPInfo> infos)
    {
        // The given list is stored as is, so Infos returns this same list instance.
        mInfos = infos;
        OnIapInfoChanges?.Invoke(mInfos);
    }

    public void OnConsumeFailed(string obj)
    {
        DialogBox.Show(DialogType.Dialog, "connect to internet and Restore your purchase",
          "به اينترنت متصل شويد و خريد خود را بازگرداني کنيد", null);
    }

    public void OnPurchesedFailed(string obj)
    {
        DialogBox.Show(DialogType.Dialog, "Purchase failds", "خرید ناموفق", null);
    }
}
