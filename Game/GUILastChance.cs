/*
 * Offers a revive after a loss during a five-second countdown in real time. Open stores the post
 * action and shows the video button only when the ad zone is allowed today and has a video. A
 * timeout or an incomplete video runs the post action. A completed video or a successful 4-gem
 * purchase instead calls the gameplay manager's LastChance. Each of these outcomes ends in Close,
 * which stops the countdown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GUILastChance : UIWindow
{
    public Text NumberText;
    public Image FillBar;
    public Text GemText;
    public GameObject LastChanceButton;
    int mGemCost = 4;
    float mTime = 5;
    float mElapsedTime = 0;
    Coroutine mCountingCoroutine;
    Action mPostAction;
    IEnumerator Counting()
    {
        while (mElapsedTime <= mTime)
        {
            yield return new WaitForEndOfFrame();
            mElapsedTime += Time.unscaledDeltaTime;
            // Example: after 1.6 seconds the label reads 3 (5 minus 1.6 rounded to 2) and the bar
            // is filled to 0.68.
            NumberText.text = (mTime - Mathf.RoundToInt(mElapsedTime)).ToString();
            FillBar.fillAmount = (mTime - mElapsedTime) / mTime;
        }
        mPostAction.Invoke();
        Close();        
    }

    public void Open(Action action)
    {
        LastChanceButton.SetActive(AdSaveManager.IsAvalableToday(AdZoneType.LastChance) && AdManager.AdVideoAvailable(AdZoneType.LastChance));
        mPostAction = action;
        GemText.text = mGemCost.ToString();        
        OpenWindow();
        mCountingCoroutine = StartCoroutine(Counting());
    }

    public void ShowVideo_OnClick()
    {
        if (AdSaveManager.IsAvalableToday(AdZoneType.LastChance) && AdManager.AdVideoAvailable(AdZoneType.LastChance))
        {
            // The countdown stops while the video plays; its callbacks revive or run the post action.
            StopCoroutine(mCountingCoroutine);
            AdManager.ShowAdd(AdZoneType.LastChance, () => lastChance(), () => NotWatchCompletly());
            // Records this showing for the daily availability check used above.
            AdSaveManager.ChangeShowTime(AdZoneType.LastChance);
        }
        else
            Alert.Show("Ads isn’t available now", "ویدیوي براي مشاهده موجود نیست", AlertType.Dialog);
        
    }

    public void Buy_OnClick()
    {
        // If the payment fails nothing happens and the countdown keeps running.
        if(Player.Pay(Currency.GemSack(mGemCost)))
        {
            lastChance();
        }
    }

    void NotWatchCompletly()
    {
        mPostAction.Invoke();
        Alert.Show("You are not watching video", "شما ویدیو را کامل مشاهده نکرده", AlertType.Dialog);
        Close();
    }

    void lastChance()
    {
        GamePlayManager.Instance.LastChance();
        Close();
    }

    void Close()
    {
        if(mCountingCoroutine !=null)
            StopCoroutine(mCountingCoroutine);
        CloseWindow();
    }
}
