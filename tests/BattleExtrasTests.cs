using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
using Object = UnityEngine.Object;

public class BattleExtrasTests : GameTest
{
    readonly ITestOutputHelper mOut;
    public BattleExtrasTests(ITestOutputHelper o) { mOut = o; }

    [Fact]
    public void ScratchWin()
    {
        Boot();
        Touch("MUIManager.Start_OnClick");
        RunUntil(() => Scenes.Game.IsActive() && Launcher.Start.Ready);
        RunUntil(() => { Touch("Tutorial.On_Click"); return Time.timeScale > 0; });
        RunUntil(() => GamePlayManager.Instance.CurrentGameState == GameState.Play);
        for (int i = 0; i < 60 && GamePlayManager.Instance.CurrentGameState == GameState.Play; i++)
        {
            Run(1);
            mOut.WriteLine($"{i}: {GamePlayManager.Instance.CurrentGameState} hp {GamePlayManager.Instance.BaseCurrentHealth} enemies {EnemyManager.Instance.EnemiesInWarfare.Count} killed {EnemyManager.Instance.EnemyKilled.Count}");
        }
        Run(6);
        mOut.WriteLine(Touch("screen"));
        foreach (var e in Engine.Exceptions) mOut.WriteLine(e.ToString());
    }
}
