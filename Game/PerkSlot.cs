/*
 * PerkSlot holds at most one perk and a lock flag. SetPerk links the perk and the slot both ways,
 * then raises PerkSlotManager's change event. PerkSlotManager owns the slot array, fills the first
 * free unlocked slot, and can auto-fill slots in a preferred order. It also saves each slot's lock
 * flag and perk type name through IDataClient. Startup needs LoadDefaults or LoadData to have
 * filled the saved names first, and it needs PerkManager to have collected its perks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class PerkSlot
{
    /// <summary>
    /// A slot starts locked until loading sets its flag or UnlockPerkSlot opens it.
    /// </summary>
    private bool mIsLocked = true;
    public int Cost;

    private Perk mPerkInSlot;
    public Perk PerkInSlot
    {
        get { return mPerkInSlot; }
    }

    public bool Islocked
    {
        get
        {
            return mIsLocked;
        }
    }

    /// <summary>
    /// Passing null clears the current perk's link back to this slot. A non-null perk is linked to
    /// this slot and logged to Analytics. In both cases listeners are notified through
    /// SlotDataChange.
    /// </summary>
    public void SetPerk(Perk perk)
    {
        if (perk == null && mPerkInSlot != null)
        {
            mPerkInSlot.SetPerkSlot(null);
        }
        mPerkInSlot = perk;
        if (perk != null)
        {
            perk.SetPerkSlot(this);
        }
        if (perk != null)
            Analytics.SetDesignEvent(perk.Type.ToString() + "_Set In Slot");
        PerkSlotManager.Instance.SlotDataChange(this);
    }

    /// <summary>
    /// Unlike SetLock, this also raises the slot-changed event. SetLock alone stays silent, as it
    /// does during loading.
    /// </summary>
    public void UnlockPerkSlot()
    {
        SetLock(false);
        PerkSlotManager.Instance.SlotDataChange(this);
    }

    public void SetLock(bool locked)
    {
        mIsLocked = locked;
    }

    public void MakeEmpty()
    {
        SetPerk(null);
    }
}

public class PerkSlotManager : MonoBehaviour, IDataClient
{
    public delegate void PerkSlotCallBack(PerkSlot slot);
    public static event PerkSlotCallBack OnPerkSlotChanghed;

    private static PerkSlotManager mInstance;
    public static PerkSlotManager Instance
    {
        get { return mInstance; }
    }

    public PerkSlot[] Slots;
    private List<string> slotsPerk = new List<string>();

    void Awake()
    {
        mInstance = this;
    }


    /// <summary>
    /// Slots are scanned in array order. The method returns the slot that received the perk, or
    /// null when every slot is locked or occupied.
    /// </summary>
    public PerkSlot SetInASlot(Perk perk)
    {
        foreach (PerkSlot slot in Slots)
        {
            if (slot.Islocked == false && slot.PerkInSlot == null)
            {
                slot.SetPerk(perk);
                return slot;
            }
        }
        return null;
    }

    public void SlotDataChange(PerkSlot slot)
    {
        PerkSlotCallBack rSlotEvent = OnPerkSlotChanghed;
        if (rSlotEvent != null) rSlotEvent(slot);
    }

    public bool SlotAvalable()
    {
        return Slots.ToList().Exists(x => x.Islocked == false && x.PerkInSlot == null);
    }

    /// <summary>
    /// Freeze and missile perks come first. Except removes them from the remaining list so they are
    /// not added twice. The rest follow in PerkManager's order.
    /// </summary>
    public void SetPerksAutomatically()
    {
        List<Perk> orderedPerks = new List<Perk>();
        orderedPerks.Add(PerkManager.GetPerk(PerksType.FreezeEnemy));
        orderedPerks.Add(PerkManager.GetPerk(PerksType.MisslesRush));
        orderedPerks.AddRange(PerkManager.Perks.Except(orderedPerks).ToList());
        foreach (Perk perk in orderedPerks)
        {
            // Locked perks and perks already in a slot are skipped. Free space is checked again on
            // each pass, so filling stops once the slots are full.
            if (perk.IsLocked == false && perk.PerkSlot == null && SlotAvalable())
                SetInASlot(perk);
        }
    }

    /// <summary>
    /// The first three slots open and the rest stay locked. With five slots, indices 3 and 4 stay
    /// locked, and every slot is marked empty with "null".
    /// </summary>
    void IDataClient.LoadDefaults()
    {
        for (int i = 0; i < Slots.Length; i++)
        {
            Slots[i].SetLock(i >= 3);
            slotsPerk.Add("null");
        }
    }

    void IDataClient.LoadData(Version serializationVersion, Dictionary<string, object> data)
    {
        for (int i = 0; i < Slots.Length; i++)
        {
            // Keys look like "Slot_0_Lock" and "Slot_0", where a lock value of 1 means locked. A
            // missing key or a value of another type throws at the cast.
            Slots[i].SetLock((int)data["Slot_" + i + "_Lock"] == 1);
            slotsPerk.Add((string)data["Slot_" + i]);
        }
    }

    void IDataClient.SaveData(ref Dictionary<string, object> data)
    {
        for (int i = 0; i < Slots.Length; i++)
        {
            data["Slot_" + i + "_Lock"] = Slots[i].Islocked ? 1 : 0;
            // The enum name is saved so that GetPerkWithStrin can find the perk again in Startup.
            data["Slot_" + i] = Slots[i].PerkInSlot == null ? "null" : Slots[i].PerkInSlot.Type.ToString();
        }
    }

    void IDataClient.Startup()
    {
        for (int i = 0; i < Slots.Length; i++)
        {
            // Entry i of slotsPerk belongs to slot i because both loaders add them in index order.
            Slots[i].SetPerk(slotsPerk[i] == "null" ? null : PerkManager.GetPerkWithStrin(slotsPerk[i]));
        }
    }
}
