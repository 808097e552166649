/*
 * Shows or hides one reward slot; coin rewards display CoinAmount, and all other rewards display
 * Count.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISpecialOfferContent : MonoBehaviour
{

    public Text AmounText;
    public Image Icon;
    public void ShowAndSetData(bool show, SpecialReward reward)
    {
        gameObject.SetActive(show);
        if (reward != null)
        {
            AmounText.text = reward.Type == RewardType.Coin ? reward.CoinAmount.ToString() : reward.Count.ToString();
            Icon.sprite = reward.Icon(false);
        }
    }


}
