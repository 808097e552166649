using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Window showing a shop item's icon, description in both languages, title and gem cost, with a buy
/// button.
/// </summary>
public class UIContentInfo : UIWindow
{
    public Image Icon;
    public Text DescriptionFA, DescriptionEn, Title, GemCost;
    ShopContent mContent;

    public void Open(ShopContent content)
    {
        mContent = content;
        Icon.sprite = content.Icone;
        // Coin content's text asks the player to buy coins; other content is
        // treated as a chest of gadget cards.
        string En = (content.type == ShopContentType.Coin) ? "Get More Coin For Buy Guns Or Perks"
                                                        : "This Chest Contains " + mContent.CardAmount() + " Gadget Cards";
        string Fa = (content.type == ShopContentType.Coin) ?  "با خرید سکه تفنگها و ابزار بیشتري را بخرید"
                                                        : "با خرید این جعبه شما " + mContent.CardAmount() + " کارت گجت بدست می آورید";
        var La = Setting.Instance.CurrentLanguage;

        DescriptionFA.text = Fa;
        DescriptionEn.text = En;

        DescriptionFA.gameObject.SetActive(La == Language.Fa);
        DescriptionEn.gameObject.SetActive(La == Language.En);

        // Only coin content gets a coin word in front of its title.
        Title.text = ((content.type == ShopContentType.Coin) ? ((La == Language.En)? "Coin " : " سکه ") : "") + content.Title();
        GemCost.text = content.GetCost().ToString();
        OpenWindow();
    }

    public void Buy_OnClick()
    {
        mContent.Buy();
        // The window closes after Buy returns, whatever its result.
        CloseWindow();
    }
}
