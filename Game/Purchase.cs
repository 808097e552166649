/*
 * Plain holder for one purchase's order, token, payload, package, state, time, product and JSON.
 */
using UnityEngine;

public class Purchase 
{
    public string orderId;
    public string purchaseToken;
    public string payload;
    public string packageName;
    public int purchaseState;
    public string purchaseTime;
    public string productId;
    public string json;
}
