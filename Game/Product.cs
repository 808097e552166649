/*
 * Serializable pairing of a product id with its purchase type.
 */
using UnityEngine;


[System.Serializable]
public class Product
{
    public string productId;
    public ProductType type;

    public enum ProductType
    {
        InApp,
        Subscription,
    }
}
