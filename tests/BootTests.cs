using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The boot, the save, and the on-screen log, dialog box and alert.</summary>
public class BootTests : GameTest
{
    string[] Snapshots() => Directory.Exists(SaveFolder) ? Directory.GetFiles(SaveFolder).OrderBy(f => f).ToArray() : new string[0];

    /// <summary>A snapshot's contents, decrypted with the key its file name gives (the game's own Crypt).</summary>
    static string Open(string file) =>
        Crypt.Decrypt(File.ReadAllBytes(file), Crypt.GenerateKey(Path.GetFileNameWithoutExtension(file).Split(',')[1], '0'));

    void Write(DateTime time, string contents)
    {
        var stamp = time.ToString("yyyyMMddHHmmss");
        File.WriteAllBytes(Path.Combine(SaveFolder, "1.0.0," + stamp + ".data"), Crypt.Encrypt(contents, Crypt.GenerateKey(stamp, '0')));
    }

    [Fact]
    public void Boot_ShowsLoginLoadsDefaultsAndOpensTheMenuBehindTheOverlay()
    {
        Setup();
        Engine.Step(0.02f);
        Assert.True(Scenes.Login.IsActive());
        Assert.Contains("Ver 1.0.0", Screen);
        // OnGameStarted was raised inside GameManager.Start, with the defaults of a first run.
        Assert.True(Get<bool>(Find<LoginManager>(), "mGameLoaded"));
        Assert.Equal((0d, 2, 0, 1), (Coins, Gems, Player.Stars, Player.Instance.StageNumber));
        NoErrors();

        var overlay = Loading.Instance.GetComponent<CanvasGroup>();
        RunUntil(() => Scenes.MainMenu.IsActive());
        Assert.True(overlay.blocksRaycasts && overlay.alpha > 0f, "the menu opened without the loading overlay");
        RunUntil(() => Launcher.Start.Ready);
        Assert.Equal(0f, overlay.alpha);
        Assert.Empty(Snapshots());
    }

    [Fact]
    public void Save_LeavingLosingFocusAndQuittingEachWriteASnapshotTheNextBootRestores()
    {
        Boot();
        AddCoins(1234);
        AddGems(38);
        Player.AddStars(7);
        GameManager.Instance.ChangeStage(3);
        var before = (Coins, Gems, Player.Stars, Player.Instance.StageNumber);
        Assert.Equal((1234d, 40, 7, 3), (Math.Round(before.Item1), before.Item2, before.Item3, before.Item4));
        foreach (var leave in new Action[] { () => Touch("GameManager.ChangeScene Game"), () => Engine.Broadcast("OnApplicationFocus", false), Application.Quit })
        {
            foreach (var old in Snapshots()) File.Delete(old);
            leave();
            var file = Assert.Single(Snapshots());
            Assert.Matches(@"^1\.0\.0,\d{14}\.data$", Path.GetFileName(file));
            Assert.DoesNotContain("Coins", File.ReadAllText(file));
            Assert.Contains("\"Coins\"", Open(file));
        }

        Boot();
        Assert.Equal(before, (Coins, Gems, Player.Stars, Player.Instance.StageNumber));
    }

    [Fact]
    public void Save_CoinsWrittenUnderACommaDecimalCultureComeBack()
    {
        Boot();
        AddCoins(1234);
        var comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        CultureInfo.CurrentCulture = comma;
        Restart();
        Assert.Equal(1234d, Math.Round(Coins));
    }

