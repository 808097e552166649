/*
 * Enforces daily caps on three rewarded video zones using static counters and timestamps saved
 * through the IDataClient hooks. Callers check IsAvalableToday or GetVideoAmount before offering a
 * video and call ChangeShowTime after one is shown. Startup clears any count whose stamp falls on
 * an earlier calendar day.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdSaveManager : MonoBehaviour, IDataClient
{
    /// <summary>
    /// Daily caps; only these three zone types can be passed to the static methods without a
    /// KeyNotFoundException.
    /// </summary>
    static Dictionary<AdZoneType, int> mAvailableAdInDay = new Dictionary<AdZoneType, int>()
    {
        { AdZoneType.DoubleCoin , 3 },
        { AdZoneType.GetEnergy , 3 },
        { AdZoneType.LastChance , 2 }
    };

    static Dictionary<AdZoneType, int> mAdShown = new Dictionary<AdZoneType, int>()
    {
        { AdZoneType.DoubleCoin , 0 },
        { AdZoneType.GetEnergy , 0 },
        { AdZoneType.LastChance , 0 }
    };

    static Dictionary<AdZoneType, DateTime> mAdLastTimeShowen = new Dictionary<AdZoneType, DateTime>()
    {
        { AdZoneType.DoubleCoin , DateTime.Now },
        { AdZoneType.GetEnergy , DateTime.Now },
        { AdZoneType.LastChance , DateTime.Now }
    };

    /// <summary>
    /// The stamp moves only when the cap is reached. Example: DoubleCoin has a cap of 3, so the
    /// third call sets the count to 3 and stamps now, after which IsAvalableToday is false and
    /// GetVideoAmount gives 0.
    /// </summary>
    public static void ChangeShowTime(AdZoneType type)
    {
        mAdShown[type]++;
        if (mAdShown[type] >= mAvailableAdInDay[type])
            mAdLastTimeShowen[type] = DateTime.Now;
    }

    public static int GetVideoAmount(AdZoneType type) => mAvailableAdInDay[type] - mAdShown[type];
    public static bool IsAvalableToday(AdZoneType type) => mAdShown[type] < mAvailableAdInDay[type];
    void IDataClient.LoadDefaults()
    {
        for (int i = 0; i < mAdShown.Count; i++)
        {
            mAdShown[(AdZoneType)i] = 0;
            mAdLastTimeShowen[(AdZoneType)i] = DateTime.Now;
        }
    }

    void IDataClient.LoadData(Version serializationVersion, Dictionary<string, object> data)
    {
        for (int i = 0; i < mAdShown.Count; i++)
        {
            // Stored values must be ints, under the same keys that SaveData writes.
            mAdShown[(AdZoneType)i] = (int)data[$"{(AdZoneType)i}AddShown"];
            mAdLastTimeShowen[(AdZoneType)i] = TimeStamp.FromEpochTime((int)data[$"{(AdZoneType)i}LastTime"]);
        }
    }
    void IDataClient.SaveData(ref Dictionary<string, object> data)
    {
        for (int i = 0; i < mAdShown.Count; i++)
        {
            data[$"{(AdZoneType)i}AddShown"] = mAdShown[(AdZoneType)i];
            data[$"{(AdZoneType)i}LastTime"] = TimeStamp.ToEpochTime(mAdLastTimeShowen[(AdZoneType)i]);
        }
    }
    void IDataClient.Startup()
    {
        for (int i = 0; i < mAdShown.Count; i++)
        {
            // Compares calendar dates, not elapsed hours, so a stamp at 23:59 is cleared just
            // after midnight; a count still below its cap keeps its older stamp and is cleared too
            // once that day has passed.
            if ((DateTime.Now.Date - mAdLastTimeShowen[(AdZoneType)i].Date).TotalDays >= 1)
                mAdShown[(AdZoneType)i] = 0;
        }
    }
}
