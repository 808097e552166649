/*
 * Runs a two-step rating prompt. A stored "Rate" value of 1 stops Open from showing it again; that
 * value is written by rating or by answering no, while Not Now leaves it unset, so the prompt can
 * return.
 */
using UnityEngine;

public class UIRateUsWindow : UIWindow
{
    public GameObject QuestionFrame;
    public GameObject RateFrame;

    public void Open()
    {
        if (PlayerPrefs.GetInt("Rate") != 1)
        {
            OpenWindow();
            QuestionFrame.SetActive(true);
            RateFrame.SetActive(false);
        }
    }
    public void Rate_OnClick()
    {
        MarketManager.Instance.OpenRateUs();
        PlayerPrefs.SetInt("Rate", 1);
        PlayerPrefs.Save();
        CloseWindow();
    }
    public void NotNow_OnClick()
    {
        CloseWindow();
    }
    public void No_OnClick()
    {
        CloseWindow();
        Analytics.SetDesignEvent("UnLikeGame");
        PlayerPrefs.SetInt("Rate", 1);
        PlayerPrefs.Save();
    }
    public void Yes_OnClick()
    {
        Analytics.SetDesignEvent("LikeGame");
        // A yes answer swaps the question for the rate frame instead of closing the window.
        QuestionFrame.SetActive(false);
        RateFrame.SetActive(true);
    }
}
