/*
 * Shows one tutorial step. SetData sets the pause overlay, picks the text by language, plays the
 * step's animation and starts a real-time reveal, after which a click may close the step. Skip
 * hides the step and tells TutorialManager to move on; a highlight click first runs the step's
 * action. Steps without an action show a skip overlay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class Tutorial : MonoBehaviour
{
    public Text EnText, FaText;
    public GameObject SkipOverLay, PauseObject, MouseObject;
    public Animation AnimationControler;
    Action mAction;

    TutorialData mData;
    bool mSkipReady;
    public void Skip()
    {
        gameObject.SetActive(false);
        PauseObject.SetActive(false);
        MouseObject.SetActive(false);
        TutorialManager.Instance.TutorialPassed();
    }

    public void On_Click()
    {
        if (mSkipReady)
        {
            Skip();
        }
    }

    public void SetData(TutorialData data, bool paused)
    {
        PauseObject.SetActive(paused);
        mSkipReady = false;
        mData = data;
        if (data.Functonality == null)
        {
            SkipOverLay.SetActive(true);
        }
        else
        {
            SkipOverLay.SetActive(false);
            mAction = data.Functonality;
        }

        EnText.gameObject.SetActive(Setting.Instance.CurrentLanguage == Language.En);
        FaText.gameObject.SetActive(Setting.Instance.CurrentLanguage == Language.Fa);
        gameObject.SetActive(true);
        AnimationControler.clip = data.animationClip;
        AnimationControler.Play();
        StartCoroutine(Showing());
    }

    IEnumerator Showing()
    {
        EnText.text = mData.EnDialog;
        FaText.text = mData.FaDialog;
        string[] stringForTimmerarray = (Setting.Instance.CurrentLanguage == Language.En)? mData.EnDialog.Split() : mData.FaDialog.Split();
        foreach(var word in stringForTimmerarray)
        {
            // Real-time waits keep the reveal running while a pausing phase holds the time scale
            // at 0. There is one 0.1 s blink per whitespace-separated word, so six words take 0.6
            // s, plus the final 0.5 s before clicks count.
            yield return new WaitForSecondsRealtime(.1f);
            MouseObject.SetActive(!MouseObject.activeSelf);
        }
        MouseObject.SetActive(false);
        yield return new WaitForSecondsRealtime(.5f);
        mSkipReady = true;
    }


    public void HighLight_OnClick()
    {
        if (mSkipReady)
        {
            mAction();
            Skip();
        }

    }
}
