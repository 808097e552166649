/*
 * Maps a tutorial phase and zero-based step to the action a highlight click runs. Step 1 of
 * Welcome starts a game. Steps 1 to 4 of UpgradMG open the guns panel, upgrade the MG gun, return
 * home and start a game. Every other pair gets null, which makes Tutorial show its skip overlay.
 */
using UnityEngine;
using System;

public class TutorialsAction : MonoBehaviour
{
    public static Action ReturnMyAction(TutrialPhase phase, int stap)
    {
        if(phase == TutrialPhase.Welcome && stap == 1)
        {
            return () => MainMenuManger.Instance.StartGame();
        }
        else if(phase == TutrialPhase.UpgradMG && stap == 1)
        {
            return () => MUIManager.Instance.ChanagePanel(Panels.Guns);
        }
        else if(phase == TutrialPhase.UpgradMG && stap == 2)
        {
            return () => GunManager.Instance.GetGunWithType(GunType.MG).Upgrade(Vector3.zero);
        }
        else if(phase == TutrialPhase.UpgradMG && stap == 3)
        {
            return () => MUIManager.Instance.ChanagePanel(Panels.Home);
        }
        else if(phase == TutrialPhase.UpgradMG && stap == 4)
        {
            return () => MainMenuManger.Instance.StartGame();
        }

        return null;
    }
}
