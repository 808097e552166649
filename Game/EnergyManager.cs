/*
 * Holds the player's energy, spends and refills it, and restores it across sessions. The maximum
 * is BaseEnergy plus the Energy widget's level. While below the maximum, a StopWatch adds one
 * point after RefilTime seconds, and every change raises OnEnergyChanged. Saving stores the count
 * with a backdated timestamp, and Startup turns the time away into points plus the rest of the
 * current cycle.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnergyManager : MonoBehaviour , IDataClient
{
    public delegate void EnergyChangedCallBack(int LastEnrgy, int CurrentEnergy);
    public static event EnergyChangedCallBack OnEnergyChanged;
    public delegate void NotEnoughEnergyCallBack();
    public static event NotEnoughEnergyCallBack OnEnergyLow;
    public delegate void EnetgyRefillCallBack();
    public static event EnetgyRefillCallBack OnEnergyRefilled;
    public int LevelEnergy = 5;
    public int VideoEnergy = 5;
    public int BuyEnergyAmount = 20;
    public int EnegyGemCost = 1;
    static EnergyManager mInstance;
    public static EnergyManager Instance => mInstance;
    public float RefilTime;
    public int BaseEnergy;
    public float RemainingTime {
        get {
            if (mRefilTimer == null)
                return 0;
            return mRefilTimer.RemainingSeconds;
        }
    }
    int mBonusEnergy{
        get{
            return WidgetManager.Instance.GetDataOfWidget(WidgetType.Energy).Level;
        }
    }
    public int MaxEnergy{
        get{
            return BaseEnergy + mBonusEnergy;
        }
    }
    public int CurrentEnergy {
        get { 
            return mCurrentEnergy;
        }
    }
    StopWatch mRefilTimer;
    int mCurrentEnergy;
    System.DateTime mLastOpenTime;
    private void Awake()
    {
        mInstance = this;
    }
    public void Reload(){
        ChangeEnergy(MaxEnergy);
    }
    public bool UseEnergy(int amount){
        if(CurrentEnergy >= amount)
        {
            ChangeEnergy(CurrentEnergy - amount);
            return true;
        }
        NotEnoughEnergy();
        return false;
    }
    public void AddEnergy(int amount, Vector3 pos)
    {
        // This overload only starts the drop animation; the plain overload below changes the
        // count, without clamping to MaxEnergy.
        if(amount <= 0) return;
        UIItemDropedManager.Instance.DropCurrencys(pos, RewardType.Energy, amount, 0);
    }
    public void AddEnergy(int amount)
    {
        ChangeEnergy(CurrentEnergy + amount);
    }
    void ChangeEnergy(int amount)
    {
        int lastEnergy = mCurrentEnergy;
        mCurrentEnergy = amount;
        if(CurrentEnergy < MaxEnergy){
            // A new timer starts only below the maximum and when none is still counting; its
            // callback adds one point, which re-enters here and starts the next timer if still
            // short.
            if(mRefilTimer == null || mRefilTimer.RemainingSeconds <= 0 ) {
                mRefilTimer = new StopWatch("Energy",(int)RefilTime, (w) =>{
                    AddEnergy(1);
                });
            }
        }
        OnEnergyChanged?.Invoke(lastEnergy, mCurrentEnergy);
    }
    void NotEnoughEnergy(){
        Alert.Show("Not Enough Energy", "انرژي شما کم است", AlertType.Dialog);
        OnEnergyLow?.Invoke();
    }
    public bool ReFill()
    {
        // Charges for the missing points, e.g. max 10, current 4, EnegyGemCost 1 means 6 gems,
        // then fills to the maximum.
        if(Player.Pay(EnergyCost(MaxEnergy - CurrentEnergy))) {
            Reload();
            OnEnergyRefilled?.Invoke();
            return true;
        }
        return false;
    }

    public Currency EnergyCost(int amount){
        return Currency.GemSack(amount * EnegyGemCost);
    }
    void IDataClient.LoadDefaults()
    {
        // A fresh profile starts at twice the maximum.
        mCurrentEnergy = MaxEnergy * 2;
    }

    void IDataClient.LoadData(System.Version serializationVersion, Dictionary<string, object> data)
    {
        mCurrentEnergy = (int)data["energy"];
        mLastOpenTime = TimeStamp.FromEpochTime((int)data["enrgyTime"]);
    }

    void IDataClient.SaveData(ref Dictionary<string, object> data)
    {
        data["energy"] = CurrentEnergy;
        // Backdates the saved time by the finished part of the cycle, e.g. RefilTime 300 with 100
        // s remaining saves now minus 200, so progress carries over.
        data["enrgyTime"] = TimeStamp.ToEpochTime(System.DateTime.Now) - ((mRefilTimer != null && mRefilTimer.RemainingSeconds > 0) ? (int)RefilTime - (int)mRefilTimer.RemainingSeconds : 0);
    }
    void IDataClient.Startup()
    {
        // Example: 700 s away with RefilTime 300 adds 2 points, leaves 100 s over and starts a 200
        // s timer; energy already at or above the maximum is kept as is.
        int secs = Mathf.Max(0, (int)(System.DateTime.Now - mLastOpenTime).TotalSeconds);
        int add = secs / (int)RefilTime;
        int newAmount = mCurrentEnergy >= MaxEnergy ? mCurrentEnergy : Mathf.Min(MaxEnergy, add + mCurrentEnergy);

        int remaining = secs - add * (int)RefilTime;
        
        if(newAmount < MaxEnergy){
            mRefilTimer = new StopWatch("Energy",(int)RefilTime - remaining, (w) =>{
                AddEnergy(1);
            });
        }
        ChangeEnergy(newAmount);
    }
}
