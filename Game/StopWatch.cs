/*
 * Implements a countdown timer. The constructor registers it with StopwatchManager, whose
 * per-frame Update subtracts elapsed seconds through UpdateProgress. UpdateProgress raises
 * OnProgress on each tick and OnFinished once when zero is reached. Remaining time is stored in
 * SecureFloat encoding and decoded on every read.
 */
using System.Timers;
using UnityEngine;

public class StopWatch
{
    public delegate void StopWatchCallback(StopWatch watch);
    public event StopWatchCallback OnProgress;
    public event StopWatchCallback OnFinished;

    string mTitle;
    float mDuration;
    float mRemaining;

    float Duration { get => SecureFloat.Decrypt(mDuration); set => mDuration = SecureFloat.Encrypt(value); }

    public float RemainingSeconds
    {
        get => SecureFloat.Decrypt(mRemaining);
        private set => mRemaining = SecureFloat.Encrypt(value);
    }

    public string Title
    {
        get { return mTitle; }
    }

    public string RemainingTimeStr
    {
        get { return MathHelper.GetTimeString(RemainingSeconds); }
    }

    public StopWatch(string title, int duration, StopWatchCallback callback, float remaining = -1)
    {
        this.mDuration = duration;
        // A remaining value of -1 starts from the full duration; any other value resumes a partly
        // run timer.
        this.RemainingSeconds = (remaining == -1 ? duration : remaining);
        this.mTitle = title;
        OnFinished += callback;

        // ready to go
        StopwatchManager.AddWatch(this);
    }

    internal void UpdateProgress(float passedTime)
    {
        // Clamped so an overshooting tick ends at exactly 0.
        RemainingSeconds = Mathf.Max(RemainingSeconds - passedTime, 0);
        if (RemainingSeconds == 0)
        {
            // The watch is removed before OnFinished fires, so the manager never ticks it again.
            Cancel(); // clean it up
            FireEvent(OnFinished);
        }
        else
        {
            FireEvent(OnProgress);
        }
    }

    private void FireEvent(StopWatchCallback ev)
    {
        if (ev != null)
        {
            ev(this);
        }
    }

    public void Cancel()
    {
        StopwatchManager.RemoveWatch(this);
    }

    public override string ToString()
    {
        return mTitle + ": " + RemainingTimeStr;
    }

    public static float TimeDiffInSecs(int prevTicks)
    {
        // current # of ticks
        int currentTicks = System.Environment.TickCount;
        // TickCount is in milliseconds: prevTicks 1000 read at 3500 gives 2.5 seconds.
        return (currentTicks - prevTicks) / 1000f;
    }
}
