/*
 * Connects gameplay and player events to the in-game interface. Start subscribes to the coin, gem,
 * base health, shield, game-state, reward-display and perk-activation events. OnDestroy removes
 * the same handlers, but only if Start ran. Most handlers forward the new value to the header or
 * to a sub-manager. Game-state changes drive the windows: a win or quit opens the end window at
 * once, a loss passes through an optional boss effect and the last-chance offer first, and the
 * perk window is open only in ShowPerks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class GUIManager : MonoBehaviour
{
    public GUIHeader Header;
    public GUIEndGameMenu EndWindow;
    public GUIPauseWindow PerkWindow;
    public GUITarget Target;
    public GUIRewardManager RewardManger;
    public GUIPerkAndAbilitySignManager PerkSignsManager;
    public GUILastChance LastChnaceWindow;
    private bool mHandlerAttached;
    private static GUIManager mInstance;        
    /// <summary>
    /// Assigned in Awake, which Unity runs before any Start, so other scripts can read it from
    /// their Start.
    /// </summary>
    public static GUIManager Instance { get { return mInstance; } }

    void Awake()
    {
        mInstance = this;
    }
    void Start()
    {
        GamePlayManager.OnGameCoinChanged += OnCoinChanged;
        Player.OnGemChanged += OnGemChanged;
        GamePlayManager.OnBaseHealthChanged += OnBaseHealthChanged;
        GamePlayManager.OnSheildChanged += OnSheildChanged;
        GamePlayManager.OnGamePlayStateChange += OnGamePlayStateChange;
        RewardShowingManager.OnRewardShowCallBack += OnRewardShowCallBack;
        PerkManager.Instance.OnActivated += OnActivated;
        // Lets OnDestroy skip unsubscribing if the object is destroyed before Start ran.
        mHandlerAttached = true;
    }

    private void OnActivated(Perk perk)
    {
        // Perks without a positive duration get no countdown sign.
        if(perk.Duration >0)
        { PerkSignsManager.ShowPerk(perk); }
    }

    private void OnRewardShowCallBack(Sprite Image, Number numberAmount, int intAmount)
    {
        RewardManger.ShowReward(Image, numberAmount, intAmount);
    }

    void OnDestroy()
    {
        if (mHandlerAttached)
        {
            GamePlayManager.OnGameCoinChanged -= OnCoinChanged;
            Player.OnGemChanged -= OnGemChanged;
            GamePlayManager.OnBaseHealthChanged -= OnBaseHealthChanged;
            GamePlayManager.OnSheildChanged -= OnSheildChanged;
            GamePlayManager.OnGamePlayStateChange -= OnGamePlayStateChange;
            RewardShowingManager.OnRewardShowCallBack -= OnRewardShowCallBack;
            PerkManager.Instance.OnActivated -= OnActivated;
        }
    }

    private void OnGamePlayStateChange(GameState state, GameReward reward)
    {
        // Preloads the last-chance video on every state change while the zone is still allowed
        // today, so it can be ready if the loss offer appears.
        if (AdSaveManager.IsAvalableToday(AdZoneType.LastChance))
        {
            AdManager.PrepareAdd(AdZoneType.LastChance);
        }
        // The quit button is visible in every state except Win.
        Header.Showquit(state != GameState.Win);
        
        if(state == GameState.Win || state == GameState.Quit)
        {
            EndWindow.ShowState(state, reward);
        }
        if(state == GameState.Loss)
        {
            StartCoroutine(Losing(reward));
        }   

        

        // Any state other than ShowPerks closes the perk window, so leaving that state hides it.
        ShowPauseWindow(state);
    }

    IEnumerator Losing(GameReward reward)
    {
        // When a boss reached the base, a boss effect plays for 3 real-time seconds before the
        // offer.
        if(GamePlayManager.Instance.BossAttacked)
        {
            GUIEffectManager.Instance.ShowBossReached();
            yield return new WaitForSecondsRealtime(3);
        }
        if (!GamePlayManager.Instance.LastChanceUsed)
        {
            // The loss end window opens from the post action, which GUILastChance runs on timeout
            // or after an incomplete video. A revive skips the end window.
            LastChnaceWindow.Open(() =>
            {
                EndWindow.ShowState(GameState.Loss, reward);
            });
        }
        else
            EndWindow.ShowState(GameState.Loss, reward);
        
    }

    private void ShowPauseWindow(GameState state)
    {
        if (state == GameState.ShowPerks)
        {
            PerkWindow.OpenWindow();
        }
        else
        {
            PerkWindow.CloseWindow();
        }
    }

    private void OnSheildChanged(int currentSheild, int lastSheild)
    {
        Header.UpdateSheild(currentSheild);
    }

    private void OnGemChanged(Currency prevCredit, Currency newCredit)
    {
        Header.UpdateGems(newCredit.Gems);
    }

    private void OnCoinChanged(Number currentCoin, Number lastCoin)
    {
        Header.UpdateCoins(currentCoin);
    }

    private void OnBaseHealthChanged(Number currentHealth, Number LastHealth)
    {
        Header.UpdateHealthBar(currentHealth);
    }
}
