/*
 * Fills one shop card from either a gem purchase (NormalIAP) or an in-game shop item (ShopContent)
 * and routes its buy button to match. Genrate stores the data and calls Refresh, which checks
 * mIsIap to pick one of the two fill methods. Buy_OnClick uses the same flag to choose between
 * buying directly and opening the shop window's item info panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class MUIShopCard : MonoBehaviour {
    public Text CostText;
    public Text TitleText;
    public Image TitleImage;
    public Image IconeImage;
    public Image FooterImage;
    public GameObject CardAmount;
    private NormalIAP mIapdata;
    private ShopContent mShopContent;
    /// <summary>
    /// True once an IAP has been stored, and it decides which branch Refresh and Buy_OnClick take.
    /// </summary>
    private bool mIsIap => mIapdata != null;
    public void Genrate(object content) {
        // Only an object of exactly type NormalIAP takes the IAP branch, and anything else is cast
        // to ShopContent. That cast throws InvalidCastException if the object is neither.
        if (content.GetType() == typeof(NormalIAP)) {
            mIapdata = (NormalIAP)content;
        } else {
            mShopContent = (ShopContent)content;
        }
        Refresh();
    }
    void RefreshIapData() {
        CostText.text = mIapdata.CostText;
        TitleText.text = mIapdata.GetRewardAmount().ToString();
        TitleImage.sprite = RewardShowingManager.Instance.GemImage;
        IconeImage.sprite = mIapdata.Icone;
        // Gem packs have no footer or card-count badge, so both are hidden.
        FooterImage.gameObject.SetActive(false);
        CardAmount.SetActive(false);
    }
    public void Refresh() {
        if (mIsIap) {
            RefreshIapData();
            return;
        }
        RefreshContenData();
    }
    void RefreshContenData() {
        CostText.text = mShopContent.GetCost().ToString();
        TitleText.text = mShopContent.Title();
        // The currency icon beside the title is shown only for coin content. The sprite below is
        // still set when it is hidden.
        TitleImage.gameObject.SetActive(mShopContent.type == ShopContentType.Coin);
        TitleImage.sprite = RewardShowingManager.Instance.CoinImage;
        IconeImage.sprite = mShopContent.Icone;
        FooterImage.sprite = RewardShowingManager.Instance.GemImage;
        // The card-count badge is shown only for non-coin content such as boxes.
        CardAmount.SetActive(mShopContent != null && mShopContent.type != ShopContentType.Coin);
        // The includeInactive flag lets this find the badge's Text even while the badge is hidden.
        CardAmount.GetComponentInChildren<Text>(true).text = mShopContent.CardAmount().ToString();
    }
    public void Buy_OnClick() {
        if (mIsIap) {
            mIapdata.Buy();
            return;
        }
        // Shop content is not bought here. It opens the info panel of the shop window found in the
        // scene.
        FindObjectOfType<MUIShopWindow>().OpenContntInfo(mShopContent);
    }
}
