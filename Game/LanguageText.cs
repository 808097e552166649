/*
 * Shows FaText or EnText on the Text component of the same GameObject, chosen by
 * Setting.Instance.CurrentLanguage, and updates it whenever Setting raises OnLanguageChanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageText : MonoBehaviour
{
    #region Fields

    [Multiline]
    public string FaText;

    [Multiline]
    public string EnText;

    private Text mText;

    #endregion Fields

    #region CallBack

    private void Start()
    {
        mText = GetComponent<Text>();
        mText.text = (Setting.Instance.CurrentLanguage == Language.En ? EnText : FaText);
        Setting.OnLanguageChanged += OnLanguageChanged;
    }

    private void OnLanguageChanged(Language language)
    {
        // Reads the current setting rather than the argument, and every language other than En
        // shows FaText.
        mText.text = (Setting.Instance.CurrentLanguage == Language.En ? EnText : FaText);
    }

    private void OnDestroy()
    {
        // Unsubscribing stops the static event from calling into a destroyed component.
        Setting.OnLanguageChanged -= OnLanguageChanged;
    }

    #endregion CallBack
}
