/*
 * A reusable dialog that fills both language texts but shows only the one for the current setting,
 * and shows the No button only for questions. Ok runs the stored callback, if there is one, before
 * closing.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDialogBox : UIWindow {
    public Text FADialogText;
    public Text EnDialogText;
    public GameObject NoButton;
    private System.Action mPostAction;
   
    public void Show(DialogType type, string EnDialog, string FaDialog, System.Action okClickAction) {
        var lan = Setting.Instance.CurrentLanguage;
        mPostAction = okClickAction;
        NoButton.SetActive(type == DialogType.Question);
        FADialogText.text = FaDialog;
        EnDialogText.text = EnDialog;
        // If the setting is neither language, both texts stay hidden.
        FADialogText.gameObject.SetActive(lan == Language.Fa);
        EnDialogText.gameObject.SetActive(lan == Language.En);

        OpenWindow();
    }
    public void Ok_OnClick() {
        mPostAction?.Invoke();
        CloseWindow();
    }
}
