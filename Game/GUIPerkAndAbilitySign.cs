/*
 * Shows a perk's icon with a countdown fill for as long as the perk lasts. Show starts two
 * coroutines that share the IsCounting flag. Counting drains the icon's fill over the perk's
 * duration and then clears the flag. Showing fades in, waits for the flag to clear, fades out, and
 * then deactivates the sign and returns it to the manager's free list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GUIPerkAndAbilitySign : MonoBehaviour
{
    public Image IconeImage;
    public Image BackIcone;
    private CanvasGroup mCanvasGroup;      
    bool IsCounting;

    public void Show(Perk perk)
    {
        if (mCanvasGroup == null)
        {
            mCanvasGroup = GetComponent<CanvasGroup>();

        }
        // Both images get the perk sprite, but only IconeImage has its fill changed by Counting.
        BackIcone.sprite = IconeImage.sprite = perk.PerkSprite;

        gameObject.SetActive(true);
                    
        StartCoroutine(Counting(perk.Duration));
        StartCoroutine(Showing());
    }

    IEnumerator Showing()
    {
        // Alpha moves by 0.1 per fixed-update wait, so a full fade in or out takes about ten
        // steps.
        while(mCanvasGroup.alpha<1)
        {
            mCanvasGroup.alpha += .1f;
            yield return new WaitForFixedUpdate();
        }
        while (IsCounting)
        {
            yield return new WaitForFixedUpdate();
        }
        while (mCanvasGroup.alpha > 0)
        {
            mCanvasGroup.alpha -= .1f;
            yield return new WaitForFixedUpdate();
        }
        StopShow();
    }

    IEnumerator Counting(float time)
    {
        IsCounting = true;
        float elpsedTime = 0;
        while (elpsedTime < time)
        {
            elpsedTime += Time.deltaTime;
            // Example: 3 seconds into a 10-second perk the fill is 0.7.
            IconeImage.fillAmount = 1 - (elpsedTime / time);
            yield return new WaitForFixedUpdate();
        }
        IsCounting = false;
    }

    void StopShow()
    {   
        gameObject.SetActive(false);
        GUIPerkAndAbilitySignManager.JobsDone(this);
    }
}
