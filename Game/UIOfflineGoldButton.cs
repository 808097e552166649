/*
 * Shows the pending offline coins when enabled. Clicking grants that cached amount at the button's
 * position, hides the button and tells WidgetManager the coins were claimed.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIOfflineGoldButton : MonoBehaviour {

    public Text CoinAmount;
    Number mCoin;

    public void OnClick () {
        Player.AddCoin(Currency.CoinSack(mCoin),transform.position);
        Show(false);
        WidgetManager.Instance.OfflineGoldCalim();
    }

    void Init () {
        mCoin = WidgetManager.Instance.CurrentOflineCoin;
        CoinAmount.text = mCoin.ToString();
    }
    public void Show (bool show) {
        gameObject.SetActive(show);
        if (show) {
            Init();
        }
    }
}
