/*
 * Keeps achievement progress in step with gameplay by listening to game-wide events and updating
 * the matching entry in Achivments, which each handler finds by its Type with First. Awake
 * publishes the static instance, and Start subscribes only to game start. OnGameStarted then
 * subscribes to stage, coin, star, level, perk, gun, loot box and widget events, and seeds the
 * values that are computed from current state. Counter events call Add with an increment, while
 * state-based ones call Change with a freshly computed total. Through IDataClient, each entry's
 * amount and three phase claim flags are saved and restored under keys built from its Type name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AchivmentManager : MonoBehaviour, IDataClient
{
    public delegate void AchivementClaimCallCack(Achivment achivment,AchivmentPhase phase);

    public delegate void AchivmentAvailbleCallBack(Achivment achivment);


    public static event AchivmentAvailbleCallBack OnAchimentAvailable;
    public static event AchivementClaimCallCack OnAchivementClaimed;

    /// <summary>
    /// Set in Awake, so it is null until this component has woken; if several instances exist, the
    /// last one to wake replaces the others.
    /// </summary>
    private static AchivmentManager mInstance;

    /// <summary>
    /// Every lookup uses First on Type, so any type a handler touches must be present here or First
    /// throws InvalidOperationException; with duplicate types only the first entry receives
    /// progress.
    /// </summary>
    public Achivment[] Achivments;

    public static AchivmentManager Instance
    {
        get { return mInstance; }
    }

    private void Awake()
    {
        mInstance = this;
    }

    /// <summary>
    /// An entry counts as available when its Progress has reached 1 or more and IsCompleted is
    /// still false; returns false for an empty array.
    /// </summary>
    public bool AnyAchimentAvalable()
    {
        foreach (var currAchivment in Achivments)
        {
            if (!currAchivment.IsCompleted() && currAchivment.Progress >= 1)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Every kill adds one to KillEnemies. A boss kill also adds to KillBosses and returns early,
    /// so it never counts toward its vehicle type. Enemy types without a case below count only
    /// toward KillEnemies.
    /// </summary>
    public void OnEnemyDied(Enemy enemy)
    {
        Achivments.First(x => x.Type == AchivmnetType.KillEnemies).Add(1);
        if (enemy.ArmorType == EnemyArmorType.Boss)
        {
            Achivments.First(x => x.Type == AchivmnetType.KillBosses).Add(1);
            return;
        }

        switch (enemy.EnemyType)
        {
            case EnemyType.jeep:
                Achivments.First(x => x.Type == AchivmnetType.Killjeep).Add(1);
                break;
            case EnemyType.ArmoredCar:
                Achivments.First(x => x.Type == AchivmnetType.KillArmoredCar).Add(1);
                break;
            case EnemyType.BattleShip:
                Achivments.First(x => x.Type == AchivmnetType.KillBattleShip).Add(1);
                break;
            case EnemyType.BomberPlane:
                Achivments.First(x => x.Type == AchivmnetType.KillBomberPlane).Add(1);
                break;
            case EnemyType.FastBoat:
                Achivments.First(x => x.Type == AchivmnetType.KillFastBoat).Add(1);
                break;
            case EnemyType.HeliCopter:
                Achivments.First(x => x.Type == AchivmnetType.KillHelicopter).Add(1);
                break;
            case EnemyType.HoverCraft:
                Achivments.First(x => x.Type == AchivmnetType.KillHoverCraft).Add(1);
                break;
            case EnemyType.OldFighter:
                Achivments.First(x => x.Type == AchivmnetType.KillOldFighter).Add(1);
                break;

            case EnemyType.Tank:
                Achivments.First(x => x.Type == AchivmnetType.KillTank).Add(1);
                break;

            case EnemyType.UFO:
                Achivments.First(x => x.Type == AchivmnetType.KillUFO).Add(1);
                break;

            case EnemyType.Walking_UFO:
                Achivments.First(x => x.Type == AchivmnetType.KillWalkingUFO).Add(1);
                break;

            case EnemyType.Zeplins:
                Achivments.First(x => x.Type == AchivmnetType.KillZepline).Add(1);
                break;
        }
    }

    /// <summary>
    /// GameManager.Instance must already exist here; the remaining subscriptions wait until the
    /// game has actually started.
    /// </summary>
    public void Start()
    {
        GameManager.Instance.OnGameStarted += OnGameStarted;
    }

    /// <summary>
    /// Both values are recomputed from the whole unlock order on each upgrade. For example, guns at
    /// levels 1, 2 and 0 give GunUpgrades 3 - 1 = 2 and GunUnlock 2, since only levels above 0
    /// count as unlocked.
    /// </summary>
    private void OnGunUpgrade()
    {
        Achivments.First(x => x.Type == AchivmnetType.GunUpgrades)
            .Change(GunManager.Instance.UnlockOrder.Sum(x => x.Level) - 1);

        Achivments.First(x => x.Type == AchivmnetType.GunUnlock).Change(
            GunManager.Instance.UnlockOrder.Where(x => x.Level > 0).ToList().Count);
    }

    /// <summary>
    /// Sets ReachLevel to the absolute level, so repeated calls from star changes and level-ups
    /// cannot over-count.
    /// </summary>
    private void CheckLevel()
    {
        Achivments.First(x => x.Type == AchivmnetType.ReachLevel)
            .Change(LevelUpManager.Level);
    }

    /// <summary>
    /// The three calls after the subscriptions push the current stage, gun and gadget state in at
    /// once, so loaded progress is reflected before any change event fires.
    /// </summary>
    private void OnGameStarted()
    {
        GameManager.Instance.OnStageChanged += OnStageUnlock;
        Player.OnCoinChanged += OnCoinChanged;
        // The old and new star values are ignored; any star change only triggers a recount of the
        // level.
        Player.OnStarChanged += (last, current) => { CheckLevel(); };
        LevelUpManager.OnLevelUp += type => { CheckLevel(); };
        PerkManager.Instance.OnActivated += OnPerkActived;
        GunManager.OnGunUpgrade += gun => OnGunUpgrade();
        LootBoxManager.OnLootBoxOpend += OnLootBoxOpend;
        WidgetManager.OnWidgetDataChanged += (widgetData, initialize) => WidgetDataChanged();
        OnStageUnlock(Player.Instance.StageNumber);
        OnGunUpgrade();
        WidgetDataChanged();
    }

    /// <summary>
    /// GetGadgets becomes the number of widgets whose Level is above 0, recomputed on each widget
    /// data change.
    /// </summary>
    private void WidgetDataChanged()
    {
        Achivments.First(x => x.Type == AchivmnetType.GetGadgets).Change(WidgetManager.Instance.WidgetsData.Where(x=>x.Level >0).Count());
    }

    /// <summary>
    /// Each opened box adds one to the overall counter and one to its rarity counter; a box type
    /// with no case below counts only toward the total.
    /// </summary>
    private void OnLootBoxOpend(LootBox loot)
    {
        Achivments.First(x => x.Type == AchivmnetType.OpenLootBoxes).Add(1);
        switch (loot.TypeOfBox)
        {
            case lootBoxType.Common:
                Achivments.First(x => x.Type == AchivmnetType.OpenCommonLootBoxes).Add(1);
                break;
            case lootBoxType.Rare:
                Achivments.First(x => x.Type == AchivmnetType.OpenRareLootBoxeses).Add(1);
                break;
            case lootBoxType.Epic:
                Achivments.First(x => x.Type == AchivmnetType.OpenEpicLootBoxeses).Add(1);
                break;
            case lootBoxType.Legendry:
                Achivments.First(x => x.Type == AchivmnetType.OpenLegendryLootBoxeses).Add(1);
                break;
        }
    }

    /// <summary>
    /// Only gains are counted: coins going from 100 to 150 add 50, while going from 150 to 120 adds
    /// nothing.
    /// </summary>
    private void OnCoinChanged(Currency prevCredit, Currency newCredit)
    {
        if (prevCredit.Coins < newCredit.Coins)
        {
            Achivments.First(x => x.Type == AchivmnetType.GetCoin)
                .Add(newCredit.Coins - prevCredit.Coins);
        }
    }

    /// <summary>
    /// Receives the stage number from the stage change event, and is called once with the player's
    /// saved stage when the game starts.
    /// </summary>
    private void OnStageUnlock(int stage)
    {
        Achivments.First(x => x.Type == AchivmnetType.PassStage)
            .Change(stage);
    }

    /// <summary>
    /// Copying the event into a local before the null check keeps the check and the call working on
    /// the same delegate list.
    /// </summary>
    public void AchivmentClaim(Achivment achivment, AchivmentPhase phase)
    {
        var handler = OnAchivementClaimed;
        if (handler != null) handler(achivment,phase);
    }

    /// <summary>
    /// Each activation adds one to PerkUsed and one to the counter for that perk type; perk types
    /// without a case here count only toward PerkUsed.
    /// </summary>
    private void OnPerkActived(Perk perk)
    {
        Achivments.First(x => x.Type == AchivmnetType.PerkUsed)
            .Add(1);
        switch (perk.Type)
        {
            case PerksType.FreezeEnemy:
                Achivments.First(x => x.Type == AchivmnetType.FreezeEnemyUse)
                    .Add(1);
                break;
            case PerksType.FireRateBoost:
                Achivments.First(x => x.Type == AchivmnetType.FireRateBoostUse)
                    .Add(1);
                break;
            case PerksType.GoldBoost:
                Achivments.First(x => x.Type == AchivmnetType.CoinMultiplierUse)
                    .Add(1);
                break;
            case PerksType.PowerBoost:
                Achivments.First(x => x.Type == AchivmnetType.DamgeBoostUse)
                    .Add(1);
                break;
            case PerksType.AtomeBomb:
                Achivments.First(x => x.Type == AchivmnetType.AtomicBombUse)
                    .Add(1);
                break;
        }
    }

    /// <summary>
    /// Relays the notification to the static OnAchimentAvailable event, using the same null-checked
    /// local copy as AchivmentClaim.
    /// </summary>
    public void AchivmentAvailable(Achivment achivment)
    {
        var handler = OnAchimentAvailable;
        if (handler != null) handler(achivment);
    }

    private void AddBonusWord(string word)
    {
        Achivments.First(x => x.Type == AchivmnetType.GunUnlock).Add(1);
        switch (word.Length)
        {
            case 3:
                Achivments.First(x => x.Type == AchivmnetType.FireRateBoostUse).Add(1);
                break;
            case 4:
                Achivments.First(x => x.Type == AchivmnetType.ReachLevel).Add(1);
                break;
            case 5:
                Achivments.First(x => x.Type == AchivmnetType.GetGadgets).Add(1);
                break;
            case 6:
                Achivments.First(x => x.Type == AchivmnetType.OpenLootBoxes).Add(1);
                break;
            case 7:
                Achivments.First(x => x.Type == AchivmnetType.OpenCommonLootBoxes).Add(1);
                break;
            case 8:
                Achivments.First(x => x.Type == AchivmnetType.OpenRareLootBoxeses).Add(1);
                break;
        }
    }

    #region IData client

    /// <summary>
    /// Sets every entry's amount to 0 and clears all three phase claim flags.
    /// </summary>
    void IDataClient.LoadDefaults()
    {
        foreach (var achivment in Achivments)
        {
            achivment.Change(0);
            achivment.FirstPhase.ChangeClaim(false);
            achivment.SecondPhase.ChangeClaim(false);
            achivment.ThirdPhase.ChangeClaim(false);
        }
    }

    /// <summary>
    /// An entry whose key is missing keeps its current value, so partial data only overwrites what
    /// it contains. The amount is read as a string for Number.Deserialize, and the phase flags are
    /// unboxed with a direct bool cast, which throws if the stored value is not a bool.
    /// </summary>
    void IDataClient.LoadData(Version serializationVersion, Dictionary<string, object> data)
    {
        foreach (var achivment in Achivments)
        {
            if (data.ContainsKey(achivment.Type.ToString()))
            {
                achivment.Change(Number.Deserialize(data[achivment.Type.ToString()] as string));
            }

            if (data.ContainsKey(achivment.Type.ToString() + "P01"))
            {
                achivment.FirstPhase.ChangeClaim((bool) data[achivment.Type.ToString() + "P01"]);
            }

            if (data.ContainsKey(achivment.Type.ToString() + "P02"))
            {
                achivment.SecondPhase.ChangeClaim((bool) data[achivment.Type.ToString() + "P02"]);
            }

            if (data.ContainsKey(achivment.Type.ToString() + "P03"))
            {
                achivment.ThirdPhase.ChangeClaim((bool) data[achivment.Type.ToString() + "P03"]);
            }
        }
    }

    /// <summary>
    /// Keys are written through the indexer, so values already in the dictionary are overwritten.
    /// The amount is stored as Number.Serialize output, which is the string form LoadData reads
    /// back.
    /// </summary>
    void IDataClient.SaveData(ref Dictionary<string, System.Object> data)
    {
        foreach (var achivment in Achivments)
        {
            data[achivment.Type.ToString()] = Number.Serialize(achivment.Amount);
            data[achivment.Type.ToString() + "P01"] = achivment.FirstPhase.Claimed;
            data[achivment.Type.ToString() + "P02"] = achivment.SecondPhase.Claimed;
            data[achivment.Type.ToString() + "P03"] = achivment.ThirdPhase.Claimed;
        }
    }

    /// <summary>
    /// No startup work is needed, because event wiring happens in Start and OnGameStarted.
    /// </summary>
    void IDataClient.Startup()
    { }

    #endregion
}
