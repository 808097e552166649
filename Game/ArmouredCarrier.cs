/*
 * Drives an enemy vehicle that, once close enough, repeatedly brings a gunner and a rocket
 * launcher out of randomly chosen doors and fires an enemy bullet from each. LocalUpdate is hooked
 * onto the base OnUpdate in OnEnable. It advances two reload timers and starts one coroutine per
 * weapon. Each coroutine reserves a door in UsedIndex through GetNextIndex, runs the open, extend,
 * fire, retract and close sequence, then frees the door, so the two weapons never share a door
 * while both are out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArmouredCarrier : Enemy {
    public Animator[] DoorsAnimator;
    public Transform[] Poses;
    public GameObject Gunner;
    public GameObject RocketLauncher;
    public ParticleFX GunEffect;
    public AudioClip RocketSound, GunSound;
    public Transform RocketRifeling, GunRifeling;
    public EnemyBullet RocketBullet, GunBullet;
    private bool mRocketLuncherStarted;
    private bool mGunnerStarted;
    /// <summary>
    /// Starting both timers at 10 makes each weapon fire on its first frame in range, since 10 plus
    /// any positive deltaTime is more than 10.
    /// </summary>
    private float mReloadOfRocket = 10;
    private float mReloadOfGunner = 10;
    private Animator mRocketLauncherAnimator;
    private Animator mGunnerAnimator;
    /// <summary>
    /// Door indices held by a running weapon coroutine; GetNextIndex adds them and the coroutines
    /// remove them once the door closes.
    /// </summary>
    private List<int> UsedIndex = new List<int>();
    private AudioSource mAudioPublisher;
    private void OnEnable() {
        OnUpdate += LocalUpdate;
        mRocketLuncherStarted = false;
        mRocketLauncherAnimator = RocketLauncher.GetComponent<Animator>();
        mGunnerAnimator = Gunner.GetComponent<Animator>();
        mAudioPublisher = GetComponent<AudioSource>();
        mGunnerStarted = false;
        // Doors reserved by weapons stopped with the last disable are free again.
        UsedIndex.Clear();
    }
    void LocalUpdate() {
        // Both flags are recomputed each frame from the z position, so a weapon only reloads while
        // the carrier is within its range; the rocket uses the first entry of the manager's
        // AttackZone.
        mGunnerStarted = transform.position.z <= ShootingDistance;
        mRocketLuncherStarted = transform.position.z <= EnemyManager.Instance.AttackZone[0];
        if (mGunnerStarted) mReloadOfGunner += Time.deltaTime;
        if (mRocketLuncherStarted) mReloadOfRocket += Time.deltaTime;
        // While an EMP is available, firing is held back but the timers keep growing, so a weapon
        // whose timer passed 10 fires on the first frame after that.
        if (EnemyAttackEffect.IsAnyEmpAvailable()) return;
        // Resetting to 0 before starting gives just over 10 seconds between shots, more than the 3
        // seconds a door stays reserved.
        if (mReloadOfRocket > 10) { 
            mReloadOfRocket = 0; StartCoroutine(StarRocketLauncher());
        }
        if (mReloadOfGunner > 10) {
            mReloadOfGunner = 0; StartCoroutine(StarGunner());
        }
    }
    IEnumerator StarRocketLauncher() {
        // The weapon is moved to the chosen door's pose and reparented there; the door stays
        // reserved for 0.3 + 1 + 1.5 + 0.2 = 3 seconds until the index is removed.
        int index = GetNextIndex();
        RocketLauncher.transform.localPosition = Poses[index].localPosition;
        RocketLauncher.transform.SetParent(Poses[index]);
        DoorsAnimator[index].SetBool("IsOpen",  true);
        yield return new WaitForSeconds(0.3f);
        mRocketLauncherAnimator.SetBool("IsOut", true); 
        yield return new WaitForSeconds(1);
        EnemyManager.Instance.CreatNewEnemyBullet(RocketBullet, 6, RocketRifeling);
        mAudioPublisher.PlayOneShot(RocketSound);
        yield return new WaitForSeconds(1.5f);
        mRocketLauncherAnimator.SetBool("IsOut", false);
        yield return new WaitForSeconds(0.2f);
        DoorsAnimator[index].SetBool("IsOpen", false);
        UsedIndex.Remove(index);
    }
    IEnumerator StarGunner() { 
        int index = GetNextIndex();
        Gunner.transform.localPosition = Poses[index].localPosition;
        Gunner.transform.SetParent(Poses[index]);
        DoorsAnimator[index].SetBool("IsOpen", true);
        yield return new WaitForSeconds(0.3f);
        mGunnerAnimator.SetBool("IsOut", true);
        yield return new WaitForSeconds(1);
        FxManager.Instance.Genrate(GunEffect, GunRifeling.position, 0);
        EnemyManager.Instance.CreatNewEnemyBullet(GunBullet, 2, GunRifeling);
        mAudioPublisher.PlayOneShot(GunSound);
        yield return new WaitForSeconds(1.5f);
        mGunnerAnimator.SetBool("IsOut", false);
        yield return new WaitForSeconds(0.2f);
        DoorsAnimator[index].SetBool("IsOpen", false);
        UsedIndex.Remove(index);
    }
    /// <summary>
    /// Picks uniformly among door indices not in UsedIndex and reserves it; at least one door must
    /// be free, and Poses must be at least as long as DoorsAnimator because the same index selects
    /// both.
    /// </summary>
    int GetNextIndex() {
        List<int> Available = new List<int>();
        for (int i = 0;i < DoorsAnimator.Length; i++) {
            if (!UsedIndex.Contains(i)) Available.Add(i);
        }
        int index = Available[Random.Range(0, Available.Count)];
        UsedIndex.Add(index);
        return index;
    }
}
