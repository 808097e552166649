using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class ZzScratch : GameTest
{
    readonly ITestOutputHelper mOut;
    public ZzScratch(ITestOutputHelper o) { mOut = o; }
    [Fact]
    public void Scratch()
    {
        Boot();
        var laser = GunManager.Instance.GetGunWithType(GunType.LaserGun);
        BazaarPlugin.BazaarIAB.PayNextPurchase();
        var all = UnityEngine.Object.FindObjectsOfType<MUIGunCard>();
        int i = Array.FindIndex(all, c => c.GunOfCard == laser);
        mOut.WriteLine(Touch("MUIGunCard@GunCard(Clone)#" + i + ".Button_OnClick"));
        Run(3f);
        mOut.WriteLine("locked " + laser.Locked + " level " + laser.BasicData.Level);
        mOut.WriteLine(Launcher.Start.ScreenTexts());
        foreach (var e in Engine.Exceptions) mOut.WriteLine(e.ToString());
    }
}
