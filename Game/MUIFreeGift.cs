/*
 * Shows one daily free reward with its icon and amount. A click claims it, or shows an alert if it
 * was already claimed. Coin rewards show their coin amount and others show their count, and the
 * header appears only for gem, coin and star types. Refresh only toggles the claimed overlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class MUIFreeGift : MonoBehaviour
{
    public Image Icon;
    public Text Amount;
    public GameObject ClaimedLayout;
    public GameObject HeaderLayout;
    public Image AmountIcon;

    DailyFree mData;

    public void OnClick()
    {
        if(mData.State == DailyContentState.Claimed)
        {
            Alert.Show("Already Claimed", "دریافت شده است", AlertType.Dialog);
        }
        else
        {
            mData.Claim(transform.position);
            Refresh();
        }
    }

    public void SetData(DailyFree daily)
    {
        mData = daily;
        Refresh();
        Amount.text = mData.Type == RewardType.Coin ? mData.CoinAmount.ToString() : mData.Count.ToString();
        Icon.sprite = mData.Icon(true);
        AmountIcon.sprite = mData.Icon(false);
        HeaderLayout.SetActive(mData.Type == RewardType.Gem || mData.Type == RewardType.Coin || mData.Type == RewardType.Star);
    }

    public void Refresh()
    {
        ClaimedLayout.SetActive(mData.State == DailyContentState.Claimed);
    }
}
