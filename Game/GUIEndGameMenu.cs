/*
 * Shows the end-of-round window for a win or a loss and reveals its contents in timed steps.
 * ShowState stores the state and reward, hides the frame, video and continue buttons, opens the
 * window and starts Opening. Opening plays the result sound, counts stars and coins up, may show a
 * native banner and a coin-doubling video offer, and finally shows the continue button. A
 * completed video goes through the ad callbacks to DoubleCoin, which changes the shared reward and
 * the coin counter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GUIEndGameMenu : UIWindow
{
    public UICurrencyCounter CoinText;
    public UICurrencyCounter GearText;
    public GameObject VictoryLayout;
    public GameObject DefeatLayout;
    public GameObject VideoButton;
    public GameObject[] FarsiObject;
    public GameObject[] EnglishObject;
    public UiPromotionWindow PromotionWindow;
    public GameObject ContniueBotton;
    public GameObject FrameObject;
    /// <summary>
    /// Set once a doubling video has been started, so Opening will not offer the video button again
    /// for this window.
    /// </summary>
    private bool mUsedDouble = false;
    private GameReward mReward;
    private GameState mState;
    
    public void ShowState(GameState state, GameReward reward)
    {
        Loading.Instance.DoNotShow();

        PromotionWindow.CloseWindow();
        AdManager.RequestNativeBanner(AdZoneType.GameNativeBanner);
        mState = state;
        mReward = reward;
        FrameObject.SetActive(false);
        VictoryLayout.SetActive(mState == GameState.Win);
        DefeatLayout.SetActive(mState != GameState.Win);
        VideoButton.SetActive(false);
        ContniueBotton.SetActive(false);
        OpenWindow();

        // A win waits 2 seconds before revealing the results, and a loss starts at once. Every
        // wait in Opening uses real time, so a zero time scale does not stall it.
        StartCoroutine(Opening(state == GameState.Win ? 2f : 0));
        // Both arrays are indexed by FarsiObject's length, so EnglishObject needs at least as many
        // entries.
        for (int i = 0; i < FarsiObject.Length; i++)
        {
            FarsiObject[i].SetActive(Setting.Instance.CurrentLanguage == Language.Fa);
            EnglishObject[i].SetActive(Setting.Instance.CurrentLanguage == Language.En);
        }
        
    }

    public void Continue_OnClick()
    {
        GamePlayManager.Instance.QuitGame();
    }

    public void WatchVideo_OnClick()
    {
        Loading.Instance.Show(null, LoadingType.Conecting);
        mUsedDouble = true;
        // Only the success callback doubles the coins. The other callback just hides the loading
        // screen.
        AdManager.ShowAdd(AdZoneType.DoubleCoin, () => DoubleCoin(), () =>
        {
            Loading.Instance.DoNotShow();
        });
        VideoButton.SetActive(false);
    }

    private void DoubleCoin()
    {
        Loading.Instance.DoNotShow();            
        mReward.DoubleCoin();
        CoinText.Change(mReward.Coin, true);
    }

    IEnumerator Opening(float waitTime)
    {
        yield return new WaitForSecondsRealtime(waitTime); 


        if (mState == GameState.Win)
        {
            SoundManager.PlayWin();
        }
        else
        {
            SoundManager.PlayDefaet();
        }
        FrameObject.SetActive(true);
        GearText.Change(0, false);
        CoinText.Change(0, false);
        yield return new WaitForSecondsRealtime(.9f);
        GearText.Change(mReward.Stars, true);
        yield return new WaitForSecondsRealtime(.2f);
        CoinText.Change(mReward.Coin, true);


        if (AdManager.NativeBannerAvailable(AdZoneType.GameNativeBanner))
        {
            PromotionWindow.Open(AdManager.GetNativeBanner(AdZoneType.GameNativeBanner));
        }
        yield return new WaitForSecondsRealtime(1);

        // Example: with StageGold 500 the reward must exceed 50 coins for the video to be offered.
        // On a win the continue button appears about 4.1 seconds after ShowState, or 5.1 seconds
        // when the video button is shown first.
        if (AdManager.AdVideoAvailable(AdZoneType.DoubleCoin) && (double)mReward.Coin > (double)GameManager.Instance.CurrentStage.StageGold / 10d && !mUsedDouble)
        {
            VideoButton.SetActive(true);
            yield return new WaitForSecondsRealtime(1);
        }
        ContniueBotton.SetActive(true);
    }
         
}
