/*
 * Turns single-finger drags into gun rotation, tells GamePlayManager when the player touches or
 * lets go, and shows a play or perk hint after two seconds without touches. The drag handlers are
 * called from outside. OnGamePlayStateChange, subscribed in Start, allows them only in Play and
 * ShowPerks. Each drag continues from the offset where the previous one ended.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class GUIControler : MonoBehaviour
{
    public GameObject PlayHint;
    public GameObject PerkHint;

    public Vector2 MaxRotation;

    private Vector3 mStartPositon = Vector3.zero;
    private Vector3 mLastPosition = Vector3.zero;
    /// <summary>
    /// Until the first drag start, OnDrag and OnEndDrag do nothing.
    /// </summary>
    private bool mFirstAiming = true;
    /// <summary>
    /// Starts true, so no hint can start before Start calls DontShowHint.
    /// </summary>
    private bool mHintRequested = true;

    private float mSensivity;
    private Coroutine mEndDragCoroutine;
    private Vector2 mMinAndMaxDrag;
    // Hint
    private bool mGameToucheAvailable;
    private float mElapsedTime;

    private Coroutine mShowHintCoroutin;
    public void OnBeingDrag()
    {
        if (CheckForMove())
        {
            if (mFirstAiming)
            {
                mStartPositon = Input.mousePosition;
                mFirstAiming = false;
            }

            else
            {
                // Subtracting the offset kept from the last drag makes the rotation resume where
                // it stopped instead of snapping back to zero.
                mStartPositon = Input.mousePosition - mLastPosition;
            }

            GamePlayManager.Instance.ChangeTouchState(true);
            // Cancels a pending release, so a quick re-touch does not report false.
            if (mEndDragCoroutine != null)
                StopCoroutine(mEndDragCoroutine);
        }
    }

    public void OnDrag()
    {
        if (mFirstAiming)
        {
            return;
        }
        if (CheckForMove())
        {
            Vector3 sense = Input.mousePosition - mStartPositon;

            // Example on a 1080x1920 screen with sensitivity 1: the limits are 540 and 320, so a
            // 270 px horizontal drag gives half of MaxRotation.y and a 640 px vertical drag clamps
            // to the full -MaxRotation.x.
            float x = Mathf.Clamp(sense.x * mSensivity, -mMinAndMaxDrag.x, mMinAndMaxDrag.x);
            float y = Mathf.Clamp(sense.y * mSensivity, -mMinAndMaxDrag.y, mMinAndMaxDrag.y);

            Vector3 rotation = new Vector3
                               (
                                   y / mMinAndMaxDrag.y * -MaxRotation.x,
                                   x / mMinAndMaxDrag.x *  MaxRotation.y,
                                   0
                               );
            GunManager.Instance.ChangeRotation(rotation);
            DontShowHint();
        }
    }

    public void OnEndDrag()
    {
        if (mFirstAiming)
        {
            return;
        }
        if (CheckForMove())
        {
            // Stores the accumulated offset that the next OnBeingDrag subtracts.
            mLastPosition = Input.mousePosition - mStartPositon;
            // The release reaches GamePlayManager half a real-time second later, unless a new drag
            // starts first.
            mEndDragCoroutine = StartCoroutine(EndingDrag());
        }
    }

    private IEnumerator EndingDrag()
    {
        yield return new WaitForSecondsRealtime(0.5f);
        GamePlayManager.Instance.ChangeTouchState(false);
    }

    private void OnGamePlayStateChange(GameState state, GameReward rewrd)
    {
        switch (state)
        {
            case GameState.Play:
            case GameState.ShowPerks: 
                mGameToucheAvailable = true;
                break;
            case GameState.Start:
            case GameState.Win:
            case GameState.Loss:
            case GameState.Quit: mGameToucheAvailable = false; break;

        }
    }

    private bool CheckForMove()
    {
        // More than one finger, or a state other than Play or ShowPerks, blocks aiming.
        return Input.touchCount <= 1 && mGameToucheAvailable;
    }

    private void Start()
    {
        mSensivity = Setting.Instance.Sensitivity;
        // Integer division gives half the width horizontally and a sixth of the height vertically.
        mMinAndMaxDrag = new Vector2(Screen.width / 2, ((Screen.height / 3) / 2));

        GamePlayManager.OnGamePlayStateChange += OnGamePlayStateChange;

        DontShowHint();
    }

    private void OnDestroy()
    {
        GamePlayManager.OnGamePlayStateChange -= OnGamePlayStateChange;
    }

    public void ShowHint()
    {
        // Runs once per idle period; DontShowHint clears the flag so it can start again.
        if (mHintRequested == false)
        {
            mHintRequested = true;
            SetActiveHint(false);
            mElapsedTime = 0f;
            mShowHintCoroutin = StartCoroutine(Showing());
        }
    }

    private IEnumerator Showing()
    {
        // Counts scaled frame time, so the hint appears after two game seconds.
        while (mElapsedTime < 2f)
        {
            yield return new WaitForEndOfFrame();
            mElapsedTime += Time.deltaTime;
        }
        SetActiveHint(true);
    }

    private void DontShowHint()
    {
        if (mShowHintCoroutin != null)
            StopCoroutine(mShowHintCoroutin);
        SetActiveHint(false);
        mElapsedTime = 0f;
        mHintRequested = false;
    }

    private void SetActiveHint(bool active)
    {
        PlayHint.SetActive(active && GamePlayManager.Instance.CurrentGameState == GameState.Play);
        PerkHint.SetActive(active && GamePlayManager.Instance.CurrentGameState == GameState.ShowPerks);
    }

    private void Update()
    {
        if (mGameToucheAvailable && Input.touchCount < 1)
        {
            ShowHint();
        }

        // Any touch hides the hint and restarts the idle period.
        if (Input.touchCount > 0)
        {
            DontShowHint();
        }
    }
}
