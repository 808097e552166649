/*
 * A full-screen overlay that fades in a CanvasGroup, blocks input while shown and fades out when
 * its job is done. Show starts a coroutine that either waits for a given AsyncOperation or stays
 * up until DoNotShow is called. Instance returns the last object that ran Awake.
 */
using System.Collections;
using UnityEngine;

public class Loading : MonoBehaviour
{
    #region Fields

    private static Loading mInstance;

    public GameObject ConectingLayout;

    public GameObject LoadingLayout;

    private bool mActived;

    /// <summary>
    /// Fetched in Start, so Show must not run before Start.
    /// </summary>
    private CanvasGroup mCanvasGroup;

    #endregion Fields

    #region Properities

    public static Loading Instance
    {
        get { return mInstance; }
    }

    #endregion Properities

    #region CallBack

    private void Awake()
    {
        mInstance = this;
    }

    #endregion CallBack

    #region Properties

    public bool Actived
    {
        get
        {
            return mActived;
        }
    }

    #endregion Properties

    #region Members

    public void Show(AsyncOperation operation = null, LoadingType type = LoadingType.Loading)
    {
        mActived = true;
        // Conecting shows only the connecting layout and Loading only the loading layout.
        ConectingLayout.SetActive(type == LoadingType.Conecting);
        LoadingLayout.SetActive(type == LoadingType.Loading);
        mCanvasGroup.blocksRaycasts = true;
        StartCoroutine(Showing(operation));
    }

    IEnumerator Showing(AsyncOperation operation = null)
    {
        // Alpha rises by 0.3 per frame, so from 0 it reaches 1 after four frames; calling
        // DoNotShow during the fade ends it early.
        while (mCanvasGroup.alpha < 1 && mActived)
        {
            mCanvasGroup.alpha += 0.3f;
            yield return new WaitForEndOfFrame();
        }
        mCanvasGroup.alpha = 1;
        if (operation != null)
        {
            while (!operation.isDone)
            {
                yield return new WaitForEndOfFrame();
            }
            // With an operation, the overlay hides itself once the operation finishes; without
            // one, only DoNotShow ends the wait below.
            mActived = false;
        }
        while (mActived)
        {
            yield return new WaitForEndOfFrame();
        }
        while (mCanvasGroup.alpha > 0)
        {
            // Fades out over about ten frames, and only then lets input through again.
            mCanvasGroup.alpha -= 0.1f;
            yield return new WaitForEndOfFrame();
        }
        mCanvasGroup.blocksRaycasts = false;
    }

    public void DoNotShow()
    {
        mActived = false;
    }

    #endregion Members

    private void Start()
    {
        mCanvasGroup = GetComponent<CanvasGroup>();
    }
}
