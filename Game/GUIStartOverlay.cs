/*
 * Shows the start overlay object for the current language, English or Farsi, and hides the other
 * one.
 */
using UnityEngine;

public class GUIStartOverlay : MonoBehaviour
{
    public GameObject EnGo;
    
    public GameObject FaGo;

    public void Start()
    {
        EnGo.SetActive(Setting.Instance.CurrentLanguage == Language.En);
        FaGo.SetActive(Setting.Instance.CurrentLanguage == Language.Fa);
    }
}
