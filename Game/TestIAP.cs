/*
 * Test purchase whose claim only shows a confirmation dialog with English and Fa text.
 */
using System;
using UnityEngine;

[Serializable]
public class TestIAP : IAP
{
    public TestIAP() : base(IAPModel.Test)
    {

    }

    protected override void OnClaimed()
    {
        DialogBox.Show(DialogType.Dialog, "Your Test Is Work Correctly", "تست شما درست عمل کرد");
    }
}
