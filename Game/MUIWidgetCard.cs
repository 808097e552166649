/*
 * Shows one widget card: its icon, level, card progress toward the next level, and an
 * upgrade-available highlight. SetData stores the widget and sets the icon once, and RefreshData
 * redraws everything else and can be called again when the data changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class MUIWidgetCard : MonoBehaviour {
    public Image CardIcon;
    public Text LevelText;
    public Slider CardSlider;
    public Text CardClaimedText;
    public GameObject DisableObject;
    public GameObject UpgradeAvalable;
    public Animator UpAnimator;

    private WidgetData mData;

    public WidgetData Data => mData;

    public void SetData(WidgetData data) {
        mData = data;
        CardIcon.sprite = Data.Image;
        RefreshData();
    }

    public void RefreshData() {
        UpgradeAvalable.SetActive(mData.UpgradeCardAvalable);
        string MaxText = Setting.Instance.CurrentLanguage == Language.En ? "Max" : "نهایت";
        // Level 0 shows no level text and turns on the disabled overlay below.
        LevelText.text = Data.Level <= 0 ? "" : (Setting.Instance.CurrentLanguage == Language.En ? "LVL " : "سطح ") + Data.Level.ToString();
        DisableObject.SetActive(Data.Level <= 0);
        CardClaimedText.text = Data.isMaxLevel ? MaxText : Data.CardNumber.ToString() + "/" + Data.CardForNextLevel().ToString();
        // The float cast avoids integer division. For example, 3 of 10 cards gives 0.3, where
        // plain int division would give 0. At max level the bar is full.
        CardSlider.value = Data.isMaxLevel ? 1f : (float)Data.CardNumber / Data.CardForNextLevel();
        UpAnimator.SetBool("Up",mData.UpgradeCardAvalable);
    }

    public void Info_OnClick() {
        MUICardWindow.OpenInfo(Data);
    }
}
