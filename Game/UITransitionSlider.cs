/*
 * Sets the main slider at once and moves the second slider to the same value one real-time second
 * later, so the gap shows the change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UITransitionSlider : MonoBehaviour
{
    public Slider Second;
    public Slider Main;
    bool mInTransition;
    float mFinal;
    public void ChangeSlider(float amount)
    {
        // Calls made during the wait only update mFinal, so the single running coroutine lands
        // Second on the latest value.
        Main.value = mFinal = amount;
        // An inactive object cannot run coroutines; Second then stays unchanged until a later call
        // made while active.
        if (!mInTransition && gameObject.activeSelf)
        {
            StartCoroutine(Changing());
        }
    }

    private IEnumerator Changing()
    {
        mInTransition = true;
        yield return new WaitForSecondsRealtime(1f);
        Second.value = mFinal;
        mInTransition = false;
    }

    /// <summary>
    /// Deactivation stops the coroutine, so the next change starts a new one.
    /// </summary>
    void OnDisable()
    {
        mInTransition = false;
    }
}