    [Fact]
    public void Boot_KeepsTheNewestQuotaAndSkipsSnapshotsThatDoNotDecryptOrParse()
    {
        Boot();
        AddGems(48);
        Application.Quit();
        var quit = Assert.Single(Snapshots());
        string json = Open(quit), older = Regex.Replace(json, "\"Gems\":\\s*50", "\"Gems\": 9");
        Assert.NotEqual(json, older);
        File.Delete(quit);

        var now = DateTime.Now;
        var name = new Func<int, string>(minutes => now.AddMinutes(-minutes).ToString("yyyyMMddHHmmss"));
        File.WriteAllBytes(Path.Combine(SaveFolder, "1.0.0," + name(1) + ".data"), new byte[] { 1, 2, 3, 4, 5 });
        Write(now.AddMinutes(-2), "{ \"Version\": ");
        Write(now.AddMinutes(-3), json);
        for (int i = 4; i <= 8; i++) Write(now.AddMinutes(-i), older);

        Boot();
        Assert.Equal(50, Gems);
        // Both analytics services hear of a snapshot that fails to load, as a critical error.
        var failed = "Error:Critical:[DataStore] Load failed from " + Path.Combine(SaveFolder, "1.0.0," + name(1) + ".data");
        Assert.Contains(GameAnalyticsSDK.GameAnalytics.Events, e => e.StartsWith(failed));
        Assert.Contains(AppMetrica.Events, e => e.StartsWith(failed));
        // Quota 5: the three oldest are purged, then the two unreadable newest ones.
        Assert.Equal(new[] { 5, 4, 3 }.Select(m => "1.0.0," + name(m) + ".data"), Snapshots().Select(Path.GetFileName));
    }

    [Fact]
    public void LogDialogAndAlert_ShowTheirTexts()
    {
        Boot(debugBuild: true);
        Engine.Exceptions.Clear();

        // The on-screen log: Log.d and Log.e lines, the newest LogLimit (20) kept.
        Touch("Log.CountInstances");
        Assert.Contains("Found 1 Instances of Log", Screen);
        for (int i = 0; i < 20; i++) Log.e("line " + i);
        var log = Log.Instance.OutputText.text;
        Assert.DoesNotContain("Found 1", log);
        Assert.StartsWith("line 0", log);
        Assert.Contains("line 19", Screen);

        // The alert: a pooled UIAlert shows the text for 3 s, then is hidden and used again.
        Touch("DebugPanel.Attack_OnClick");
        Assert.Contains("حمله به خودت می کنی", Screen);
        var alert = Assert.Single(Object.FindObjectsOfType<UIAlert>());
        Assert.Equal(Color.white, alert.AlertText.color);
        Run(3.1f);
        Assert.DoesNotContain("حمله به خودت می کنی", Screen);
        Alert.Show("Deck full", "دست شما پر است", AlertType.Alert);
        Assert.Same(alert, Assert.Single(Object.FindObjectsOfType<UIAlert>()));
        Assert.Equal((alert.AlertColor, "دست شما پر است"), (alert.AlertText.color, alert.AlertText.text));

        // The dialog box: the back key asks to quit (in the language set, Persian on a first run); OK runs the action.
        Touch("key Escape");
        Run(0.1f);
        Assert.Contains("آیا مایل به خروج هستید؟", Screen);
        Assert.DoesNotContain("ARE YOU SURE TO EXIT?", Screen);
        // A second dialog while the first is open gets its own box; a closed box is used again.
        DialogBox.Show(DialogType.Dialog, "Second", "دوم");
        var boxes = Object.FindObjectsOfType<UIDialogBox>();
        Assert.Equal(2, boxes.Length);
        Assert.Equal(new[] { true, false }, boxes.Select(b => b.NoButton.activeSelf));
        boxes[1].CloseWindow();
        Assert.DoesNotContain("دوم", Screen);
        DialogBox.Show(DialogType.Dialog, "Third", "سوم");
        Assert.Equal(2, UIManager.Instance.DialogBox.GetComponentsInChildren<UIDialogBox>(true).Length);
        boxes[1].CloseWindow();
        Assert.False(Engine.QuitRequested);
        Touch("UIDialogBox.Ok_OnClick");
        Assert.True(Engine.QuitRequested);
        Assert.NotEmpty(Snapshots());
        NoErrors();
    }
}
