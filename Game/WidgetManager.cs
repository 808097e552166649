/*
 * Keeps the scene's widget list behind a static instance, raises events when cards or levels
 * change, and turns the minutes since the last play into offline gold. Through IDataClient,
 * LoadData restores cards, levels and the last-played time and derives the elapsed minutes.
 * Startup then uses those minutes to flag offline gold and, if no saved level was found, upgrades
 * widgets. SaveData keeps the old timestamp while the gold is unclaimed.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class WidgetManager : MonoBehaviour, IDataClient
{
    private static WidgetManager mInstance;
    public WidgetData[] WidgetsData;
    private float mTimeElapesd;
    private DateTime mLastDateGet;
    private bool mOfflineGoldAvailable;

    private bool mAutoUpgrade;

    public static WidgetManager Instance { get => mInstance; }

    private void Awake()
    {
        // The static GetWidgetData reads through this field, so it fails if called before Awake
        // runs.
        mInstance = this;
    }


    public static event WidgetCallback OnWidgetDataChanged;
    public static event OfflineGoldCalimed OnOfflineGoldCalmed;

    public delegate void WidgetCallback(WidgetData widgetData,bool initialize);
    public delegate void OfflineGoldCalimed(Number amount);


    public bool OfflineGoldAvailable => mOfflineGoldAvailable;

    public Number CurrentOflineCoin => GetOfflineGold(mTimeElapesd);
    public Number GetOfflineGold(float minute)
    {
        // Minutes are capped at 72 hours, then turned into hours: 90 minutes at 100 per hour gives
        // 1.5 * 100 = 150.
        return Mathf.Min(minute, 72 * 60) / 60f * (double)GetWidgetData(WidgetType.OfflineCoin).WidgetOfData.GetComponent<OfflineMoney>().CurrentCoinPerHour;
    }

    public WidgetData GetDataOfWidget(WidgetType type)
    {
        return WidgetsData.First(x => x.Type == type);
    }

    public void OfflineGoldCalim()
    {
        mOfflineGoldAvailable = false;

        // The amount still comes from the elapsed minutes set at load; clearing the flag does not
        // reset them.
        OnOfflineGoldCalmed?.Invoke(CurrentOflineCoin);
    }

    public bool AnyWidgetAvailable()
    {
        foreach (var widget in WidgetsData)
        {
            // A widget counts once it holds any card or has any level.
            if (widget.CardNumber > 0 || widget.Level > 0)
                return true;
        }
        return false;
    }

    public void WidgetLevelChange(WidgetData data, bool initialize = false)
    {
        WidgetDataChanged(data,initialize);
    }

    private void WidgetDataChanged(WidgetData data,bool initialize)
    {
        OnWidgetDataChanged?.Invoke(data, initialize);
    }

    public void AddCardToWidget(WidgetType type,int amount = 1, bool initialize = false)
    {
        var data = GetWidgetData(type);
        data.AddCards(amount);

        WidgetDataChanged(data, initialize);
    }

    private void Start()
    {
        foreach (var widget in WidgetsData)
        {
            // Each widget's name is derived from its type here.
            widget.name = WidgetDataExtention.Name(widget.Type);
        }

    }

    public static WidgetData GetWidgetData(WidgetType type)
    {
        foreach (var widget in Instance.WidgetsData)
        {
           if(widget.Type == type)
            {
                return widget;
            }
        }
        // Returns null for an unknown type, whereas GetDataOfWidget throws.
        return null;
    }

    #region Save

    void IDataClient.LoadDefaults()
    {
        foreach (var widget in WidgetsData)
        {
            widget.SetCard(0);
        }
        // With no save, no offline time has passed.
        mTimeElapesd = 0;
    }

    void IDataClient.LoadData(Version serializationVersion, Dictionary<string, object> data)
    {
        int totalWidgetNotAvailable = 0;
        foreach (var widget in WidgetsData)
        {
            if (data.ContainsKey(widget.Type.ToString()))
            {
                widget.SetCard((int)data[widget.Type.ToString()]);
            }

            // Only a missing level key counts the widget as not available; card keys are optional.
            if (data.ContainsKey(widget.Type.ToString() + "Lvl"))
            {
                widget.SetLevel((int)data[widget.Type.ToString() + "Lvl"],false);
            }
            else
            {
                Debug.LogError(widget.Type + " Not Available");
                ++totalWidgetNotAvailable;
            }
        }
        // Auto-upgrade is set only when no widget had a saved level.
        if (totalWidgetNotAvailable == WidgetsData.Length)
        {
            mAutoUpgrade = true;
        }
        // LastGamePlayed must be present; without it the dictionary lookup throws.
        mLastDateGet = TimeStamp.FromEpochTime((int)data["LastGamePlayed"]);
        mTimeElapesd = (float)(DateTime.Now - mLastDateGet).TotalMinutes;
    }

    void IDataClient.SaveData(ref Dictionary<string, object> data)
    {
        foreach (var widget in WidgetsData)
        {
            data[widget.Type.ToString()] = widget.CardNumber;
            data[widget.Type.ToString() + "Lvl"] = widget.Level;
        }

        // While gold is unclaimed, the old time is saved so the next load finds the same elapsed
        // minutes; otherwise the current time is saved.
        data["LastGamePlayed"] = OfflineGoldAvailable ? TimeStamp.ToEpochTime(mLastDateGet) : TimeStamp.ToEpochTime(DateTime.Now);
    }

    void IDataClient.Startup()
    {
        // Offline gold needs the widget to have a level and more than 15 minutes away.
        if(GetWidgetData(WidgetType.OfflineCoin).Level > 0 && mTimeElapesd > 15)
        {
            mOfflineGoldAvailable = true;
        }
        if (mAutoUpgrade)
        {
            foreach (var widget in WidgetsData)
            {
                // Loops while the card count still meets the next level's cost, so one widget can
                // gain several levels here.
                while (widget.CardNumber >= widget.CardForNextLevel())
                {
                    widget.UpgaradeToNextLevel();
                }
            }
        }
    }
    #endregion
}
