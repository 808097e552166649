/*
 * Small promotion icon for a native banner; a click opens the full promotion window for the same
 * banner, and DontShow hides the icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiPromotion : MonoBehaviour
{
    public RawImage IconImage;
    NativeBannerInfo mNative;

    public void Show(NativeBannerInfo native)
    {
        IconImage.texture = native.IconImage;
        mNative = native;
        gameObject.SetActive(true);
    }

    public void OnClick()
    {
        UIManager.Instance.OpenPromotionWindow(mNative);
    }
    public void DontShow()
    {
        gameObject.SetActive(false);
    }

}
