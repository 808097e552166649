/*
 * Spawns pooled particle effects and plays the screen effects tied to perk activations. Genrate
 * finds or lazily creates one FxControler per prefab name, takes an instance from that
 * controller's Pool, then positions and starts it. When an instance's timer ends,
 * ParticleFX.Destroy calls BackToPool, which matches the clone's name back to its controller.
 * Enemy deaths pick an explosion by air state and armor type, and ground enemies also get a decal
 * chosen by the terrain type given to SetTerrainType. Instance is assigned in Awake, so calls
 * through it work only after this object has woken.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FxManager : MonoBehaviour
{
    private static FxManager mInstance;

    public ParticleFX GroundDecal;
    public ParticleFX WaterExplotion;
    public ParticleFX AtomicBomb;
    public ParticleFX BangEffect;
    public ParticleFX BossExplotion;
    public ParticleFX BigExplosion;
    public ParticleFX NormalExplosion;
    public ParticleFX SmallExplotion;
    public ParticleFX AcidRain;
    public Explotion ExplotionRadios;
    public ParticleFX EMP;
    /// <summary>
    /// One controller per distinct prefab name, searched linearly on every spawn and return.
    /// </summary>
    List<FxControler> mControlers = new List<FxControler>();
    TerrainType mTerrainType;
    /// <summary>
    /// Set in Start after subscribing, so OnDestroy unsubscribes only when the subscription was
    /// made.
    /// </summary>
    bool mInitialized;


    public static FxManager Instance { get { return mInstance; } }
    private void Awake()
    {
        mInstance = this;
    }
    /// <summary>
    /// A duration of 0 keeps the prefab's own Time, because ParticleFX.Show overrides Time only
    /// when the duration is above zero.
    /// </summary>
    public ParticleFX Genrate(ParticleFX prefab, Vector3 pos, float duration = 0)
    {

        var fx = controler(prefab).FXPool.New().GetComponent<ParticleFX>();
        fx.Show(pos, duration);
        return fx;
    }

    public void CreatExplotionForEnemy(Enemy enemy)
    {
        Vector3 Spawnpos = new Vector3(enemy.transform.position.x, enemy.transform.position.y, enemy.transform.position.z);
        // The integer Random.Range excludes its upper bound, so this yields 0 to 4 and adds a bang
        // on about one death in five, on top of the main explosion.
        if (UnityEngine.Random.Range(0, 5) == 0)
            Genrate(BangEffect, Spawnpos);
        if (enemy.IsInAir)
        {
            Genrate(BigExplosion, Spawnpos);
        }
        else
        {
            switch (enemy.ArmorType)
            {
                case EnemyArmorType.wick:
                    Genrate(SmallExplotion, Spawnpos);
                    break;
                case EnemyArmorType.Normal:
                    Genrate(NormalExplosion, Spawnpos);
                    break;
                case EnemyArmorType.Heavy:
                    Genrate(BigExplosion, Spawnpos);
                    break;
                case EnemyArmorType.Boss:
                    Genrate(BossExplotion, Spawnpos);
                    break;
                default:
                    break;
            }
        }
        // Decals are left only by ground enemies, matching the ground branch above.
        if (!enemy.IsInAir)
            CreatDecal(Spawnpos);
    }
    public void MakeExplosionRadius(float radius, Number damage, Vector3 pos)
    {
        // The radius effect lives 0.5 seconds; SetData runs after Show, so the damage and radius
        // are applied to an already active instance.
        Genrate(ExplotionRadios, pos, 0.5f).GetComponent<Explotion>().SetData(damage, radius);
    }
    public void CreatDecal(Vector3 pos)
    {
        Genrate(mTerrainType == TerrainType.Water ? WaterExplotion : GroundDecal, pos);
    }
    /// <summary>
    /// Lookup is by the prefab's name, so two prefabs with the same name share one pool. On a miss,
    /// a new Pool component is added to this manager's object and seeded with the prefab.
    /// </summary>
    FxControler controler(ParticleFX fx)
    {
        foreach (var item in mControlers)
        {
            if (item.Name == fx.name)
            {
                return item;
            }
        }
        var controler = new FxControler(fx, gameObject.AddComponent<Pool>(),fx.gameObject.name);
        controler.FXPool.SetData(fx.gameObject);
        mControlers.Add(controler);
        return controler;
    }
    public void BackToPool(ParticleFX fx)
    {
        foreach (var control in mControlers)
        {
            // Matches only instances named as the prefab plus "(Clone)", the suffix Unity's
            // Instantiate appends; an instance under any other name is returned to no pool.
            if (fx.name == control.Name + "(Clone)")
            {
                control.FXPool.BackToPool(fx.gameObject);
            }
        }
    }
    
    void Start()
    {
        PerkManager.Instance.OnActivated += OnActivated;
        mInitialized = true;
    }
    void OnActivated(Perk perk)
    {
        if (perk.Type == PerksType.AtomeBomb)
        {
            // The bomb and EMP play at one fixed world position, not at any enemy.
            Genrate(AtomicBomb, new Vector3(0, 2.6f, 80));
        }
        else if (perk.Type == PerksType.AcidRain)
        {
            Genrate(AcidRain, Vector3.zero, perk.Duration);
        }
        if (perk.Type == PerksType.Emp)
        {
            Genrate(EMP, new Vector3(0, 2.6f, 80));
        }
    }
    public void SetTerrainType(TerrainType type)
    {
        mTerrainType = type;
    }
    private void OnDestroy()
    {
        if (mInitialized)
            PerkManager.Instance.OnActivated -= OnActivated;
    }
}
