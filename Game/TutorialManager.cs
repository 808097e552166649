/*
 * Persistent singleton that starts tutorial phases on game events and saves which phases are
 * finished. Once the game starts it listens for MG upgrades and scene changes, and it listens for
 * gameplay state changes only while the Game scene is active. Each trigger calls StartPhase, which
 * skips finished phases. Tutorial steps call TutorialPassed to advance the current phase, and
 * PhaseFinished announces the phase and then clears it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TutorialManager : MonoBehaviour, IDataClient
{
    static TutorialManager mInstance;
    public static TutorialManager Instance { get { return mInstance; } }
    public Tutorial TutorialPrefab;
    public TutorialPhase[] TutorialPhasesData;
    /// <summary>
    /// Phase whose steps are showing. StartPhase sets it and PhaseFinished clears it; while it is
    /// null, TutorialPassed does nothing.
    /// </summary>
    TutorialPhase mCurrenPhase;
    public delegate void TuteralPhaseFinished(TutrialPhase phase);
    public static event TuteralPhaseFinished OnTutorialFinished;

    private void Awake()
    {
        mInstance = this;
        DontDestroyOnLoad(this);
    }

    void Start()
    {
        GameManager.Instance.OnGameStarted += OnGameStarted;
    }

    void OnGameStarted()
    {
        GunManager.OnUpgradeAvailable += OnUpgradeAvailable;
        GameManager.OnScensChanged += OnScensChanged;
    }

    void OnUpgradeAvailable(Gun gun)
    {
        if (Scenes.MainMenu.IsActive() && gun.typeOfGun == GunType.MG)
            StartPhase(TutrialPhase.UpgradMG);
    }

    void OnScensChanged(Scenes scenes)
    {
        // Stage 1 starts Shooting. A return to the main menu with at most one game played starts
        // Welcome.
        if (scenes == Scenes.Game)
        {
            GamePlayManager.OnGamePlayStateChange += OnGamePlayStateChange;
            if (Player.Instance.StageNumber == 1)
            {
                StartPhase(TutrialPhase.Shooting);
            }
        }
        else
        {
            GamePlayManager.OnGamePlayStateChange -= OnGamePlayStateChange;
            if (scenes == Scenes.MainMenu && Player.Instance.GamePlayed <= 1)
            {
                StartPhase(TutrialPhase.Welcome);
            }
        }

        
    }

    void OnGamePlayStateChange(GameState state, GameReward rewrd)
    {
        if(state == GameState.ShowPerks)
        {
            StartPhase(TutrialPhase.GamePlayPerks);
        }
    }


    void StartPhase(TutrialPhase tutrialPhase)
    {
        // The enum value is used as an array index, so TutorialPhasesData must list phases in
        // TutrialPhase order. A phase already started keeps its current step, because
        // TutorialPhase.StartPhase returns early once started.
        var phase = TutorialPhasesData[(int)tutrialPhase];
        if (!phase.Finished)
        {
            mCurrenPhase = phase.StartPhase();
        }
    }

    public void TutorialPassed()
    {
        if(mCurrenPhase != null)
        {
            mCurrenPhase.CheckForNext();
        }
    }

    public void StartAToturial(TutorialData data, bool paused)
    {
        TutorialPrefab.SetData(data, paused);
    }

    public void PhaseFinished()
    {
        OnTutorialFinished?.Invoke(mCurrenPhase.Phase);
        mCurrenPhase = null;
    }

    void IDataClient.LoadDefaults()
    {
        foreach (var item in TutorialPhasesData)
        {
            item.SetPhaseFinish(false);
        }
    }

    void IDataClient.LoadData(Version serializationVersion, Dictionary<string, object> data)
    {
        foreach (var item in TutorialPhasesData)
        {
            // Each phase's finished flag is read as 1 or 0 under the phase's name, matching what
            // SaveData writes.
            item.SetPhaseFinish((int)data[item.Phase.ToString()] == 1);
        }
    }

    void IDataClient.SaveData(ref Dictionary<string, object> data)
    {
        foreach (var item in TutorialPhasesData)
        {
            data[item.Phase.ToString()] = item.Finished ? 1: 0;
        }
    }

    void IDataClient.Startup()
    {
    }
}
