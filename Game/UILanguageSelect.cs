/*
 * Each button switches the language, then closes this window and the settings window.
 */
using UnityEngine;

public class UILanguageSelect : UIWindow {

    public void English_OnClick() {
        Setting.Instance.ChangeLanguage(Language.En);
        CloseWindow();
        UIManager.Instance.CloseSettingWindow();
    }
    public void Farsi_Onclick() {
        Setting.Instance.ChangeLanguage(Language.Fa);
        CloseWindow();
        UIManager.Instance.CloseSettingWindow();
    }
}
