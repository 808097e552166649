/*
 * Drives a parachute's release and landing animations and hides it four seconds after landing
 * starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Parachute : MonoBehaviour {
    Animator mAnimator;

    public void Release() {
        gameObject.SetActive(true);
        // The Animator is looked up on the first release and cached.
        if (mAnimator == null) {
            mAnimator = GetComponent<Animator>();
        }
        mAnimator.SetTrigger("Release");
    }

    public void Landing() {
        // This uses the Animator cached by Release, so Release must have run first.
        mAnimator.SetTrigger("Landing");
        StartCoroutine(StartLanding());
    }

    IEnumerator StartLanding() {
        yield return new WaitForSeconds(4f);
        gameObject.SetActive(false);
    }
}
