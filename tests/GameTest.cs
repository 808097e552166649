using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Boots the game through the Launcher's own scene builders in a fresh data folder, as a new run of the
/// player would: the static state of the game, the stand-ins and the start is put back as it was first seen.
/// </summary>
public abstract class GameTest : IDisposable
{
    static readonly List<(FieldInfo field, object value, object[] items)> sStatics = TakeStatics();
    protected readonly string DataPath;

    protected GameTest()
    {
        RestoreStatics();
        DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataPath);
    }

    public void Dispose()
    {
        Engine.Reset();
        try { Directory.Delete(DataPath, true); } catch (IOException) { }
    }

    static IEnumerable<Type> OwnTypes() =>
        new[] { typeof(GameManager).Assembly, typeof(Engine).Assembly, typeof(Launcher.Start).Assembly }
            .SelectMany(a => a.GetTypes()).Where(t => !t.ContainsGenericParameters);

    static List<(FieldInfo, object, object[])> TakeStatics()
    {
        var list = new List<(FieldInfo, object, object[])>();
        foreach (var t in OwnTypes())
            foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsLiteral) continue;
                object v = f.GetValue(null);
                list.Add((f, v, v is ICollection c && (v is IList || v is IDictionary) ? c.Cast<object>().ToArray() : null));
            }
        return list;
    }

    /// <summary>Puts every static field back to the value it had before the first test ran.</summary>
    static void RestoreStatics()
    {
        Engine.Reset();
        foreach (var (f, v, items) in sStatics)
        {
            if (items != null)
            {
                if (v is IDictionary d) { d.Clear(); foreach (DictionaryEntry e in items) d[e.Key] = e.Value; }
                else if (v is IList l) { l.Clear(); foreach (var i in items) l.Add(i); }
            }
            if (!f.IsInitOnly) f.SetValue(null, v);
        }
    }

    /// <summary>Starts the game in this test's data folder and runs it until MainMenu has started.</summary>
    protected void Boot(bool debugBuild = false)
    {
        Launcher.Start.Setup(DataPath, debugBuild);
        RunUntil(() => Scenes.MainMenu.IsActive() && Engine.Frame > 5, 600);
        Run(1f);
    }

    /// <summary>Steps frames of 1/50 s for the given seconds of real time.</summary>
    protected static void Run(float seconds, float dt = 0.02f)
    {
        for (float t = 0; t < seconds; t += dt) Engine.Step(dt);
    }

    protected static void RunUntil(Func<bool> done, int maxFrames = 3000, float dt = 0.02f)
    {
        for (int i = 0; i < maxFrames && !done(); i++) Engine.Step(dt);
        Assert.True(done(), "condition not reached in " + maxFrames + " frames");
    }

    /// <summary>What a typed touch does from the start: one input line.</summary>
    protected static string Touch(string line) => Launcher.Start.Touch(line);

    protected static void NoErrors() => Assert.Empty(Engine.Exceptions);
}
