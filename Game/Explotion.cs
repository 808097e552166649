/*
 * Particle effect that damages each Enemy-tagged collider it touches, at most once per use.
 * SetData must run before each reuse, because it clears the hit list, sets the damage and scales
 * the object by the radius.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class Explotion : ParticleFX
{
    List<Enemy> mHitedEnemies = new List<Enemy>();
    public Number DamageNumber;
    private void OnTriggerEnter(Collider other) {
        if(other.tag == "Enemy"){
            var enemy = other.GetComponent<Enemy>();
            // The hit list stops an enemy with several colliders, or one that enters again, from
            // taking damage twice.
            if(!mHitedEnemies.Contains(enemy)){
                enemy.GetDamage(DamageNumber);
                mHitedEnemies.Add(enemy);
            }
        }
    }

    public void SetData(Number damage, float radius){
        mHitedEnemies.Clear();
        DamageNumber = damage;
        gameObject.transform.localScale = Vector3.one * radius;
    }
}
