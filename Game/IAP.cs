/*
 * Base for a purchasable item. Buy hands the item to the shop manager, and Claim runs the
 * subclass's OnClaimed reward logic.
 */
using UnityEngine;

[System.Serializable]
public abstract class IAP
{
    public string Key;

    public IAPModel ModelOfIAP { get; private set; }

    protected IAP(IAPModel model)
    {
        ModelOfIAP = model;
    }

    public IAPType TypeOfConsume;

    public int Cost;

    public string CostText
    {
        get
        {
            if (Setting.Instance.CurrentLanguage == Language.En)
            {
                // English shows Cost times ten, so a Cost of 500 reads "5000 IRR". Any other
                // language shows Cost itself with the toman label.
                return (Cost * 10) + " IRR";
            }
            return (Cost) + " تومان ";
        }
    }

    protected abstract void OnClaimed();


    public void Buy()
    {
        ShopManager.Instance.BuyInApp(this);
    }

    public void Claim()
    {
        OnClaimed();
    }

    public void SetPrice(int price)
    {
        Cost = price;
    }
}
