/*
 * Plays a timed overlay. The CanvasGroup fades in, stays for the given seconds and fades out,
 * while child particle systems and an optional flash object are shown. Awake caches and hides them
 * all, and StartEffect starts a sequence only when none is running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GUIEffect : MonoBehaviour
{
    public GameObject FlashObject;

    private CanvasGroup mCanvas;
    private ParticleSystem[] mParticleEffect;

    private bool mEffectStarted;

    public void StartEffect(float time)
    {
        if (FlashObject != null)
            FlashObject.SetActive(true);

        // During a running sequence only the flash is reactivated, and the new time is ignored.
        if (!mEffectStarted)
            StartCoroutine(Starting(time));
    }

    private IEnumerator Starting(float time)
    {
        mEffectStarted = true;

        foreach (var particle in mParticleEffect)
        {
            particle.gameObject.SetActive(true);
        }

        // Steps of 0.2 every 0.1 real seconds take five steps, about half a second, from zero; the
        // fade-out steps 0.1 every 0.01 seconds.
        while (mCanvas.alpha < 1)
        {
            mCanvas.alpha += 0.2f;
            yield return new WaitForSecondsRealtime(0.1f);
        }

        yield return new WaitForSecondsRealtime(time);

        while (mCanvas.alpha > 0)
        {
            mCanvas.alpha -= 0.1f;
            yield return new WaitForSecondsRealtime(0.01f);
        }

        foreach (var particle in mParticleEffect)
        {
            particle.gameObject.SetActive(false);
        }

        if (FlashObject != null)
            FlashObject.SetActive(false);

        mEffectStarted = false;
    }

    private void Awake()
    {
        mEffectStarted = false;
        mParticleEffect = GetComponentsInChildren<ParticleSystem>();

        if (FlashObject != null)
            FlashObject.SetActive(false);

        foreach (var particle in mParticleEffect)
        {
            particle.gameObject.SetActive(false);
        }

        mCanvas = GetComponent<CanvasGroup>();
    }
}
