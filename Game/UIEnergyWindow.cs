/*
 * Offers energy for gems or for watching a rewarded video. Open initializes once, caching the cost
 * and amounts from EnergyManager and subscribing to ad availability, then refreshes. Each button
 * press and each ad-available event also refreshes. A refresh updates the remaining-video count
 * and requests an ad when the daily quota allows but none is loaded. It shows the no-ads layout
 * when either the quota or a loaded ad is missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIEnergyWindow : UIWindow {
    public Text RemainingAdd;
    public Text GemCost;
    public Text LargEnergyAmount;
    public Text SmallEnergyAmount;
    public GameObject NoAdsLayout;

    private bool mIsInit;
    private Currency BuyCost;
    private int BuyEnergyAmount;
    private int VideoEnrgyAmount;

    public void Open() {
        OpenWindow();
        if (!mIsInit) {
            Initialize();
        }
        Refresh();
    }
    public void Buy_OnClick() {
        if (Player.Pay(BuyCost)) {
            // Energy is added only when payment succeeds, passing the on-screen position of the
            // large amount text.
            EnergyManager.Instance.AddEnergy(BuyEnergyAmount, LargEnergyAmount.transform.position);
            Analytics.SetDesignEvent("Buy_Energy");
        }
     
        Refresh();
    }
    public void Watch_OnClick() {
        if (AdSaveManager.IsAvalableToday(AdZoneType.GetEnergy) && AdManager.AdVideoAvailable(AdZoneType.GetEnergy)) {
            // The first callback grants the video energy; the second shows a no-reward dialog.
            AdManager.ShowAdd(AdZoneType.GetEnergy, () => {
                EnergyManager.Instance.AddEnergy(VideoEnrgyAmount, SmallEnergyAmount.transform.position);
            }, () => DialogBox.Show(DialogType.Dialog, "There is no reward because you are not watching video", "شما ویدیو را کامل مشاهده نکرده اید پس جایزه اي دریافت نمي کنید", null));
            // The view is recorded right after ShowAdd returns, whichever callback later runs.
            AdSaveManager.ChangeShowTime(AdZoneType.GetEnergy);
        }
        else {
            Alert.Show("Ads isn’t available now", "ویدیوي براي مشاهده موجود نیست", AlertType.Dialog);
        }
        Refresh();
    }


    void Refresh() {
        if (AdSaveManager.IsAvalableToday(AdZoneType.GetEnergy) && !AdManager.AdVideoAvailable(AdZoneType.GetEnergy)) {
            AdManager.PrepareAdd(AdZoneType.GetEnergy);
        }
        RemainingAdd.text = AdSaveManager.GetVideoAmount(AdZoneType.GetEnergy).ToString();
        NoAdsLayout.SetActive(!AdSaveManager.IsAvalableToday(AdZoneType.GetEnergy) || !AdManager.AdVideoAvailable(AdZoneType.GetEnergy));
    }

    void Initialize() {
        // Values are read only once, so later changes in EnergyManager do not show in this window
        // instance.
        mIsInit = true;

        BuyCost = EnergyManager.Instance.EnergyCost(EnergyManager.Instance.BuyEnergyAmount);
        BuyEnergyAmount = EnergyManager.Instance.BuyEnergyAmount;
        VideoEnrgyAmount = EnergyManager.Instance.VideoEnergy;

        GemCost.text = BuyCost.Gems.ToString();
        LargEnergyAmount.text = BuyEnergyAmount.ToString();
        SmallEnergyAmount.text = VideoEnrgyAmount.ToString();

        AdManager.OnAdAvailable += OnAdAvailable;
    }

    void OnAdAvailable(AdZoneType availableType) {
        Refresh();
    }

    private void OnDestroy() {
        // Removes the handler from the static event so it no longer calls into a destroyed window.
        AdManager.OnAdAvailable -= OnAdAvailable;
    }
}
