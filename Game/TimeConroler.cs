/*
 * Drives Unity's global time scale as the product of two static factors. A state factor is set
 * from gameplay state changes, and a bonus factor is set by other code through
 * ChangeTimeScaleBonus. Both paths end in UpdateTimeScale, so either factor at 0 freezes time
 * whatever the other holds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TimeConroler : MonoBehaviour
{
    static float mTimeScale = 1;
    static float mBonusTimeScale = 1;
    static float mTimeScaleWithBonus => mTimeScale * mBonusTimeScale;

    public float ScalingTimeInPause = .1f;

    void Start()
    {
        GamePlayManager.OnGamePlayStateChange += OnGamePlayStateChange;
    }

    void OnGamePlayStateChange(GameState state, GameReward rewrd)
    {

        if (state == GameState.Loss || state == GameState.Quit)
        {
            ChangeTimeScale(0);
        }
        else if (state == GameState.Win)
        {
            // A win freezes time after a 2-second wait measured with WaitForSecondsRealtime, so
            // the current scale does not stretch the wait.
            ChangeTimeScale(0, 2);
        }
        else
            ChangeTimeScale(1);
    }

    IEnumerator ChangeingTime(float scale, int waitTime)
    {
        yield return new WaitForSecondsRealtime(waitTime);
        mTimeScale = scale;
        UpdateTimeScale();
    }

    void ChangeTimeScale(float scale, int waitTime = 0)
    {

        if (waitTime > 0)
        {
            // A later immediate change does not cancel this pending one; the coroutine still
            // applies its scale when the wait ends.
            StartCoroutine(ChangeingTime(scale, waitTime));
            return;
        }

        mTimeScale = scale;
        UpdateTimeScale();
    }

    public static void ChangeTimeScaleBonus(float bonus)
    {
        
        mBonusTimeScale = bonus;
        UpdateTimeScale();
    }

    public static void UpdateTimeScale()
    {
        Time.timeScale = mTimeScaleWithBonus;
    }

    private void OnDestroy()
    {
        GamePlayManager.OnGamePlayStateChange -= OnGamePlayStateChange;
        // Resets the state scale and the time scale so the next scene does not start frozen or slowed.
        mTimeScale = 1;
        Time.timeScale = 1;
    }
}
