/*
 * Shows a detail window for one gun picked from a gun card, with English and Persian texts side by
 * side and only the current language's layout switched on. OpenInfoWindow stores the card and its
 * gun, fills the parts that do not change while the window is open, calls Refresh for the parts
 * that depend on the gun's state, and then opens the window. Refresh reads only the stored gun, so
 * OpenInfoWindow must run before it. Upgrade clicks go back through the stored card and then
 * refresh the window.
 */
using UnityEngine;
using UnityEngine.UI;

public class MUIGunInfo : UIWindow
{
    public Text DescriptonTextEn, DescriptonTextFa;
    public Text LevelTextEn, LevelTextFa;
    public Text NameTextEn, NameTextFa;
    public Text CurrentDpsEn, CurrentDpsFa;
    public Text NextDpsEn, NextDpsFa;
    public GameObject EnLayout;
    public GameObject FaLayout;
    public Image[] Icons;
    public Text EnemyTypeFA;
    public Text EnemyTypeEN;
    public GameObject HighLight;
    public Text CostText;
    public GameObject GemIcon;
    public GameObject CoinIcon;
    public GameObject UnlockObject;
    public GameObject UpgradObject;
    public GameObject UnAvilableUpgrade;
    public Text IAPCost;

    private Gun mGun;
    /// <summary>
    /// Kept so Upgrade_OnClick can send the purchase through the same card handler the panel uses.
    /// </summary>
    private MUIGunCard mGunCard;


    public void OpenInfoWindow(MUIGunCard gunCard)
    {
        mGunCard = gunCard;
        mGun = gunCard.GunOfCard;
        // Runs before any GunProperty value is read below or in Refresh.
        mGun.GunProperty.SetData(mGun);
        EnemyTypeEN.text = mGun.GunProperty.EnemyAttackType.Name();
        EnemyTypeFA.text = mGun.GunProperty.EnemyAttackType.Name();


        var lan = Setting.Instance.CurrentLanguage;
        FaLayout.SetActive(lan == Language.Fa);
        EnLayout.SetActive(lan == Language.En);

        DescriptonTextEn.text = mGun.BasicData.EnDescription;
        DescriptonTextFa.text = mGun.BasicData.FaDescription;
        // Both name fields get the same type name; only the descriptions differ by language.
        NameTextFa.text = NameTextEn.text = (mGun.BasicData.Type.Name());
        foreach (var icon in Icons)
        {
            icon.sprite = mGun.BasicData.Icon;
        }
        Refresh();
        OpenWindow();
    }

    public void Refresh()
    {
        // Both purchase flags count only while the gun is locked. An unlocked gun gets false for
        // both, so the coin icon and CostText show the upgrade cost. If a locked gun has both
        // flags set, IAP wins: the gem icon, coin icon and CostText are hidden and the store price
        // is shown.
        var buyWithGem = mGun.Locked && mGun.BasicData.BuyWithGem;
        var buyWitchIAP = mGun.Locked && mGun.BasicData.BuyWithIAP;
        UnlockObject.SetActive(mGun.Locked);
        UpgradObject.SetActive(!mGun.Locked);
        // The highlight marks a gun that can be bought in the store or that passes the upgrade
        // check.
        HighLight.SetActive(buyWitchIAP || mGun.CheckForUpgarde());
        UnAvilableUpgrade.SetActive(!mGun.CheckForUpgarde());
        LevelTextEn.text = mGun.Locked ? "LOCKED" : "LVL " + mGun.BasicData.Level;
        LevelTextFa.text = mGun.Locked ? "قفل" : "سطح " + mGun.BasicData.Level;
        CurrentDpsEn.text = "Current Damage : " + mGun.GunProperty.Dps + " dps";
        NextDpsEn.text = "Next Damage : " + mGun.GunProperty.NextDps + " dps";
        CurrentDpsFa.text = "قدرت فعلي : " + mGun.GunProperty.Dps.ToString();
        NextDpsFa.text = "قدرت بعدي : " + mGun.GunProperty.NextDps.ToString();

        GemIcon.SetActive(!buyWitchIAP && buyWithGem);
        CoinIcon.SetActive(!buyWitchIAP && !buyWithGem);
        CostText.gameObject.SetActive(!buyWitchIAP);
        IAPCost.gameObject.SetActive(buyWitchIAP);
        // Shows gems when the gun is bought with gems, otherwise coins; the text is set even when
        // CostText is hidden in IAP mode.
        CostText.text = buyWithGem ? mGun.BasicData.CostForUpgrade().Gems.ToString() : mGun.BasicData.CostForUpgrade().Coins.ToString();
        if(buyWitchIAP)
        {
            // The store price is looked up only in IAP mode.
            IAPCost.text = ShopManager.Instance.GetGunIAP(mGun.typeOfGun).CostText;
        }
    }

    public void Ok_Onclick()
    {
        CloseWindow();
    }

    public void Upgrade_OnClick()
    {
        // The card handler does the buy or upgrade; Refresh then reads the gun again so the window
        // shows its new locked state and level.
        mGunCard.Button_OnClick();
        Refresh();
    }
}
