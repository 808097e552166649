/*
 * Scene-wide singleton that collects the Perk components under its object at Start and relays perk
 * state changes to subscribers through events. Awake sets Instance and Start fills the perk array,
 * so Perks and both lookups only work after Start. Upgrade and buy notices are dropped while
 * IsLock holds. Any scene change reported by GameManager stops every perk that is still active.
 */
using System;
using System.Linq;
using UnityEngine;

public class PerkManager : MonoBehaviour
{
    private static PerkManager mInstance;
    public static PerkManager Instance
    {
        get { return mInstance; }
    }

    /// <summary>
    /// Each Perk reports its charge, activation, deactivation and upgrade through the matching
    /// method below, which raises one of these events.
    /// </summary>
    public delegate void PerkStateChanged(Perk perk);
    public event PerkStateChanged OnCharged;
    public event PerkStateChanged OnActivated;
    public event PerkStateChanged OnDeActivated;
    public event PerkStateChanged OnUpgraded;

    public delegate void PerkUgradeAvailableCallback();
    public event PerkUgradeAvailableCallback OnPerkUpgardeAvalable;
    public event PerkUgradeAvailableCallback OnPerkBuyAvailable;

    private Perk[] mPerks;
    public static Perk[] Perks
    {
        get
        {
            return Instance.mPerks;
        }
    }

    /// <summary>
    /// True for stage numbers below 4, so stages 1 to 3 get no upgrade or buy notices.
    /// </summary>
    public static bool IsLock
    {
        get
        {
            return GameManager.Instance.CurrentStage.StageNumber < 4;
        }
    }

    private void Awake()
    {
        mInstance = this;
    }

    public void PerkCharged(Perk perk)
    {
        // The handler is copied to a local first, so a subscriber that unsubscribes between the
        // null check and the call cannot cause a null invocation.
        var perkEvent = OnCharged;
        if (perkEvent != null) perkEvent(perk);
    }

    public void PerkActive(Perk perk)
    {
        var perkEvent = OnActivated;
        if (perkEvent != null) perkEvent(perk);
    }

    public void PerkDeActive(Perk perk)
    {
        var perkEvent = OnDeActivated;
        if (perkEvent != null) perkEvent(perk);
    }

    public void PerkUpgrade(Perk perk)
    {
        var perkEvent = OnUpgraded;
        if (perkEvent != null) perkEvent(perk);
    }

    public void PerkUpgardeAvailable()
    {
        if (IsLock) return;
        var perkEvent = OnPerkUpgardeAvalable;
        if (perkEvent != null) perkEvent();
    }

    public void PerkBuyAvailable()
    {
        if (IsLock) return;
        var perkEvent = OnPerkBuyAvailable;
        if (perkEvent != null) perkEvent();
    }

    void Start()
    {
        // The array holds only the Perk components on this object and its children, in hierarchy
        // order, and that order is the fallback order used by SetPerksAutomatically.
        mPerks = GetComponentsInChildren<Perk>();
        GameManager.OnScensChanged += OnScensChanged;
    }

    /// <summary>
    /// StopUsing runs only for perks that report IsActive, so perks that are already idle are left
    /// untouched.
    /// </summary>
    void OnScensChanged(Scenes scenes)
    {
        foreach (Perk perk in mPerks)
        {
            if (perk.IsActive)
            {
                perk.StopUsing();
            }
        }
    }

    /// <summary>
    /// Matches on the enum member's name text, such as "FreezeEnemy", which is the form
    /// PerkSlotManager saves. First throws InvalidOperationException when no perk matches.
    /// </summary>
    public static Perk GetPerkWithStrin(string perkType)
    {
        return Instance.mPerks.First(x => x.Type.ToString() == perkType);
    }

    public static Perk GetPerk(PerksType perkType)
    {
        return Instance.mPerks.First(perk => perk.Type == perkType);
    }
}
