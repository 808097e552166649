/*
 * Runs a singleton on-screen log. Its static methods write to Unity's console and, once a Log
 * instance exists, also to a text field that shows the newest LogLimit lines.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Log : Singleton<Log>, IUndestructible {

    public Text OutputText;

    List<string> mLogs = new List<string>();
    public int LogLimit = 20;

    private void Awake()
    {
        // Reading Instance here registers this component as the singleton, so later static calls
        // find it.
        _ = Instance;
    }

    void ShowOnText(string strLog)
    {
        if (OutputText == null)
        {
            return;
        }


        mLogs.Add(strLog);
        // The oldest lines go first, so a LogLimit of 20 keeps the 20 most recent.
        while (mLogs.Count > LogLimit)
        {
            mLogs.RemoveAt(0);
        }

        var builder = new StringBuilder();
        for (int i = 0; i < mLogs.Count; i++)
        {
            builder.AppendLine(mLogs[i]);
        }

        OutputText.text = builder.ToString();
    }

    public static void d(object log)
    {
        Debug.Log(log);
        // InstanceAcquired is checked instead of Instance, so logging never creates a Log
        // component.
        if (InstanceAcquired)
        {
            Instance.ShowOnText(log.ToString());
        }
    }

    public static void df(string log, params object[] args)
    {
        d(string.Format(log, args));
    }

    public static void e(object log)
    {
        Debug.LogError(log);
        if (InstanceAcquired)
        {
            Instance.ShowOnText(log.ToString());
        }
    }

    public static void ef(string log, params object[] args)
    {
        e(string.Format(log, args));
    }
}
