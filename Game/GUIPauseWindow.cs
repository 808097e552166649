/*
 * Controls the perk/pause window and its energy display. Start closes the window, finds the refill
 * animator, subscribes to energy-change and low-energy events and draws the energy once. OnDestroy
 * unsubscribes only after that setup has run. OpenWindow fades the canvas group in, and only then
 * accepts clicks and redraws the energy. CloseWindow cancels any fade and hides the window at
 * once. The timer to the next energy is refreshed every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GUIPauseWindow : MonoBehaviour
{ 
    public CanvasGroup CanvasGroup;
    public Image EnergySlider;
    public Text EnergyCount;
    public GameObject NoEnergyObject;
    public GameObject NotEnoughEnergy;
    public GameObject RefilEnergy;
    public Text RefilGem;
    public GameObject CountObject;
    public Text NextEnergyTimer;
    Coroutine mOpenCoroutine;
    bool mInitialized;
    Animator mRefilAnimator;
    /// <summary>
    /// Prevents overlapping warnings: a low-energy event during the one-second warning is ignored.
    /// </summary>
    bool mNoEnergy = false;
    public int CurrentEnergy
    {
        get
        {
            return EnergyManager.Instance.CurrentEnergy;
        }
    }

    public int MaxEnergy
    {
        get
        {
            return EnergyManager.Instance.MaxEnergy;
        }
    }      

    void Start()
    {            
        CloseWindow();
        mRefilAnimator = RefilEnergy.GetComponent<Animator>();
        EnergyManager.OnEnergyChanged += OnEnergyChanged;
        EnergyManager.OnEnergyLow += OnEnergyLow;
        UpdateEnergy();
        mInitialized = true;
    }

    private void OnEnergyChanged(int LastEnrgy, int CurrentEnergy)
    {
        UpdateEnergy();
    }

    private void OnEnergyLow()
    {
        if (!mNoEnergy)
        {
            StartCoroutine(ShowingNoEnergy());
        }
    }

    IEnumerator ShowingNoEnergy()
    {
        mNoEnergy = true;
        mRefilAnimator.SetBool("Beat", true);
        NotEnoughEnergy.SetActive(true);
        yield return new WaitForSecondsRealtime(1);
        NotEnoughEnergy.SetActive(false);
        mRefilAnimator.SetBool("Beat", false);
        mNoEnergy = false;
    }

    private void UpdateEnergy()
    {
        // The slider fills between 0.3 and 0.418 of the image. Example: 5 of 10 energy gives 0.3 +
        // 0.118 × 0.5 = 0.359.
        EnergySlider.fillAmount = .3f + (0.118f *((float) CurrentEnergy / MaxEnergy));
        EnergyCount.text = CurrentEnergy.ToString();
        RefilEnergy.SetActive(CurrentEnergy < MaxEnergy);
        // Shows the gem price for refilling only the missing energy, which is 3 points at 7 of 10.
        RefilGem.text = EnergyManager.Instance.EnergyCost(MaxEnergy - CurrentEnergy).Gems.ToString();
        CountObject.SetActive(CurrentEnergy > 0);
        NoEnergyObject.SetActive(CurrentEnergy <= 0);
    }

    public void Refill_OnClick()
    {
        EnergyManager.Instance.ReFill();
    }

    public void OpenWindow()
    {
        mOpenCoroutine = StartCoroutine(OpeningWindow());
    }

    IEnumerator OpeningWindow()
    {
        // The step grows each time, so alpha goes 0.1, 0.3, 0.6, 1.0 and the fade takes about four
        // steps of 0.05 real seconds. Unity keeps alpha within 0 to 1.
        float alphaAdd = .1f;
        while (CanvasGroup.alpha < 1)
        {
            CanvasGroup.alpha += alphaAdd;
            yield return new WaitForSecondsRealtime(.05f);
            alphaAdd += .1f;
        }
        // Clicks stay blocked until the fade has finished.
        CanvasGroup.blocksRaycasts = true;
        UpdateEnergy();
    }
    public void CloseWindow()
    {
        StopOpeninng();
        // Alpha 0 and no raycasts make the closed window invisible and click-through while the
        // object stays active, so Update and the energy handlers keep running.
        CanvasGroup.alpha = 0;
        CanvasGroup.blocksRaycasts = false;
    }

    void StopOpeninng()
    {
        if (mOpenCoroutine != null)
            StopCoroutine(mOpenCoroutine);
    }

    void OnDestroy()
    {
        if (mInitialized)
        {
            EnergyManager.OnEnergyChanged -= OnEnergyChanged;
            EnergyManager.OnEnergyLow -= OnEnergyLow;
        }
    }

    void Update()
    {
        NextEnergyTimer.text = MathHelper.GetTimeString(EnergyManager.Instance.RemainingTime);
    }
}
