using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Boots the game through the Launcher's own scene builders in a fresh data folder and steps frames in simulated
/// time. Each test is a new phone (the engine's statics as first seen), each boot a new process of the game (the
/// game's, the SDK stand-ins', the start's and the engine loop's statics as first seen); the data folder stays.
/// </summary>
public abstract class GameTest : IDisposable
{
    static readonly Assembly Phone = typeof(Engine).Assembly;
    static readonly List<(FieldInfo field, object value)> sStatics = TakeStatics();
    protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest() => Restore(t => t.Assembly == Phone);

    public void Dispose()
    {
        try { Directory.Delete(DataPath, true); } catch (IOException) { }
    }

    /// <summary>A new process of the game in this test's data folder: Login is built at the next frame.</summary>
    protected void Setup(bool debugBuild = false)
    {
        Restore(t => t.Assembly != Phone || t == typeof(Engine) || t == typeof(Time));
        Launcher.Start.Setup(DataPath, debugBuild);
    }

    /// <summary>Starts the game and runs it until the menu takes touches.</summary>
    protected void Boot(bool debugBuild = false)
    {
        Setup(debugBuild);
        for (int i = 0; i < 500 && !Launcher.Start.Ready; i++) Engine.Step(0.02f);
        Assert.True(Launcher.Start.Ready, "the game did not reach the menu");
    }

    /// <summary>Steps frames of <paramref name="dt"/> for the given seconds of game time.</summary>
    protected static void Run(float seconds, float dt = 0.02f)
    {
        for (float t = 0; t < seconds && !Engine.QuitRequested; t += dt) Engine.Step(dt);
    }

    protected static void RunUntil(Func<bool> done, int maxFrames = 3000, float dt = 0.02f)
    {
        for (int i = 0; i < maxFrames && !done(); i++) Engine.Step(dt);
        Assert.True(done(), "condition not reached in " + maxFrames + " frames");
    }

    /// <summary>A field or property of <paramref name="obj"/>, private ones included (Set: a field).</summary>
    protected static T Get<T>(object obj, string name) => (T)(Launcher.Design.Member(obj.GetType(), name) switch { PropertyInfo p => p.GetValue(obj), var f => ((FieldInfo)f).GetValue(obj) });
    protected static void Set(object obj, string name, object value) => ((FieldInfo)Launcher.Design.Member(obj.GetType(), name)).SetValue(obj, value);

    /// <summary>What a typed touch does from the start: one input line.</summary>
    protected static string Touch(string line) => Launcher.Start.Touch(line);

    protected static void NoErrors() => Assert.Empty(Engine.Exceptions);

    /// <summary>Every visible UI text, as the start's `screen` line prints them.</summary>
    protected static string Screen => Launcher.Start.ScreenTexts();
    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    protected static int Energy => EnergyManager.Instance.CurrentEnergy;
    protected static int Gems => Player.Gems.Gems;
    protected static double Coins => (double)Player.Coins.Coins;
    protected static void AddGems(int amount) => Player.AddCredit(Currency.GemSack(amount));
    protected static void AddCoins(double amount) => Player.AddCredit(Currency.CoinSack(amount));
    /// <summary>Where the game keeps its snapshots on the phone: FilesService's internal storage.</summary>
    protected string SaveFolder => Path.Combine(DataPath, "internal", "DataStore");
    /// <summary>A saved timestamp: now moved by <paramref name="fromNow"/>, in the game's epoch seconds.</summary>
    protected static int Epoch(TimeSpan fromNow) => TimeStamp.ToEpochTime(DateTime.Now + fromNow);

    /// <summary>The settings saved by an earlier run: English (before the first boot).</summary>
    protected void English()
    {
        Application.persistentDataPath = DataPath;
        PlayerPrefs.SetInt("SettingSet", 1);
        PlayerPrefs.SetInt("Language", (int)Language.En);
    }

