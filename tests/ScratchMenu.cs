using Launcher;
using UnityEngine;
using Xunit;
public class ScratchMenu : GameTest
{
    [Fact]
    public void BackRewardAndBigReward()
    {
        Boot();
        var bag = new RewardsBag(); bag.AddReward(RewardType.Gem, 20); bag.AddReward(RewardType.CommonLoot, 1); bag.AddReward(RewardType.Energy, 50);
        Design.Set(DailyDealManager.Instance, "mBackReward", bag);
        var old = MUIManager.Instance;
        Scenes.MainMenu.Load();
        RunUntil(() => MUIManager.Instance != old && MUIManager.Instance != null && Launcher.Start.Ready);
        Run(0.2f);
        System.Console.WriteLine(Launcher.Start.ScreenTexts());
        Touch("MUIBackReward.Claim_OnClick");
        Run(5f);
        System.Console.WriteLine("----\n" + Launcher.Start.ScreenTexts());
        Assert.Equal(22, Player.Gems.Gems);
        Assert.Equal(110, EnergyManager.Instance.CurrentEnergy);
        Player.AddStars(1200);
        Run(1f);
        System.Console.WriteLine("----\n" + Launcher.Start.ScreenTexts());
        NoErrors();
    }
}
