/*
 * One card in the gun panel, showing the gun's level, cost and lock state. An upgrade click plays
 * the upgrade animation only if the gun reports that the upgrade succeeded, and Info opens the gun
 * panel's detail view for this card. RefreshData picks the price display for a locked gun: in-app
 * purchase, gems, or otherwise coins.
 */
using UnityEngine;
using UnityEngine.UI;

public class MUIGunCard : MonoBehaviour
{
    public Text LevelText;
    public GameObject UnlockObject;
    public GameObject UpgradObject;
    public Text CostText;
    public Image Icon;
    public GameObject DisableOverlay;
    public GameObject AvailableLayout;
    public GameObject CoinIcon;
    public GameObject GemIcon;
    public Text IAPCost;

    public Gun GunOfCard { get { return mGun; } }

    Gun mGun;

    Animator mAnimator;

    public void Button_OnClick()
    {
        if (mGun.Upgrade(transform.position))
        {
            mAnimator.SetTrigger("Upgrade");
        }
    }

    public void Info_OnClick()
    {
        MUIGunPanel.Instance.OpenGunInfo(this);
    }

    public void SetData(Gun gun)
    {
        mGun = gun;
        Icon.sprite = gun.BasicData.Icon;
        RefreshData();
    }

    public void RefreshData()
    {
        LevelText.text = mGun.Locked ? "" : ((Setting.Instance.CurrentLanguage == Language.En ? "LVL " : "سطح ") + mGun.BasicData.Level);
        UnlockObject.SetActive(mGun.Locked);
        UpgradObject.SetActive(!mGun.Locked);
        DisableOverlay.SetActive(mGun.Locked);

        // Gem and purchase pricing apply only while the gun is locked, so an unlocked gun always
        // shows a coin upgrade cost.
        bool buyWithGem = mGun.Locked && mGun.BasicData.BuyWithGem;
        bool buyWithIAP = mGun.Locked && mGun.BasicData.BuyWithIAP;
        CostText.gameObject.SetActive(!buyWithIAP);
        IAPCost.gameObject.SetActive(buyWithIAP);
        GemIcon.SetActive(!buyWithIAP && buyWithGem);
        CoinIcon.SetActive(!buyWithIAP && !buyWithGem);

        if (buyWithIAP)
        {
            IAPCost.text = ShopManager.Instance.GetGunIAP(mGun.typeOfGun).CostText;
        }
        CostText.text = buyWithGem ? mGun.BasicData.CostForUpgrade().Gems.ToString() : mGun.BasicData.CostForUpgrade().Coins.ToString();
        // A gun priced by purchase is always marked available; otherwise the gun's own upgrade
        // check decides.
        AvailableLayout.SetActive(buyWithIAP || mGun.CheckForUpgarde());
    }

    private void Start()
    {
        mAnimator = GetComponent<Animator>();
    }
}
