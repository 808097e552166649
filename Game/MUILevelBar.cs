/*
 * Shows the player's level and fills a slider with RemainingStars divided by NextLevelStars. It
 * refreshes on each XP bar change event until it is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class MUILevelBar : MonoBehaviour
{
    public Text LevelText;
    public Slider XPBar;

    private void Start()
    {
        LevelUpManager.OnXpBarChanged += Refresh;
        Refresh();
    }

    private void Refresh()
    {
        LevelText.text = LevelUpManager.Level.ToString();
        // The float cast keeps the fraction; for example, 3 and 12 set the bar to 0.25.
        XPBar.value = (float)LevelUpManager.RemainingStars / LevelUpManager.NextLevelStars;
    }

    private void OnDestroy()
    {
        LevelUpManager.OnXpBarChanged -= Refresh;
    }
}
