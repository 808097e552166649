/*
 * Keeps a last-in-first-out stack of loot boxes the player has earned but not opened. After the
 * game starts, one box is added per level-up, and Claim hands the newest one to LootBoxManager.
 * Every change raises the static OnLootBoxAvalable event so listeners can refresh. LoadData reads
 * saved boxes into a separate list, and only Startup pushes them into the stack, raising the event
 * once per box.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AvailableLootBoxManager : MonoBehaviour, IDataClient
{
    private static AvailableLootBoxManager mInstance;
    public static AvailableLootBoxManager Instance { get { return mInstance; } }
    private void Awake()
    {
        mInstance = this;
    }
    public delegate void ProgresBarChangeCallBack();
    public static event ProgresBarChangeCallBack OnLootBoxAvalable;
    public  Stack<lootBoxType> UnClaimedLootBox { get { return mUnClaimedLootBox; } }
    private Stack<lootBoxType> mUnClaimedLootBox = new Stack<lootBoxType>();
    private List<lootBoxType> mSavedUnClaimedLoots = new List<lootBoxType>();
    public  bool LootBoxAvailable { get { return mUnClaimedLootBox.Count > 0; } }
    private void Start()
    {
        GameManager.Instance.OnGameStarted += OnGameStarted;
    }
    void OnGameStarted() { LevelUpManager.OnLevelUp += AddLootBox; }
    public void AddLootBox(lootBoxType type)
    {
        mUnClaimedLootBox.Push(type);
        AvailableLootBoxChanged();
    }
    public void AvailableLootBoxChanged() { 
        OnLootBoxAvalable?.Invoke();
    }
    /// <summary>
    /// Does nothing on an empty stack; otherwise the most recently earned box is opened first.
    /// </summary>
    public void Claim()
    {
        if (mUnClaimedLootBox.Count > 0)
        {
            LootBoxManager.Instance.CreateNew(mUnClaimedLootBox.Pop());
            AvailableLootBoxChanged();
        }
    }

    #region Save and Load
    void IDataClient.LoadDefaults() {}
    void IDataClient.LoadData(System.Version serializationVersion, Dictionary<string, object> data)
    {
        // Requires a "Loots" entry holding a List<object>; loaded boxes are appended to the list
        // rather than replacing what it already holds.
        List<object> loots = data["Loots"] as List<object>;
        for (int i = 0;i < loots.Count; i++) { mSavedUnClaimedLoots.Add((lootBoxType)loots[i]); }
    }
    void IDataClient.SaveData(ref Dictionary<string, object> data)
    {
        List<int> loots = new List<int>();
        // Enumerating a stack runs top to bottom, so each box is put first to save bottom to top,
        // the order reloading pushes them back in.
        foreach (lootBoxType type in mUnClaimedLootBox) { loots.Insert(0, (int) type); }
        data["Loots"] = loots;
    }
    void IDataClient.Startup()
    {
        foreach (lootBoxType loot in mSavedUnClaimedLoots) { AddLootBox(loot); }
    }
    #endregion
}