    /// <summary>Quits (the game saves), changes values in that save (node, key, value), and starts again.</summary>
    protected void Restart(params (string node, string key, object value)[] changes)
    {
        Application.Quit();
        if (changes.Length > 0)
        {
            var store = GameManager.DataStore;
            store.PopulateSnapshots();
            var shot = store.GetSnapshots(true)[0];
            var data = JSONConvert.ToDictionary(shot.Contents);
            foreach (var (node, key, value) in changes)
                ((Dictionary<string, object>)((Dictionary<string, object>)data["Root"])[node])[key] = value;
            new DataSnapshot(shot.Version, shot.TimeStamp, JSONConvert.ToJson(data, true)).SaveLocal();
        }
        Boot();
    }

    /// <summary>Boots, lets <paramref name="menu"/> act in the menu, picks the stage, taps Play and runs until the battle is in Play.</summary>
    protected void StartBattle(int stage = 1, Action menu = null, bool debugBuild = false)
    {
        Boot(debugBuild);
        menu?.Invoke();
        if (stage != 1) GameManager.Instance.ChangeStage(stage);
        Assert.Equal("", Touch("MUIManager.Start_OnClick"));
        RunUntil(() => Scenes.Game.IsActive() && Launcher.Start.Ready);
        SkipTutorial();
        RunUntil(() => GamePlayManager.Instance.CurrentGameState == GameState.Play);
    }

    /// <summary>The first stage's shooting tutorial holds the game's time until it is tapped.</summary>
    protected static void SkipTutorial() => RunUntil(() => Time.timeScale > 0 || Touch("Tutorial.On_Click") == null);

    static List<(FieldInfo, object)> TakeStatics()
    {
        var types = new[] { typeof(GameManager).Assembly, Phone, typeof(Launcher.Start).Assembly }
            .SelectMany(a => a.GetTypes()).Where(t => !t.ContainsGenericParameters).ToList();
        // The generic bases the game closes (Singleton<Log>) keep statics of their own.
        types.AddRange(types.Select(t => t.BaseType).Where(b => b != null && b.IsConstructedGenericType && b.Assembly == typeof(GameManager).Assembly).Distinct().ToList());
        foreach (var t in types) RuntimeHelpers.RunClassConstructor(t.TypeHandle);
        return types.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => !f.IsLiteral && (!f.IsInitOnly || f.GetValue(null) is IList { IsFixedSize: false } || f.GetValue(null) is IDictionary)).Select(f => (f, Copy(f.GetValue(null), NewCopies()))).ToList();
    }

    /// <summary>Puts a copy of the first-seen value back into every static field of the types chosen.</summary>
    protected static void Restore(Func<Type, bool> types)
    {
        foreach (var (field, value) in sStatics)
        {
            if (!types(field.DeclaringType)) continue;
            var fresh = Copy(value, NewCopies());
            if (!field.IsInitOnly) field.SetValue(null, fresh);
            else if (field.GetValue(null) is IList list) { list.Clear(); foreach (var item in (IList)fresh) list.Add(item); }
            else if (field.GetValue(null) is IDictionary map) { map.Clear(); foreach (DictionaryEntry e in (IDictionary)fresh) map[e.Key] = e.Value; }
        }
    }

    static Dictionary<object, object> NewCopies() => new Dictionary<object, object>(ReferenceEqualityComparer.Instance);

    static object Copy(object o, Dictionary<object, object> copies)
    {
        if (o == null || o is string || o is Type || o is Delegate || o is MemberInfo || o is UnityEngine.Object || o.GetType().IsPrimitive || o.GetType().IsEnum) return o;
        if (copies.TryGetValue(o, out var done)) return done;
        if (o is Array array)
        {
            var arrayCopy = (Array)array.Clone();
            copies[o] = arrayCopy;
            if (!array.GetType().GetElementType().IsPrimitive)
                for (int i = 0; i < array.Length; i++) arrayCopy.SetValue(Copy(array.GetValue(i), copies), i);
            return arrayCopy;
        }
        var copy = RuntimeHelpers.GetUninitializedObject(o.GetType());
        copies[o] = copy;
        for (var t = o.GetType(); t != null; t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                f.SetValue(copy, Copy(f.GetValue(o), copies));
        return copy;
    }
}
