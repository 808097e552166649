/*
 * Shakes its object every physics step: x jumps between a negative and a positive band from
 * MinNoise to MaxNoise, and y is drawn from plus or minus MinNoise.
 */
using UnityEngine;

public class NoiseVFX : MonoBehaviour
{
    public float MaxNoise = 10;
    public float MinNoise = 4;
    float mNextPos = 0;

    void OnEnable()
    {
        mNextPos = 0;
        transform.localPosition = new Vector3(0, 0, 0);
    }
    void FixedUpdate()
    {
        transform.localPosition = new Vector3(mNextPos, Random.Range(-MinNoise, MinNoise), 0);
        mNextPos = mNextPos >= 0 ? Random.Range(-MinNoise, -MaxNoise) : Random.Range(MinNoise, MaxNoise);
    }
}
