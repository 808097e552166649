/*
 * Records one purchase or consumption result for IAPManager. Every property is set once through
 * the constructor and is read-only afterwards. The market adapters here pass only the product ID,
 * the state and sometimes the type, so the other fields keep their defaults: empty strings, a zero
 * purchase time and the Consumable type.
 */
using UnityEngine;

public class IAPPurchesInfo : MonoBehaviour
{
    #region Properties

    public string PackageName { get; private set; }

    public string OrderId { get; private set; }

    public string ProductId { get; private set; }

    public string DeveloperPayload { get; private set; }

    public IAPType Type { get; private set; }

    public long PurchaseTime { get; private set; }

    public PurchaseState PurchaseState { get; private set; }

    public string PurchaseToken { get; private set; }

    public string Signature { get; private set; }

    #endregion Properties

    #region Constructors

    public IAPPurchesInfo(string productId, PurchaseState state, IAPType type = IAPType.Consumable, string pakageName = ""
        , long purchesTime = 0, string purchaseToken = "", string signature = "", string developerPayload = "", string orderID = "")
    {
        PackageName = pakageName;
        OrderId = orderID;
        ProductId = productId;
        DeveloperPayload = developerPayload;
        Type = type;
        PurchaseTime = purchesTime;
        PurchaseState = state;
        PurchaseToken = purchaseToken;
        Signature = signature;
    }

    #endregion Constructors
}
