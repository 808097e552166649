/*
 * Shows a currency amount that eases toward each new value and, with AutoHide, fades the panel in
 * and out around changes. Count stores the target, resets the step count and starts Counting only
 * when no run is active. A change during a run therefore restarts the sixteen steps toward the
 * newest target. Unhide fades the panel in, waits until AutoHideTime has passed since the last
 * change, then fades it out.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICurrencyCounter : MonoBehaviour {

    public CurrencyType type;
    public bool AutoHide;
    public float AutoHideTime = 1;

    public Text AmountText;
    public CanvasGroup Canvas;

    private Number mCurrentNumber = 0;
    private Number mLastNumber;
    private int mLastInt;

    private bool mActived;
    private bool mCounting;


    private int Counted;
    private bool IsShown;
    private float mElapsedTime;

    public void Change(int amount, bool counting) {
        // mLastInt is set only here, and it is what the final text shows for non-coin types.
        mLastInt = amount;
        Count(amount, counting);
    }
    public void Change(Number amount, bool counting) {
        Count(amount, counting);
    }

    public void Count(Number amount, bool counting) {
        if (AutoHide) {
            // Each change restarts the visible time, so a stream of changes keeps the panel up.
            mElapsedTime = 0;
            if (!IsShown) {
                StartCoroutine(Unhide());
            }
        }
        this.mLastNumber = amount;
        this.Counted = 0;
        this.mCounting = counting;
        if (!mActived) {
            StartCoroutine(Counting());
        }
    }

    System.Collections.IEnumerator Unhide() {
        IsShown = true;
        while (Canvas.alpha < 1) {
            mElapsedTime += Time.deltaTime;
            Canvas.alpha += 0.3f;
            yield return new WaitForFixedUpdate();
        }
        while (AutoHideTime > mElapsedTime) {
            mElapsedTime += Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }
        IsShown = false;
        // A change during fade-out starts a new Unhide, which sets IsShown and stops this fade.
        while (Canvas.alpha > 0 && !IsShown) {
            Canvas.alpha -= 0.05f;
            yield return new WaitForFixedUpdate();
        }

    }
    System.Collections.IEnumerator Counting() {
        mActived = true;
        if (mCounting) {
            // Counted runs from 0 to 15, giving sixteen ticks of 0.03 s. Each tick adds the
            // remaining gap divided by 20, and afterwards the value jumps to the target.
            while (Counted <= 15) {
                if (!Scenes.Game.IsActive())
                    SoundManager.PlayCounting();
                var worth = (mLastNumber - mCurrentNumber) / 20;
                Counted++;
                mCurrentNumber = mCurrentNumber + worth;
                AmountText.text = type == CurrencyType.Coin ? mCurrentNumber.ToString() : ((int)mCurrentNumber).ToString();
                yield return new WaitForSecondsRealtime(0.03f);
            }
        }
        mCurrentNumber = mLastNumber;
        mActived = false;
        AmountText.text = type == CurrencyType.Coin ? mCurrentNumber.ToString() : mLastInt.ToString();
    }
    void Start() {
        if (AutoHide) {
            // The panel starts hidden so the first change fades it in.
            Canvas.alpha = 0;
        }
    }
}
