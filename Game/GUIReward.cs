/*
 * Shows one reward popup. Show sets the icon and amount, then starts a fade in, a three-second
 * hold in real time and a fade out. After that the popup deactivates and returns itself to
 * GUIRewardManager's free list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GUIReward : MonoBehaviour
{
    public Image IconeImage;
    public Text AmountText;
    private CanvasGroup mCanvasGroup;
    
    public void Show(Sprite icone, Number numberAmount, int intAmount)
    {
        if (mCanvasGroup == null)
        {
            mCanvasGroup = GetComponent<CanvasGroup>();

        }
        IconeImage.sprite = icone;            
        // A zero Number amount falls back to the integer amount. Example: (0, 5) shows "5" and
        // (250, 5) shows "250".
        AmountText.text = (double)numberAmount == 0 ? intAmount.ToString() : numberAmount.ToString();

        gameObject.SetActive(true);
        StartCoroutine(Showing());
    }

    IEnumerator Showing()
    {
        // Fades in by 0.1 every 0.05 real seconds, taking about half a second.
        while(mCanvasGroup.alpha <1)
        {
            mCanvasGroup.alpha += .1f;
            yield return new WaitForSecondsRealtime(.05f);
        }
        yield return new WaitForSecondsRealtime(3);
        while (mCanvasGroup.alpha > 0)
        {
            mCanvasGroup.alpha -= .1f;
            yield return new WaitForFixedUpdate();
        }
        StopShow();
    }

    void StopShow()
    {
        
        gameObject.SetActive(false);
        GUIRewardManager.JobsDone(this);
    }
}
