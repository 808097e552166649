using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class LevelTests : GameTest
{
    readonly ITestOutputHelper mOut;
    public LevelTests(ITestOutputHelper o) { mOut = o; }

    [Fact]
    public void Explore()
    {
        Boot(true);
        mOut.WriteLine(Touch("DebugPanel.AddStar_OnClick 1100"));
        Run(2);
        mOut.WriteLine("level " + LevelUpManager.Level + " boxes " + AvailableLootBoxManager.Instance.UnClaimedLootBox.Count);
        mOut.WriteLine(Touch("UIBigReward.Reward_OnClick"));
        mOut.WriteLine("boxes " + AvailableLootBoxManager.Instance.UnClaimedLootBox.Count);
        Run(3);
        mOut.WriteLine(string.Join("\n", Launcher.Start.ScreenTexts().Split('\n').Where(l => !l.Contains("Panels/") && !l.Contains("Footer"))));
        foreach (var e in Engine.Exceptions) mOut.WriteLine(e.ToString());
    }
}
