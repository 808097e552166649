using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Boots the game through the Launcher's own scene builders in a fresh data folder, as a new run of the player would,
/// and steps frames in simulated time.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    public void Dispose()
    {
        Engine.Reset();
        try { Directory.Delete(DataPath, true); } catch (IOException) { }
    }

    /// <summary>Starts the game in this test's data folder and runs it until the menu takes touches.</summary>
    protected void Boot(bool debugBuild = false)
    {
        Launcher.Start.Boot(DataPath, debugBuild, 0.02f);
        Assert.True(Launcher.Start.Ready, "the game did not reach the menu");
    }

    /// <summary>Steps frames of <paramref name="dt"/> for the given seconds of game time.</summary>
    protected static void Run(float seconds, float dt = 0.02f) => Launcher.Start.Run(seconds, dt);

    protected static void RunUntil(Func<bool> done, int maxFrames = 3000, float dt = 0.02f)
    {
        for (int i = 0; i < maxFrames && !done(); i++) Engine.Step(dt);
        Assert.True(done(), "condition not reached in " + maxFrames + " frames");
    }

    /// <summary>What a typed touch does from the start: one input line.</summary>
    protected static string Touch(string line) => Launcher.Start.Touch(line);

    protected static void NoErrors() => Assert.Empty(Engine.Exceptions);
}
