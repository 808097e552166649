/// <summary>
/// Holds one product's market details (ProductId, Price, Amount, Type, Title and Description), all
/// fixed at construction. The market adapters build it from parsed SKU details and pass lists of it
/// to IAPManager.
/// </summary>
public class IAPInfo
{
    #region Properities

    public string Title { get; private set; }

    public int Price { get; private set; }

    public IAPType Type { get; private set; }

    public string Description { get; private set; }

    public string ProductId { get; private set; }

    public int Amount { get; private set; }

    #endregion Properities

    #region Constructor

    public IAPInfo(string productId, int price, int amount, IAPType type = IAPType.Consumable, string title = "", string description = "")
    {
        Title = title;
        Price = price;
        Type = type;
        ProductId = productId;
        Amount = amount;
        Description = description;
    }

    #endregion Constructor
}
