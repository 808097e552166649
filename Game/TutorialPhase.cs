/*
 * Steps through a phase's tutorial data one entry at a time. StartPhase runs once per object and
 * sets the step to 0; for pausing phases it also sets TimeConroler's bonus factor to 0. Each
 * CheckForNext shows the next entry. After the last entry it restores the factor to 1, marks the
 * phase finished and notifies TutorialManager.
 */
using System;
using UnityEngine;

[Serializable]
public class TutorialPhase
{
    public TutrialPhase Phase;
    public bool GamePaused;
    public TutorialData[] datas;
    int mCurrentStep = -1;
    bool mStarted, mFinished;

    public bool Finished { get { return mFinished; } }

    public TutorialPhase StartPhase()
    {
        if(mStarted)
        {
            return this;
        }
        mStarted = true;
        mCurrentStep = 0;
        if (GamePaused)
        {
            TimeConroler.ChangeTimeScaleBonus(0);
        }
        ReleseTutorial();

        return this;
    }

    public void ReleseTutorial()
    {
        TutorialManager.Instance.StartAToturial(datas[mCurrentStep].SetData(mCurrentStep, Phase), GamePaused);
    }

    public void CheckForNext()
    {
        // With three entries, steps 0, 1 and 2 show; at step 2 the test 3 > 3 fails and the phase
        // finishes.
        if (datas.Length > mCurrentStep + 1)
        {
            mCurrentStep++;
            ReleseTutorial();
        }
        else
        {
            Finish();
            TutorialManager.Instance.PhaseFinished();
        }
    }

    public void SetPhaseFinish(bool finish)
    {
        mFinished = finish;
    }

    public void Finish()
    {
        if (GamePaused)
        {
            TimeConroler.ChangeTimeScaleBonus(1);
        }
        SetPhaseFinish(true);
    }
}
