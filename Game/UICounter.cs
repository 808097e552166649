/*
 * Animates a UI Text counting from its current value toward a new target, with optional color and
 * scale flashes. Change either jumps straight to the value or hands it to Count. Count sets the
 * step size and starts the Counting coroutine only when none is running, and a running loop picks
 * up the new target and step on its next tick. The text is always TypeText followed by the number.
 * Disabling the object stops every coroutine and clears the running flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICounter : MonoBehaviour {
    public bool ColorAnimation = true;
    public string TypeText;
    public bool BoldingAnimation;

    private UnityEngine.UI.Text mText;
    private int mCurrentNumber;
    private int mLastNumber;
    private bool mCounting;
    private int mAmountPerCount = 1;

    public void Change(int amount, bool counting = true) {
        // The Text component is fetched on first use and cached, so Change works before any other
        // setup has run.
        if (mText == null)
            mText = GetComponent<UnityEngine.UI.Text>();

        if (counting) {
            Count(amount);

        } else {
            mCurrentNumber = amount;
            mText.text = TypeText + mCurrentNumber.ToString();
        }
    }

    private void Count(int amount) {
        mLastNumber = amount;
        // The step is a fifth of the gap, at least 1, with the gap's sign: 0 to 100 gives 20 per
        // tick, and 0 to 3 gives 1.
        mAmountPerCount = (int)Mathf.Sign(mLastNumber - mCurrentNumber) * Mathf.Max(1, (mLastNumber - mCurrentNumber) / 5);
        if (!mCounting) {
            StartCoroutine(Counting());
        }
    }

    System.Collections.IEnumerator Counting() {
        if (ColorAnimation) {
            Color color = mCurrentNumber < mLastNumber ? Color.green : Color.red;
            StartCoroutine(Coloring(color));
        }
        mCounting = true;
        // Only upward counts tick; a lower target skips the loop and is set directly below.
        while (mCurrentNumber < mLastNumber) {
            mCurrentNumber += mAmountPerCount;
            mText.text = TypeText + mCurrentNumber.ToString();
            if (BoldingAnimation) {
                StartCoroutine(Bolding(1.5f));
            }
            yield return new WaitForSecondsRealtime(0.02f);
        }
        // This clamps any overshoot: 0 to 13 steps by 2, shows 14, then settles on 13.
        mCurrentNumber = mLastNumber;
        mText.text = TypeText + mCurrentNumber.ToString();
        if (BoldingAnimation) {
            StartCoroutine(Bolding(3));
        }
        mCounting = false;
        transform.localScale = Vector3.one;

    }

    System.Collections.IEnumerator Bolding(float size) {
        transform.localScale = Vector3.one * size;
        yield return new WaitForSecondsRealtime(0.05f);
        transform.localScale = Vector3.one;
    }

    System.Collections.IEnumerator Coloring(Color color) {
        mText.color = color;
        yield return new WaitForSecondsRealtime(0.1f);
        mText.color = Color.white;
    }
    void OnDisable() {
        // Without clearing the flag here, a re-enabled counter would never start a new Counting
        // coroutine.
        mCounting = false;
        StopAllCoroutines();
    }
}
