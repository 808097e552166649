/*
 * Drives the login scene's loading bar. It shows the app version and a logo for the current
 * language. A coroutine then holds the slider near empty until the game manager raises its
 * game-started event, and after that loads the main menu scene while tracking its progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoginManager : MonoBehaviour
{
    public Slider LoadingSlider;
    public Image LogoImage;
    public Sprite EnLogo, FaLogo;
    public Text VersionText;

    private bool mGameLoaded;

    private void Start()
    {
        VersionText.text = "Ver " + Application.version;

        LogoImage.sprite = Setting.Instance.CurrentLanguage == Language.En ? EnLogo : FaLogo;
        StartCoroutine(Loading());

        GameManager.Instance.OnGameStarted += OnGameStarted;
    }

    private void OnDestroy()
    {
        GameManager.Instance.OnGameStarted -= OnGameStarted;
    }

    private void OnGameStarted()
    {
        mGameLoaded = true;
    }

    private IEnumerator Loading()
    {
        while (!mGameLoaded)
        {
            LoadingSlider.value = 0.01f;
            yield return new WaitForEndOfFrame();
        }

        AsyncOperation async = ScenesExtensions.Load(Scenes.MainMenu, true);
        while(!async.isDone)
        {
            // Progress is scaled by 0.9, so a progress of 0.5 shows as 0.45; the bar reaches 1
            // only after the loop ends.
            LoadingSlider.value = async.progress * 0.9f;
            yield return new WaitForFixedUpdate();
        }
        LoadingSlider.value = 1;
    }
}
