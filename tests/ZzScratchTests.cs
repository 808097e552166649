using System;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class ZzScratchTests : GameTest
{
    readonly ITestOutputHelper mOut;
    public ZzScratchTests(ITestOutputHelper o) { mOut = o; }
    [Fact]
    public void Scratch()
    {
        Boot(debugBuild: true);
        mOut.WriteLine(Touch("DebugPanel.AddGem_OnClick 20") + "|" + Touch("DebugPanel.AddStar_OnClick 21"));
        Run(0.05f);
        mOut.WriteLine(Touch("DebugPanel.AddCoin_OnClick"));
        Run(3f);
        mOut.WriteLine("gems " + Player.Gems.Gems + " stars " + Player.Stars + " coins " + (double)Player.Coins.Coins);
        foreach (var e in Engine.Exceptions) mOut.WriteLine(e.ToString());
    }
}
