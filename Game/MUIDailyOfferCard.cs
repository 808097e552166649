/*
 * Fills one offer tile's icon, title and two cost labels, and shows the claimed overlay from the
 * offer's state, rechecking it after each buy.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One daily offer tile. The claimed overlay follows the offer's state.
/// </summary>
public class MUIDailyOfferCard : MonoBehaviour
{
    public GameObject CoinTitle;
    public Image Icon;
    public Text RealCost;
    public Text OfferText;
    public Text TitleText;
    public GameObject ClaimedLayout;

    DailyOffer mOffer;

    public void Onclick()
    {
        mOffer.Buy();
        // Runs after Buy so the overlay matches the state Buy leaves.
        Refresh();
    }

    public void SetData(DailyOffer dailyOffer)
    {
        mOffer = dailyOffer;
        Icon.sprite = mOffer.Icon;
        CoinTitle.SetActive(dailyOffer.IsCoin);
        RealCost.text = dailyOffer.RealCost.ToString();
        TitleText.text = dailyOffer.Title;
        OfferText.text = dailyOffer.OfferCost.ToString();
        Refresh();
    }

    public void Refresh()
    {
        // Shown only for Claimed; any other state hides the overlay.
        ClaimedLayout.SetActive(mOffer.State == DailyContentState.Claimed);
    }

}
