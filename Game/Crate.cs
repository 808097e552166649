/*
 * Falling reward crate driven by a small state machine. Generate stores the reward and drop point
 * and enters Drop, which activates the crate and lowers it until its local y reaches 0. A hit
 * enters Collect, which claims the reward. Both paths end in Wait, which plays the destroy
 * animation and after one second returns the crate to CrateManager's pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Crate : MonoBehaviour {
    public float Speed = 1;
    CrateReward mReward;
    public Animator CrateAnimator;
    public Collider DetectioCollider;
    Vector3 mDropPosition;
    CrateState mState;
    public CrateState State { get { return mState; } }
    public void On_Collect() {
        ChangeState(CrateState.Collect);
    }
    public void Generate(Vector3 dropPosition, CrateReward reward) {
        mReward = reward;
        mDropPosition = dropPosition;
        ChangeState(CrateState.Drop);
    }
    void Drop() {
        gameObject.SetActive(true);
        transform.position = mDropPosition;
        StartCoroutine(Droping());
    }
    IEnumerator Droping() {
        // The detection collider is on from the drop until Destroing, so a crate being destroyed
        // can no longer be hit.
        DetectioCollider.enabled= true;
        CrateAnimator.SetBool("Idle", true);
        while (transform.localPosition.y > 0) {
            transform.localPosition += CalculateNextTransform(Time.deltaTime);
            yield return new WaitForFixedUpdate();

        }
        ChangeState(CrateState.Wait);
    }
    IEnumerator Destroing() {
        DetectioCollider.enabled = false;
        CrateAnimator.SetBool("Idle", false);
        CrateAnimator.SetTrigger("Destroy");
        yield return new WaitForSeconds(1);
        gameObject.SetActive(false);
        transform.localPosition = mDropPosition;
        CrateManager.JobsDone(this);
    }
    /// <summary>
    /// Moves straight down at Speed units per second; from a local height of 40 at Speed 1 the fall
    /// takes about 40 seconds.
    /// </summary>
    Vector3 CalculateNextTransform(float deltaTime) {
        Vector3 step = new Vector3(0, 1, 0);
        step.Normalize();
        step *= -(Speed * deltaTime) ;
        return step;
    }
    void ChangeState(CrateState state) {
        mState = state;
        switch (state) {
            case CrateState.Drop: Drop(); break;
            case CrateState.Collect: Collect(); break;
            case CrateState.Wait: WaitForNextDrop(); break;
        }
    }
    void Collect() {
        SoundManager.PlaySmashCrate();
        mReward.Claim(transform.position);
        ChangeState(CrateState.Wait);
    }
    void WaitForNextDrop() {
        StartCoroutine(Destroing());
    }
}
