/*
 * Holds one effect prefab, the pool that spawns it, and its lookup name.
 */
using UnityEngine;

 public class FxControler
{
    public string Name;
    public ParticleFX FX;
    public Pool FXPool;

    public FxControler(ParticleFX fX, Pool pool,string name)
    {
        Name = name;
        FXPool = pool;
        FX = fX;
    }
}
