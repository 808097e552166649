/*
 * At Start, reads the saved quality and manual flag from PlayerPrefs and computes a maximum
 * resolution capped at MaxHeightSize, then applies the quality. While enabled, Update keeps a
 * smoothed frame rate and checks it once per real second. If the rate stays below 15 for more than
 * TimeToChangeQualityAuto checks in a row, it saves one quality step lower for the next launch and
 * disables itself. A manual choice keeps the component disabled, so no automatic lowering happens.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResolutionManager : MonoBehaviour
{
    private static bool mManualSet = false;
    private static Vector2 mMaxResolution;
    public float MaxHeightSize;
    /// <summary>
    /// Holds a moving average of the frame time, not the last frame's time.
    /// </summary>
    private float mDeltaTime = 0;
    public float TimeToChangeQualityAuto;
    private int mLowFpsTime = 0;
    private float mLastCheckTime = 0;

    private static GraphicQuality mGraphicQuality;
    public static GraphicQuality CurrenGraphicQuality
    {
        get { return mGraphicQuality; }
    }

    void Start()
    {
        GraphicInitialize();
    }

    void Update()
    {
        float timer = Time.unscaledTime;
        // Each frame moves the average 10% toward the latest frame time. For example, an average
        // of 0.05 and a frame of 0.1 give 0.055, which is about 18 fps.
        mDeltaTime += (Time.deltaTime - mDeltaTime) * 0.1f;
        float fps = 1.0f / mDeltaTime;
        // Unscaled time keeps the one-second checks running even when the game's time scale is
        // paused or changed.
        if (timer - mLastCheckTime >= 1f)
        {
            mLastCheckTime = timer;
            if (fps < 15)
            {
                mLowFpsTime++;
                // mLowFpsTime counts consecutive low checks and resets on any good one. With
                // TimeToChangeQualityAuto at 5, the sixth low second in a row triggers the change.
                if (mLowFpsTime > TimeToChangeQualityAuto)
                {
                    SetGraphicForNextTime(mGraphicQuality);
                    // Only PlayerPrefs change, so the lower quality applies on the next launch.
                    // Disabling the component stops further checks.
                    enabled = false;
                }
            }
            else
            {
                mLowFpsTime = 0;
            }
        }

    }

    /// <summary>
    /// Keeps the screen's aspect ratio. A 3840x2160 screen with MaxHeightSize 1080 gives 1920x1080,
    /// while smaller screens keep their own size.
    /// </summary>
    private void SetMaxResolution()
    {
        if (Screen.height >= MaxHeightSize)
        {
            float ratio = (float)Screen.width / Screen.height;
            mMaxResolution = new Vector2(MaxHeightSize * ratio, MaxHeightSize);
        }
        else
        {
            mMaxResolution = new Vector2(Screen.width, Screen.height);
        }
    }

    /// <summary>
    /// Scales the maximum by Level/8, so High (8) is full size, Medium (7) is 87.5% and low (6) is
    /// 75%. With a 1920x1080 maximum, Medium gives 1680x945, always fullscreen.
    /// </summary>
    private static void SetResolotion(float Level)
    {
        float levelRatio = Level / 8;
        float width = mMaxResolution.x * levelRatio;
        float height = mMaxResolution.y * levelRatio;
        Screen.SetResolution((int)width, (int)height, true);
    }

    /// <summary>
    /// The quality is saved on every call. The manual flag is written only when Manual is true, so
    /// a non-manual call never clears an earlier manual choice.
    /// </summary>
    public static void SetGraphic(GraphicQuality quality, bool Manual = false)
    {
        mGraphicQuality = quality;
        switch (quality)
        {
            case GraphicQuality.High:
                SetResolotion(8f);
                QualitySettings.SetQualityLevel(2);
                break;
            case GraphicQuality.Medium:
                SetResolotion(7f);
                QualitySettings.SetQualityLevel(1);
                break;
            case GraphicQuality.low:
                SetResolotion(6f);
                QualitySettings.SetQualityLevel(0);
                break;
        }
        PlayerPrefs.SetInt("Quality", (int)quality);
        if (Manual)
        {
            mManualSet = Manual;
            PlayerPrefs.SetInt("ManualGraphic", Manual ? 1 : 0);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// High steps down to Medium, while Medium and low both save low.
    /// </summary>
    private void SetGraphicForNextTime(GraphicQuality quality)
    {
        if (quality == GraphicQuality.High)
        {
            PlayerPrefs.SetInt("Quality", (int)GraphicQuality.Medium);
        }
        else
        {
            PlayerPrefs.SetInt("Quality", (int)GraphicQuality.low);
        }
        PlayerPrefs.Save();
    }

    private void GraphicInitialize()
    {
        SetMaxResolution();
        // A missing key reads as 0, which is cast to GraphicQuality as is.
        mGraphicQuality = (GraphicQuality)PlayerPrefs.GetInt("Quality");
        mManualSet = PlayerPrefs.GetInt("ManualGraphic") == 1;
        enabled = !mManualSet;
        SetGraphic(mGraphicQuality);
    }
}
