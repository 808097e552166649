/*
 * Upgrade widget that heals the base while a game runs. Entering the game scene starts a coroutine
 * that repairs a percentage equal to the level every 5 seconds, and leaving the scene stops it.
 * The scene listener is subscribed only while the widget is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HealthRegenration : Widget
{
    private Coroutine mHealingCoroutine;

    private float RegenPrecent(int level)
    {
        return level;
    }


    private void OnEnable()
    {
        GameManager.OnScensChanged += OnGamePlayStarted;
    }

    private void OnDisable()
    {
        GameManager.OnScensChanged -= OnGamePlayStarted;
    }

    private void OnGamePlayStarted (Scenes scene)
    {
        if (scene == Scenes.Game)
            mHealingCoroutine = StartCoroutine(Healing());
        else
        {
            if (mHealingCoroutine != null)
                StopCoroutine(mHealingCoroutine);
        }
    }

    private IEnumerator Healing()
    {
        // The loop also ends on its own once the game scene stops being active, though only after
        // its current wait finishes.
        while(Scenes.Game.IsActive())
        {
            yield return new WaitForSeconds(5);
            // Repairs happen during play and on the perks screen, but not in any other state, such
            // as pause.
            if(GamePlayManager.Instance.CurrentGameState == GameState.Play || GamePlayManager.Instance.CurrentGameState == GameState.ShowPerks)
            {
                GamePlayManager.BaseRepairPrecent(RegenPrecent(Level), false);
            }
        }
    }

    protected override void OnDataChage()
    {
        
    }

    protected override string CurrentStat()
    {
        if(Setting.Instance.CurrentLanguage != Language.En)
        {
            return RegenPrecent(Level) + " هر پنج ثانیه";
        }
        return RegenPrecent(Level) + " per 5 Seconds";
    }

    protected override string NextStat()
    {
        if (Setting.Instance.CurrentLanguage != Language.En)
        {
            return RegenPrecent(Level + 1) + " هر پنج ثانیه";
        }
        return RegenPrecent(Level + 1) + " per 5 Seconds";
    }
}
