/*
 * Fills the full promotion window from a native banner and forwards a click to it. Description and
 * LandscapeBannerImage are null-checked, so layouts may leave them out.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiPromotionWindow : UIWindow
{
    public Text Description;
    public Text Title;
    public Text CallToActionText;
    public RawImage LandscapeBannerImage;
    public RawImage IconImage;
    NativeBannerInfo mNative;
    public void Open(NativeBannerInfo native)
    {
        if (Description != null)
        {
            Description.text = native.Description;
        }
        Title.text = native.Title;
        CallToActionText.text = native.CallToActionText;
        if (LandscapeBannerImage != null)
        {
            LandscapeBannerImage.texture = native.LandscapeBannerImage;
        }
        IconImage.texture = native.IconImage;
        mNative = native;
        OpenWindow();
    }
    public void OnClick()
    {
        // The window closes before the banner handles the click.
        CloseWindow();
        mNative.Native_OnClick();
    }
}
