/*
 * Animates one pooled pickup. Drop places and shows it, and Collect fades it in, waits, then flies
 * it along a curved path to the destination. Collect then fades it out, and Claim runs the reward
 * callback and returns the item to the manager's pool.
 */
using UnityEngine;

public class UIDropItem : MonoBehaviour {


    public float WaitTime;
    public float TravelTime;
    public float DistanceDeviationFactor;
    private CanvasGroup mOpacityGroup;
    private System.Action mAction;
   

    public void Drop(Vector3 dropPosition, Vector3 destination, System.Action action) {
        if (mOpacityGroup == null) {
            mOpacityGroup = GetComponent<CanvasGroup>();
        }
        mOpacityGroup.alpha = 0;
        transform.position = dropPosition;
        mDestination = destination;
        transform.localScale = new Vector3(1f, 1f, 1f);
        gameObject.SetActive(true);
        StartCoroutine(Collect());
        // This is set after the coroutine starts, but Collect reads it only after several yields,
        // so it is in place in time.
        mAction = action;
    }

    System.Collections.IEnumerator Collect() {
        SoundManager.PlayDropCoin();
        while (mOpacityGroup.alpha < 1) {
            mOpacityGroup.alpha += 0.2f;
            yield return new WaitForSecondsRealtime(0.03f);
        }
        var startPos = transform.position;
        yield return new WaitForSecondsRealtime(WaitTime);
        // The perpendicular of the straight travel vector gives the sideways direction of the
        // curve.
        var ortho = Vector2.Perpendicular(mDestination - startPos) / TravelTime;
        var speedVector = (mDestination - startPos) / TravelTime;
        var orthoVector = new Vector3(ortho.x * DistanceDeviationFactor, ortho.y * DistanceDeviationFactor, 0);
        var ElpesedTime = 0f;
        do {
            ElpesedTime += Time.deltaTime;
            // The term t*(TravelTime - t) is zero at both ends and largest at half the time. With
            // TravelTime 1 the sideways offset peaks at 0.25 of orthoVector, while the straight
            // part covers the full distance.
            transform.position = startPos + (speedVector * ElpesedTime) + (orthoVector * ElpesedTime * (TravelTime - ElpesedTime));
            yield return new WaitForEndOfFrame();
        } while (ElpesedTime < TravelTime);
        while (mOpacityGroup.alpha > 0) {
            mOpacityGroup.alpha -= 0.2f;
            yield return new WaitForSecondsRealtime(0.01f);
        }
        gameObject.SetActive(false);
        Claim();
    }
    
    private Vector3 mDestination;
    private void Claim() {
        mAction?.Invoke();
        UIItemDropedManager.Instance.BackToPool(this);
    }
}
