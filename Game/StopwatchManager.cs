/*
 * Drives every StopWatch from one static list, ticking each by the real milliseconds elapsed since
 * the previous frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StopwatchManager : MonoBehaviour
{
    static List<StopWatch> mWatches = new List<StopWatch>();

    int mLastUpdate = -1;
    bool mApplicationPaused;

    public void Update()
    {
        // Update returns early while paused but keeps mLastUpdate. The first frame after resuming
        // therefore passes the whole paused span, and the timers catch up.
        if (mApplicationPaused)
        {
            return;
        }

        var currentTime = System.Environment.TickCount;
        if (mLastUpdate == -1)
        {
            // The first frame passes zero seconds.
            mLastUpdate = currentTime;
        }
        var passed = (currentTime - mLastUpdate) / 1000f;
        mLastUpdate = currentTime;
        // Backwards, as a watch that reaches zero removes itself from the list.
        for (int i = mWatches.Count - 1; i >= 0; i--)
        {
            mWatches[i].UpdateProgress(passed);
        }
    }

    void OnApplicationPause(bool paused)
    {
        mApplicationPaused = paused;
    }

    internal static void AddWatch(StopWatch watch)
    {
        mWatches.Add(watch);
    }

    internal static void RemoveWatch(StopWatch watch)
    {
        mWatches.Remove(watch);
    }
}
