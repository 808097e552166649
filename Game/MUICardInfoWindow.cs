/*
 * Detail window for one widget card. OpenInfoWindow stores the card, chooses the English or
 * Persian layout and fills the texts that do not change. Refresh redraws everything that depends
 * on level, card count or coins, so it needs OpenInfoWindow to have set the card first. The card
 * window calls Refresh again when widget data or coins change, and Upgrade_OnClick upgrades the
 * stored card and then redraws.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MUICardInfoWindow : UIWindow
{
    public Text DescriptonTextEn;
    public Text DescriptonTextFa;
    public Text NameTextFa;
    public Text NameTextEn;
    public Text CurrentStatEn;
    public Text NextStatEn;
    public Text CurrentStatFa;
    public Text NextStatFa;
    public GameObject EnLayout;
    public GameObject FaLayout;
    public GameObject UpgradeButton;
    public GameObject UpgradeAvailable;
    public Text CoinCost;
    public GameObject UnlockLayout;
    public GameObject UpgradeLayout;
    public RectTransform IconFrame;
    public Image Icon;
    public Slider UpgradeSlider;
    public Animator UpAnimator;
    public GameObject UpgradeCardAvailabel;
    public Text CardNumber;
    public GameObject Lockoverlay;

    WidgetData mData;

    Language currentLanguage;

    public void OpenInfoWindow(WidgetData card)
    {
        mData = card;
        currentLanguage = Setting.Instance.CurrentLanguage;
        EnLayout.SetActive(currentLanguage == Language.En);
        FaLayout.SetActive(currentLanguage == Language.Fa);
        DescriptonTextEn.text = card.EnDescription;
        DescriptonTextFa.text = card.FaDescription;
        Icon.sprite = card.Image;
        OpenWindow();
        Refresh();
    }

    public void Refresh()
    {
        // A level below 1 means the card is locked; level 0 shows the unlock layout below, and any
        // positive level shows the upgrade layout.
        Lockoverlay.SetActive(mData.Level < 1);
        UpAnimator.SetBool("Up", mData.UpgradeCardAvalable);
        // At max level the bar is forced full; otherwise it is the card ratio, so 3 of 10 cards
        // gives 0.3.
        UpgradeSlider.value = mData.isMaxLevel ? 1 : (float)mData.CardNumber / mData.CardForNextLevel();
        UpgradeCardAvailabel.SetActive(mData.UpgradeCardAvalable);
        CardNumber.text = mData.CardNumber.ToString() + "/" + mData.CardForNextLevel().ToString();
        var level = mData.Level <= 0 ? "" : "  سطح " + mData.Level;
        var englevel = " (" + (mData.Level <= 0 ? "LOCKED" : "LVL " + mData.Level) + ")";
        NameTextFa.text = mData.Name + level;
        NameTextEn.text = mData.Name + englevel;
        CurrentStatEn.text = "Current Stat : " + mData.WidgetOfData.CurrentStatDescription;
        CurrentStatFa.text = "قدرت فعلي : " + mData.WidgetOfData.CurrentStatDescription;
        NextStatEn.text = "Next Stat : " + mData.WidgetOfData.NextStatDescription;
        NextStatFa.text ="قدرت بعدي : " + mData.WidgetOfData.NextStatDescription;
        // The label and the coin check below both use the cost of the next level, Level + 1.
        CoinCost.text = mData.CostOfUpgrade(mData.Level + 1).ToString();
        UpgradeButton.SetActive(mData.UpgradeCardAvalable);
        UpgradeAvailable.SetActive(Player.Coins.Covers(Currency.CoinSack(mData.CostOfUpgrade(mData.Level + 1))));
        UnlockLayout.SetActive(mData.Level == 0);
        UpgradeLayout.SetActive(mData.Level > 0);
    }

    public void Upgrade_OnClick()
    {
        mData.Upgarde();
        Refresh();
    }

    private void Start()
    {
        // Anchors the icon frame to the top-left corner for Persian and the top-right corner for
        // English, flipping its x offset for English.
        IconFrame.anchorMax = IconFrame.anchorMin = currentLanguage == Language.Fa ? new Vector2(0,1) : new Vector2(1, 1);
        IconFrame.anchoredPosition = currentLanguage == Language.Fa ? IconFrame.anchoredPosition : IconFrame.anchoredPosition * new Vector2(-1,1);
    }
}
