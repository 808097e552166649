/*
 * Holds one tutorial step's texts and animation. SetData records the step's zero-based index and
 * phase, fetches the matching action from TutorialsAction, and returns itself so the caller can
 * pass it on directly.
 */
using System;
using UnityEngine;

[Serializable]
public class TutorialData
{
    public string EnDialog;
    public string FaDialog;
    public AnimationClip animationClip;
    public TutrialPhase Phase { get; set; }
    public int Index { get; set; }

    public Action Functonality;

    public TutorialData SetData(int index, TutrialPhase phase)
    {
        Index = index;
        Phase = phase;
        Functonality = TutorialsAction.ReturnMyAction(Phase, Index);
        return this;
    }
}
