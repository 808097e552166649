/*
 * Scene singleton that registers every in-app product with IAPManager and turns completed
 * purchases into rewards. Start prepares the gem packs and shop contents, builds one IAPInfo per
 * test, gun, gem and special-offer product, hooks IAPManager's static events, and only then
 * initialises IAPManager and asks for inventory. Price and amount updates come back through
 * OnIapInfoChanges. Consumed purchases and available subscriptions both end in Claim, which
 * matches the product key to an IAP, grants it and raises OnIAPClaimed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public class ShopManager : MonoBehaviour
{
    static ShopManager mInstance;
    

    public TestIAP TestIap;
    public NormalIAP[] GemPackIAP;
    public GunIAP[] GunPackIAP;
    public SpeciallOfferIAP[] SpecialOffersIAP;
    public ShopContent[] ShopContents;

    public static ShopManager Instance => mInstance;
    private void Awake()
    {
        mInstance = this;
    }

    public delegate void ShopContentBuyCallBack(ShopContent content);
    public delegate void IAPBuyCallBack(IAP iap);
    public delegate void IAPReqCallBack(IAP iap);

    public static event ShopContentBuyCallBack OnShopItemPurchesed;

    public static event IAPReqCallBack OnIAPRequest;
    public static event IAPBuyCallBack OnIAPClaimed;

    public NormalIAP GetGemPackWithKey(string key)
    {
        return GemPackIAP.FirstOrDefault(x => x.Key == key);
    }

    public SpeciallOfferIAP GetSpecialPackWithKey(string key)
    {
        return SpecialOffersIAP.FirstOrDefault(x => x.Key == key);
    }

    public GunIAP GetGunIAP(GunType gun)
    {
        return GunPackIAP.FirstOrDefault(x => x.TypeOfGun == gun);
    }

    public void BuyInApp(IAP iap)
    {
        // Every store request is sent as a single consumable. OnIAPRequest fires right after the
        // request, and granting happens later through Claim.
        IAPManager.Instance.BuyInApp(new IAPInfo(iap.Key, iap.Cost, 1, IAPType.Consumable,"",""));
        OnIAPRequest?.Invoke(iap);
    }

    public void BuyShopContent(ShopContent content)
    {
        OnShopItemPurchesed?.Invoke(content);
    }

    // Start is called before the first frame update
    void Start()
    {
        foreach (var item in GemPackIAP)
        {
            item.SetBasicData();
        }

        foreach (var item in ShopContents)
        {
            item.SetData();
        }



        var infos = new List<IAPInfo>();
        // TEST
        infos.Add(new IAPInfo(TestIap.Key,TestIap.Cost,1,TestIap.TypeOfConsume,"",""));

        //Gun
        foreach (var item in GunPackIAP)
        {
            // Gun products are registered with an amount of 1, gem packs with their reward amount
            // and special offers with 0.
            infos.Add(new IAPInfo(item.Key, item.Cost, 1, item.TypeOfConsume,"",""));

        }
        //Gems
        foreach (var item in GemPackIAP)
        {
            infos.Add(new IAPInfo(item.Key, item.Cost, item.GetRewardAmount(), item.TypeOfConsume,"",""));
        }
        //Speciall offer
        foreach (var item in SpecialOffersIAP)
        {
            infos.Add(new IAPInfo(item.Key, item.Cost, 0, item.TypeOfConsume,"",""));
        }

        // The handlers are attached before Init and the inventory query, so callbacks raised
        // during those calls are not missed.
        IAPManager.OnIapInfoChanges += OnIapInfoChanges;
        IAPManager.OnIapConsumed += Claim;
        IAPManager.OnSubcriptionAvailable += OnSubcriptionAvailable;
        IAPManager.Instance.Init(infos);
        IAPManager.Instance.GetIapInventoryInfo();
    }

    void OnSubcriptionAvailable(List<IAPPurchesInfo> SsbscibtionsPurchesed)
    {
        foreach (var item in SsbscibtionsPurchesed)
        {
            Claim(item);
        }
    }

    void OnIapInfoChanges(List<IAPInfo> Infos)
    {
        foreach (var Iap in GemPackIAP)
        {
            // Only gem and gun packs are refreshed. Gems take both the store amount and the price,
            // guns take only the price, and special offers keep their authored values.
            if (Infos.Exists(s => s.ProductId == Iap.Key))
            {
                var info = Infos.First(s => s.ProductId == Iap.Key);
                Iap.SetNewAmount(info.Amount);
                Iap.SetPrice(info.Price);
            }
        }

        foreach (var Iap in GunPackIAP)
        {
            if (Infos.Exists(s => s.ProductId == Iap.Key))
            {
                var info = Infos.First(s => s.ProductId == Iap.Key);
                Iap.SetPrice(info.Price);
            }
        }


    }

    public void Claim(IAPPurchesInfo info)
    {
        // TestIap is used when the product ID matches no pack. Later checks overwrite earlier
        // ones, so a key found in several arrays resolves to the special offer first, then the
        // gun, then the gem.
        IAP Iap = TestIap;
  
        if (GemPackIAP.ToList().Exists(x => x.Key == info.ProductId))
        {
            Iap = GemPackIAP.First(x => x.Key == info.ProductId);        
        }
        if (GunPackIAP.ToList().Exists(x => x.Key == info.ProductId))
        {
            Iap = GunPackIAP.First(x => x.Key == info.ProductId);
        }

        if (SpecialOffersIAP.ToList().Exists(x => x.Key == info.ProductId))
        {
            Iap = SpecialOffersIAP.First(x => x.Key == info.ProductId);
            // Special offers also start their timed reward sequence as a coroutine on this object,
            // in addition to the Claim below.
            StartCoroutine(GetSpecialPackWithKey(Iap.Key).ClaimingSpecial());
        }

        Iap.Claim();

        OnIAPClaimed?.Invoke(Iap);
    }
}
