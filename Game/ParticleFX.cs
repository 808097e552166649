/*
 * Shows a pooled effect at a position for Time seconds, then hides it, hands it back to FxManager
 * when FxmanagerCallBack is set, and raises OnDestroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParticleFX : MonoBehaviour
{
    #region Var
    protected event DestroyCallBack OnDestroyed;
    public bool FxmanagerCallBack = true;
    public bool RandomRotation;
    public float Time;
    protected delegate void DestroyCallBack();
    #endregion
    public void Show(Vector3 pos, float duration)
    {
        transform.position = pos;
        // A zero or negative duration keeps the Time set in the inspector.
        if (duration > 0)
            Time = duration;
        Show();

    }

    public void Show()
    {
        if (RandomRotation)
            transform.rotation = Quaternion.Euler(0, Random.Range(-180, 180), 0);
        gameObject.SetActive(true);
        // The object is activated first, because Unity cannot start a coroutine on an inactive
        // object.
        StartCoroutine(Showing());
    }

    private IEnumerator Showing()
    {
        // A real-time wait, so the effect still expires while Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(Time);
        Destroy();
    }
    public void Destroy()
    {
        gameObject.SetActive(false);
        if (FxmanagerCallBack)
            FxManager.Instance.BackToPool(this);
        var destroyedEvent = OnDestroyed;
        if (destroyedEvent != null)
            destroyedEvent();
    }
}
