/*
 * Plain holder for a product's id, title, description, price and type.
 */
using UnityEngine;

public class ProductDetail 
{
    public string productId;
    public string title;
    public string description;
    public string price;
    public string type;
}
