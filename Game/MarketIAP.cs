/*
 * Common base for the market adapters. Each subclass implements Init, product detail queries,
 * Restore and purchasing, and reports availability through ChangeAvalablity. IsIAPAvailable
 * exposes that flag, which stays false until a subclass sets it.
 */
using UnityEngine;

public abstract class MarketIAP : MonoBehaviour
{
    #region Fields

    public Markets MarketType;

    private bool mIsIAPAvailable;

    #endregion Fields

    #region Properities

    public bool IsIAPAvailable
    {
        get { return mIsIAPAvailable; }
    }

    #endregion Properities

    #region Abstractcs

    public abstract void Init();

    public abstract void GetIapInventoryInfo();

    public abstract void Restore();

    public abstract void PurchaseProduct(IAPInfo info);

    #endregion Abstractcs

    #region Implemntation

    public void ChangeAvalablity(bool isAvailable)
    {
        mIsIAPAvailable = isAvailable;
    }

    #endregion Implemntation
}
