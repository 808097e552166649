/*
 * Pooled floating label: StartShow colours, places and shows the text, then after half a real-time
 * second hides it and returns it to GUIEnemyIndicatorManager's pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GUIDamageText : MonoBehaviour
{
    private Text mText;

    public void StartShow(string text, Color color, Vector3 position)
    {
        gameObject.SetActive(true);
        if (mText == null)
            mText = GetComponentInChildren<Text>();

        mText.color = color;
        mText.text = text;
        transform.position = position;
        StartCoroutine(Showing());
    }

    private IEnumerator Showing()
    {
        yield return new WaitForSecondsRealtime(0.5f);
        StopShowing();
    }

    public void StopShowing()
    {
        // Stopping the timer first means an early call returns the label only once.
        StopAllCoroutines();
        gameObject.SetActive(false);
        GUIEnemyIndicatorManager.Instance.DamageTextBackToPull(this);
    }
}
