/*
 * Shows a text alert in the current language for 3 real seconds, then hides it and reports to
 * Alert.JobsDone. The real-time wait keeps running even while the time scale is 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIAlert : MonoBehaviour
{
    public Text AlertText;
    public Color AlertColor;

    public void Show(string EnDialog, string FaDialog, AlertType type)
    {
        gameObject.SetActive(true);
        AlertText.text = (Setting.Instance.CurrentLanguage == Language.En)? EnDialog : FaDialog;
        // Alert-type alerts use the set color; all others show in white.
        AlertText.color = (type == AlertType.Alert)? AlertColor :  Color.white;
        StartCoroutine(Showing());
    }

    IEnumerator Showing()
    {
        yield return new WaitForSecondsRealtime(3);
        gameObject.SetActive(false);
        Alert.JobsDone(this);
    }
}
