/*
 * Fills a loot box card from the widget data for the selected type, showing its icon, level,
 * progress toward the next level, the count received, and the lock and upgrade markers; DontShow
 * hides it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILootBoxCard : MonoBehaviour {

    public Image CardIcon;
    public Text LevelText;
    public Slider CardSlider;
    public Text CardClaimedText;
    public Text CardNumber;
    public GameObject LevelUPAvailable;
    public Animator UpAnimator;
    public GameObject LockLayout;




    WidgetData mWidgetData;
    int mCardAmount;

    public void Show(SelectedCard selected) {
        // Any language other than En gets the Persian level prefix.
        Language lan = Setting.Instance.CurrentLanguage;
        gameObject.SetActive(true);
        mCardAmount = selected.CardAmount;
        mWidgetData = WidgetManager.GetWidgetData(selected.type);
        CardIcon.sprite = mWidgetData.Image;
        // Level 0 or below means the card is locked: no level text, and the lock layout is shown.
        LevelText.text = mWidgetData.Level <= 0 ? "" : (lan == Language.En ? "LVL " : "سطح ") + mWidgetData.Level.ToString();
        // Example: 3 cards of 10 needed shows "3/10" and a slider at 0.3; the float cast keeps it
        // from truncating to 0.
        CardClaimedText.text = mWidgetData.CardNumber.ToString() + "/" + mWidgetData.CardForNextLevel().ToString();
        // The bar shows progress toward the next level.
        CardSlider.value = (float)mWidgetData.CardNumber / mWidgetData.CardForNextLevel();
        CardNumber.text = "x" + mCardAmount.ToString();
        LockLayout.SetActive(mWidgetData.Level <= 0);
        LevelUPAvailable.SetActive(mWidgetData.UpgradeCardAvalable);
        // Same flag as the badge above.
        UpAnimator.SetBool("Up", mWidgetData.UpgradeCardAvalable);
    }

    public void DontShow() {
        gameObject.SetActive(false);
    }
}
