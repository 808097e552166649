/*
 * Shows only the dialogue Text that matches the current language setting, each time the object is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIBossReached : MonoBehaviour
{
    public Text EnDialoge;
    public Text FaDialoge;

    private Language language;
    private void OnEnable()
    {
        language = Setting.Instance.CurrentLanguage;
        EnDialoge.gameObject.SetActive(language == Language.En);
        FaDialoge.gameObject.SetActive(language == Language.Fa);
    }
}
