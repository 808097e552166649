/*
 * Hands out dialog boxes, reusing any whose GameObject is inactive and otherwise instantiating a
 * new one under this object, so several dialogs can be open at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIDialogBoxManager : MonoBehaviour {

    public UIDialogBox DialogPrefab;
    public void Show(DialogType type, string EnText, string FaText, System.Action okClickAction = null) {
        NextDialog().Show(type, EnText, FaText, okClickAction);
    }

    List<UIDialogBox> mDialogBoxes = new List<UIDialogBox>();
    
    UIDialogBox NextDialog() {
        foreach (var dialog in mDialogBoxes) {
            // Inactive dialogs count as free; open ones are skipped.
            if (!dialog.gameObject.activeSelf) {

                return dialog;
            }
        }
        var Dialog = Instantiate<UIDialogBox>(DialogPrefab, transform);
        mDialogBoxes.Add(Dialog);
        return Dialog;
    }
}
