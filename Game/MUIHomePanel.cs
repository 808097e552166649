/*
 * Runs the home panel. When opened, it shows the offline gold button, requests the menu native
 * banner, and shows the promotion button if a banner is already available. Ad and achievement
 * events subscribed in Start keep the promotion button and the achievement alert up to date while
 * the panel exists. OnDestroy removes the same three handlers.
 */
using UnityEngine;

public class MUIHomePanel : MUIPanel
{
    public UiPromotion PromotionBotton;
    public UIOfflineGoldButton OfflineMoney;
    public UIAchivmentWindow AchvmentWindow;
    public GameObject AchivmentNotification;

    protected override void OnOpen()
    {
        OfflineMoney.Show(WidgetManager.Instance.OfflineGoldAvailable);
        AdManager.RequestNativeBanner(AdZoneType.MenuNativeBanner);
        // If no banner is ready yet, the button is hidden here; a banner that arrives later
        // reaches ShowPromotionBotton through OnNativeAvailable.
        if (AdManager.NativeBannerAvailable(AdZoneType.MenuNativeBanner))
        {
            ShowPromotionBotton(AdManager.GetNativeBanner(AdZoneType.MenuNativeBanner));
        }
        else
        {
            PromotionBotton.DontShow();
        }
    }

    private void Start()
    {
        AchivmentManager.OnAchimentAvailable += OnAchimentAvailable;
        AdManager.OnNativeAvailable += ShowPromotionBotton;
        AdManager.OnNativeDeleted += DonShowPromotionButton;
    }

    private void OnAchimentAvailable(Achivment achivment)
    {
        ShowAchivmentAlert(true);
    }

    public void ShowAchivmentAlert(bool show)
    {
        AchivmentNotification.SetActive(show);
    }

    public void Achivment_OnClick()
    {
        AchvmentWindow.OpenWindow();
        // Opening the window clears the alert; the next available achievement sets it again.
        ShowAchivmentAlert(false);
    }

    /// <summary>
    /// Null-checked because this runs from an ad event that may fire at any time; like the delete
    /// handler, only the menu zone's banner is shown.
    /// </summary>
    private void ShowPromotionBotton(NativeBannerInfo info)
    {
        if (PromotionBotton != null && info.ZoneType == AdZoneType.MenuNativeBanner)
            PromotionBotton.Show(info);
    }

    private void DonShowPromotionButton(NativeBannerInfo info)
    {
        // Deletions for other ad zones are ignored so they do not hide the menu promotion.
        if (info.ZoneType == AdZoneType.MenuNativeBanner)
        {
            PromotionBotton.DontShow();
        }
    }

    private void OnDestroy()
    {
        AdManager.OnNativeAvailable -= ShowPromotionBotton;
        AdManager.OnNativeDeleted -= DonShowPromotionButton;
        AchivmentManager.OnAchimentAvailable -= OnAchimentAvailable;
    }

    protected override void OnClose()
    {
        if (AchvmentWindow.gameObject.activeSelf)
            AchvmentWindow.CloseWindow();
    }
}
