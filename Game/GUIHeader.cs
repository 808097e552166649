/*
 * Updates the in-game header's coin, gem, health and shield displays when callers push new values.
 * It also holds a quit button that asks for confirmation before switching the game state to Quit.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIHeader : MonoBehaviour
{
    public UICurrencyCounter CoinCounter;
    public UICurrencyCounter GemCounter;
    public UITransitionSlider HealthBar;
    public GameObject SheildBar;
    public Text HealthNumber;
    public GameObject QuitObject;
    public UICounter ShildNumber;

    public void UpdateHealthBar(Number CurrentHealth)
    {            
        Number MaxHealth = GameManager.Instance.HQHealth;
        // Example: 30 health with an HQ maximum of 100 sets the slider to 0.3 and the label to
        // "30/100".
        HealthBar.ChangeSlider((float)((double)CurrentHealth / MaxHealth));
        HealthNumber.text = CurrentHealth + "/" + MaxHealth;
    }

    public void UpdateSheild(int currentSheild)
    {
        // The shield count reaches the counter only while the bar is shown, which means only for
        // values above zero.
        SheildBar.SetActive(currentSheild > 0);
        if (SheildBar.activeSelf)
        {
            ShildNumber.Change(currentSheild, true);
        }
    }

    public void UpdateCoins(Number currentCoin)
    {
        CoinCounter.Change(currentCoin, true);
    }

    public void Showquit(bool show)
    {
        QuitObject.SetActive(show);
    }
    public void Quit_OnClick()
    {
        DialogBox.Show(DialogType.Question, "Do yu want to exit؟", "مي خواي از بازي خارج شي", () =>
        {
            GamePlayManager.Instance.ChangeGameState(GameState.Quit);
        });
    }

    public void UpdateGems(int currentGem)
    {
        GemCounter.Change(currentGem, true);
    }
    void Start()
    {
        // Seeds the gem counter from the player's current gems, passing false where the later
        // updates pass true.
        GemCounter.Change(Player.Gems.Gems, false);
    }
}
