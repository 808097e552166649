/*
 * Settings window that copies the current Setting values into its controls on Open and writes each
 * control change back through Setting or ResolutionManager. The graphics button cycles the quality
 * level and highlights the active label.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISettingWindow : UIWindow
{
    public Slider SenseSlider;
    public Toggle MusicToggle;
    public Toggle SoundToggle;
    public Text Version;
    public Text[] QualityText;
    public Color SelectedColor;
    public void Music_Onclick()
    {
        SoundManager.PlayButtonClick();
        Setting.Instance.ChangeMusic(MusicToggle.isOn);
    }
    public void FeedBack_OnClick()
    {
        MarketManager.Instance.OpenRateUs();
    }
    public void Sound_Onclick()
    {
        Setting.Instance.ChangeSound(SoundToggle.isOn);
        SoundManager.PlayButtonClick();
    }
    public void ChangeSesitivity()
    {
        // The slider value is passed as is, so the slider's range must match what
        // ChangeSensitvityPrecent expects as a percent.
        Setting.Instance.ChangeSensitvityPrecent(SenseSlider.value);
    }
    public void Language_OnClick()
    {
        UIManager.Instance.OpenLanguageWindow();
    }
    /// <summary>
    /// Steps to the previous enum value and wraps from High to low: low goes to Medium, Medium to
    /// High, and High back to low.
    /// </summary>
    public void Graphic_OnClick()
    {
        SoundManager.PlayButtonClick();
        GraphicQuality quality = ResolutionManager.CurrenGraphicQuality == GraphicQuality.High ? GraphicQuality.low : ResolutionManager.CurrenGraphicQuality - 1;
        SetGraphic(quality, false);
    }
    /// <summary>
    /// With Initialized true, only the labels are recoloured and the quality is not applied again;
    /// Open uses this to show the current level.
    /// </summary>
    void SetGraphic(GraphicQuality quality, bool Initialized)
    {
        if (!Initialized)
            ResolutionManager.SetGraphic(quality, Manual: true);
        foreach (var item in QualityText)
        {
            item.color = Color.white;
        }
        // The labels are indexed by the enum's integer value, so QualityText must hold one entry
        // per GraphicQuality value, in enum order.
        QualityText[(int)quality].color = SelectedColor;
    }
    public void Credit_OnClick()
    {
        UIManager.Instance.OpenCreditWindow();
    }
    public void Open()
    {
        OpenWindow();
        // Unity's Application.version reads the version string set in the player settings.
        Version.text = "Ver " + Application.version;
        MusicToggle.isOn = Setting.Instance.Music;
        SoundToggle.isOn = Setting.Instance.Sound;
        SenseSlider.value = Setting.Instance.SensitivityPrecent;
        // Shows the quality already in use without applying it a second time.
        SetGraphic(ResolutionManager.CurrenGraphicQuality, true);

    }

}
