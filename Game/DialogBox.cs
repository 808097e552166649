/*
 * Passes each dialog request unchanged to UIManager.ShowDialog.
 */
using System;

public static class DialogBox
{
    public static void Show(DialogType type, string EnText, string FaText, Action okClickAction = null)
    {
        UIManager.ShowDialog(type, EnText, FaText, okClickAction);
    }
}
