/*
 * Checks the main menu: the reward paid on returning from a battle, the footer panels and their
 * badges, Play, settings, language, the rating window, notifications, tutorials and music. A first
 * run is in Persian, so menu texts are asserted in Persian unless English is chosen. EndBattle
 * stands in for a whole battle by calling GameManager.EndGame and waiting for the rebuilt menu,
 * and TapTutorial waits for a tutorial step before tapping it. Several tests boot twice or restart
 * to check that a choice was saved.
 */
using System;
using System.Linq;
using Unity.Notifications.Android;
using UnityEngine;
using Xunit;

/// <summary>The main menu, its panels, settings, language, rating, tutorials, notifications and music.</summary>
public class MenuTests : GameTest
{
    /// <summary>What the battle does at its end: leaves the reward and goes back to the menu; runs until the new menu takes touches.</summary>
    static void EndBattle(GameReward reward, bool win = false)
    {
        // The menu scene builds a new MUIManager, so the wait below compares against this one to
        // know the new menu, not the old, takes touches.
        var old = MUIManager.Instance;
        GameManager.Instance.EndGame(reward, win);
        RunUntil(() => Scenes.MainMenu.IsActive() && MUIManager.Instance != null && MUIManager.Instance != old && Launcher.Start.Ready);
    }

    [Fact]
    public void EnteringTheMenu_PaysTheLastGamesRewardBlocksPlayWhileFlyingThenSaves()
    {
        Boot();
        // GetComponentsInChildren lists BackTransform itself first, so index 1 is the first object
        // below it.
        Assert.Equal("Desert(Clone)", MainMenuManger.Instance.BackTransform.GetComponentsInChildren<Transform>()[1].name);
        // Records every ad zone whose video is reported watched during the return.
        var shown = new System.Collections.Generic.List<AdZoneType>();
        AdManager.OnVideoWatched += shown.Add;
        // A battle time of 400 s is set before the battle ends; the interstitial asserted below
        // follows this return.
        Set(GameManager.Instance, "mElapsedTime", 400f);
        var reward = new GameReward { Stars = 30 };
        reward.AddCoin(120);
        EndBattle(reward, true);
        Assert.Equal(2, GameManager.Instance.CurrentStage.StageNumber);
        Assert.Contains("مرحله 2", Screen);
        // Play stays blocked while the reward is paid: coins and stars have landed after 1 s, and
        // Play is back after 2.2 s in all.
        Assert.False(MUIManager.Instance.PlayButton.interactable);
        Run(1f);
        Assert.Equal(120, Coins);
        Assert.Equal(30, Player.Stars);
        Run(1.2f);
        Assert.True(MUIManager.Instance.PlayButton.interactable);
        Assert.Equal(new[] { AdZoneType.Interstitial }, shown);
        NoErrors();

        // Killed without quitting: the claim's own save kept the reward.
        Boot();
        // Boot without a quit: the reward survives only through the save written when it was
        // claimed.
        Assert.Equal(120, Coins);
        Assert.Equal(2, Player.Instance.StageNumber);
    }

    /// <summary>
    /// The badge object on that panel's footer toggle, indexed by the Panels value.
    /// </summary>
    static GameObject Badge(Panels panel) => MUIManager.Instance.Toggles[(int)panel].Notification.gameObject;
    /// <summary>
    /// The sprite name tells which kind of notice the badge shows.
    /// </summary>
    static string Sign(Panels panel) => Badge(panel).GetComponent<UnityEngine.UI.Image>().sprite.name;

    [Fact]
    public void Footer_SwitchesPanelsAndCamera_BadgesAndCountersFollowThePlayer()
    {
        Boot();
        Assert.True(Badge(Panels.Shop).activeSelf, "the unclaimed daily gift badges the shop");
        Assert.Equal("GiftAlertSign", Sign(Panels.Shop));   // kept over the video notice shown after it
        // A first run starts with 60 energy over a maximum of 30.
        Assert.Contains("EnergyBar/EnergyText: 60/30", Screen);
        Assert.Contains("GemCounter/AmountText: 2", Screen);
        Assert.Contains("LevelText: مرحله 1", Screen);

        Touch("MUIFooterButton@Guns.On_Click");
        Assert.Equal((int)Panels.Guns, MainMenuManger.Instance.CameraAnimator.GetInteger("Panel"));
        // Guns is panel 3, and the panel strip moves left one 1080-wide page per panel: -3 * 1080.
        Assert.Equal(-3 * 1080f, MUIManager.Instance.PanelsParrent.transform.localPosition.x);
        Assert.Equal(new[] { false, false, false, true, false }, MUIManager.Instance.Toggles.Select(t => t.GetComponent<Animator>().GetBool("Selected")));
        Touch("MUIFooterButton@Shop.On_Click");
        Assert.False(Badge(Panels.Shop).activeSelf);

        // Coins make the main gun upgradable and a perk buyable: their tabs get badges, the counter counts up.
        Assert.False(Badge(Panels.Guns).activeSelf);
        AddCoins(500);
        Assert.True(Badge(Panels.Guns).activeSelf);
        Assert.False(Badge(Panels.Shop).activeSelf, "no badge on the page shown");
        Assert.False(Badge(Panels.Perks).activeSelf, "perk notices stay silent before stage 4");
        Run(1f);
        Assert.Contains("CoinCounter/AmountText: 500", Screen);
        // From stage 4 perk notices are allowed, so 100 more coins badge the perks tab.
        GameManager.Instance.ChangeStage(4);
        AddCoins(100);
        Assert.True(Badge(Panels.Perks).activeSelf);
        NoErrors();
    }

    [Fact]
    public void Play_SpendsTheStageEnergyFillsFreeSlotsAndLoadsTheBattle_OrAlertsWithTooLittle()
    {
        Boot();
        Touch("MUIManager.Start_OnClick");
        // Play at stage 1 spends 5 of the first-run 60 energy and puts FreezeEnemy in the first
        // free perk slot.
        Assert.Equal(55, EnergyManager.Instance.CurrentEnergy);
        Assert.Equal(PerksType.FreezeEnemy, PerkSlotManager.Instance.Slots[0].PerkInSlot.Type);
        Assert.False(Launcher.Start.Ready, "the loading overlay covers the screen");
        RunUntil(() => Scenes.Game.IsActive());

        Boot();
        // 4 energy is below the 5 that stage 1 takes, so Play shows the alert and the energy
        // window and stays in the menu without spending.
        Set(EnergyManager.Instance, "mCurrentEnergy", 4);
        Touch("MUIManager.Start_OnClick");
        Assert.Contains("انرژي شما کم است", Screen);
        Assert.True(UIManager.Instance.EnergyWindow.gameObject.activeSelf);
        Run(1f);
        Assert.True(Scenes.MainMenu.IsActive());
        Assert.Equal(4, EnergyManager.Instance.CurrentEnergy);
        NoErrors();
    }

    /// <summary>
    /// Reads the mixer's exposed Volume; -80 dB is the mixer's silence level, which the toggles
    /// set.
    /// </summary>
    static float Mixer(UnityEngine.Audio.AudioMixer mixer) { mixer.GetFloat("Volume", out var v); return v; }

    [Fact]
    public void Settings_TogglesSliderQualityCreditsAndFeedback_KeptAcrossARestart()
    {
        Boot();
        Touch("MUIManager.Setting_Onclick");
        Assert.Contains("Ver 1.0.0", Screen);
        Touch("UISettingWindow.MusicToggle false");
        Touch("UISettingWindow.SoundToggle false");
        Assert.False(Setting.Instance.Music);
        Assert.Equal(-80f, Mixer(Setting.Instance.MusicMixer));
        Assert.Equal(-80f, Mixer(Setting.Instance.SFXMixer));
        // The slider value is not the sensitivity itself: 0.5 on the slider gives 0.6.
        Touch("UISettingWindow.SenseSlider 0.5");
        Assert.Equal(0.6f, Setting.Instance.Sensitivity, 3);
        // Each tap moves the quality on: the first gives low, marked yellow in the third text, the
        // second Medium.
        Touch("UISettingWindow.Graphic_OnClick");
        Assert.Equal(GraphicQuality.low, ResolutionManager.CurrenGraphicQuality);
        Assert.Equal(Color.yellow, UIManager.Instance.SettingWindow.QualityText[2].color);
        Touch("UISettingWindow.Graphic_OnClick");
        Assert.Equal(GraphicQuality.Medium, ResolutionManager.CurrenGraphicQuality);
        Touch("UISettingWindow.Credit_OnClick");
        Assert.True(UIManager.Instance.CreditWindow.gameObject.activeSelf);
        Touch("UISettingWindow.FeedBack_OnClick");
        Assert.Equal("bazaar://details?id=com.example.basedefence", Application.OpenedUrls.Last());

        Restart();
        Touch("MUIManager.Setting_Onclick");
        Assert.False(UIManager.Instance.SettingWindow.MusicToggle.isOn);
        Assert.False(UIManager.Instance.SettingWindow.SoundToggle.isOn);
        Assert.Equal(-80f, Mixer(Setting.Instance.MusicMixer));
        // The slider position comes back as 0.5, not the derived 0.6.
        Assert.Equal(0.5f, UIManager.Instance.SettingWindow.SenseSlider.value);
        Assert.Equal(GraphicQuality.Medium, ResolutionManager.CurrenGraphicQuality);
        // Choosing a quality by hand disables the ResolutionManager, and it stays disabled after
        // the restart.
        Assert.False(Find<ResolutionManager>().enabled, "a manual choice stops the fps watcher");
        NoErrors();
    }

    [Fact]
    public void Language_ReloadsTheMenuInEnglish_AndSurvivesARestart()
    {
        Boot();
        Touch("MUIManager.Setting_Onclick");
        Touch("UISettingWindow.Language_OnClick");
        // Choosing a language reloads the menu, so the current instance is kept to wait for a new
        // one.
        var menu = MUIManager.Instance;
        Touch("UILanguageSelect.English_OnClick");
        Assert.False(UIManager.Instance.SettingWindow.gameObject.activeSelf);
        RunUntil(() => MUIManager.Instance != menu && MUIManager.Instance != null && Launcher.Start.Ready);
        Assert.Contains("PlayButton/Label: PLAY", Screen);
        Assert.Contains("Footer/Home/Label: HOME", Screen);
        Assert.Contains("MUIManager/LevelText: STAGE 1", Screen);
        Assert.DoesNotContain("شروع", Screen);

        Boot();
        Assert.Equal(Language.En, Setting.Instance.CurrentLanguage);
        Assert.Contains("PlayButton/Label: PLAY", Screen);
        NoErrors();
    }

    [Fact]
    public void Rating_AskedPastStage4OnAThirdGame_YesThenRateOpensTheStoreAndIsNotAskedAgain()
    {
        // Stage 5 and three games played qualify, but the window is held back on the session's
        // first menu.
        Boot();
        GameManager.Instance.ChangeStage(5);
        Set(Player.Instance, "mGamePlayed", 3);
        var rate = UIManager.Instance.RateWindow;
        EndBattle(new GameReward());
        Assert.False(rate.gameObject.activeSelf, "not on the session's first menu past stage 4");
        EndBattle(new GameReward());
        Assert.True(rate.gameObject.activeSelf);
        // Yes swaps the question frame for the rate frame; Rate opens the store and closes the
        // window.
        Touch("UIRateUsWindow.Yes_OnClick");
        Assert.True(rate.RateFrame.activeSelf);
        Assert.False(rate.QuestionFrame.activeSelf);
        Touch("UIRateUsWindow.Rate_OnClick");
        Assert.Equal("bazaar://details?id=com.example.basedefence", Application.OpenedUrls.Last());
        Assert.False(rate.gameObject.activeSelf);
        rate.Open();
        Assert.False(rate.gameObject.activeSelf, "rated: never asked again");
        NoErrors();
    }

    [Fact]
    public void Rating_NotNowAsksAgainLater_NoNever()
    {
        Boot();
        var rate = UIManager.Instance.RateWindow;
        rate.Open();
        // Not now closes without remembering, so the window opens again.
        Touch("UIRateUsWindow.NotNow_OnClick");
        rate.Open();
        Assert.True(rate.gameObject.activeSelf);
        // No stores Rate = 1 in PlayerPrefs, which keeps Open from showing the window.
        Touch("UIRateUsWindow.No_OnClick");
        Assert.Equal(1, PlayerPrefs.GetInt("Rate"));
        rate.Open();
        Assert.False(rate.gameObject.activeSelf);
        NoErrors();
    }

    [Fact]
    public void Notifications_OldOnesCancelledAtStart_ReminderOnLoad_DailyGiftAndOfflineCoinNotices()
    {
        // Scheduled before the boot, so the start's cancelling of old notices can be seen: only
        // the reminder remains.
        AndroidNotificationCenter.SendNotification(new AndroidNotification("old", "from the last run", DateTime.Now.AddDays(1)), "old");
        Boot();
        var reminder = Assert.Single(AndroidNotificationCenter.Scheduled);
        Assert.Equal("پرسلاح", reminder.Notification.Title);
        Assert.Equal("Chanel پرسلاح", reminder.ChannelId);
        Assert.Contains(AndroidNotificationCenter.Channels, c => c.Id == reminder.ChannelId);
        // The reminder fires a week after loading: 7 * 24 * 60 = 10080 minutes, with a minute of
        // slack for the time run.
        Assert.InRange((reminder.Notification.FireTime - DateTime.Now).TotalMinutes, 10079, 10080);

        // Claiming the daily gift schedules a notice for the next midnight, up to a minute late.
        Touch("MUIFreeGift.OnClick");
        var gift = AndroidNotificationCenter.Scheduled.Last().Notification;
        Assert.Equal("جایزه روزانه", gift.Title);
        Assert.InRange((gift.FireTime - DateTime.Today.AddDays(1)).TotalSeconds, -1, 60);

        Application.Quit();
        Assert.Equal(2, AndroidNotificationCenter.Scheduled.Count);
        Boot();
        // With the offline-coin gadget at level 2, quitting schedules a notice three days ahead:
        // 72 * 60 = 4320 minutes.
        WidgetManager.Instance.GetDataOfWidget(WidgetType.OfflineCoin).Level = 2;
        Application.Quit();
        var offline = AndroidNotificationCenter.Scheduled.Last().Notification;
        Assert.Equal("سکه خارج بازی", offline.Title);
        Assert.InRange((offline.FireTime - DateTime.Now).TotalMinutes, 4319, 4320);
    }

    static TutorialPhase Phase(TutrialPhase phase) => TutorialManager.Instance.TutorialPhasesData[(int)phase];

    /// <summary>Waits until the shown step takes taps (its words are typed out), then taps it.</summary>
    static void TapTutorial(string handler = "On_Click")
    {
        // Two seconds let the words finish typing; an empty reply means the touch was handled.
        Run(2f);
        Assert.Equal("", Touch("Tutorial." + handler));
    }

    [Fact]
    public void Tutorials_WelcomeThenShooting_StepThroughRunTheirActionAndStaySaved()
    {
        Boot();
        Assert.Contains("Tutorial/FaText: خوش آمدید فرمانده!", Screen);
        TapTutorial();
        Assert.Contains("Tutorial/FaText: برای شروع نبرد بازی را لمس کنید.", Screen);
        // The highlight tap ends the welcome and starts the battle without spending: energy stays
        // at 60, where Play takes 5.
        TapTutorial("HighLight_OnClick");
        Assert.True(Phase(TutrialPhase.Welcome).Finished);
        RunUntil(() => Scenes.Game.IsActive());
        Assert.Equal(60, EnergyManager.Instance.CurrentEnergy);

        // The first battle pauses for the shooting lesson.
        RunUntil(() => Time.timeScale == 0f);
        // The shooting lesson holds time at 0 until tapped, then it runs at 1 again.
        Assert.Contains("Tutorial/FaText: برای نشانه گیری بکشید", Screen);
        TapTutorial();
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Phase(TutrialPhase.Shooting).Finished);
        Assert.DoesNotContain("Tutorial/", Screen);

        Restart();
        Assert.True(Phase(TutrialPhase.Welcome).Finished);
        Assert.True(Phase(TutrialPhase.Shooting).Finished);
        Assert.False(Phase(TutrialPhase.UpgradMG).Finished);
        NoErrors();
    }

    [Fact]
    public void Tutorials_UpgradeMG_WhenTheMainGunCanBeUpgraded_ItsActionsUpgradeItAndStartTheBattle_NotShownAgain()
    {
        Boot();
        // On the second run nothing shows until 100 coins make the main gun upgradable.
        Restart();
        Assert.DoesNotContain("Tutorial/", Screen);
        AddCoins(100);
        Assert.Contains("Tutorial/FaText: اکنون می توانید تفنگ اصلی را ارتقا دهید.", Screen);
        TapTutorial();
        // The highlight taps in order open the guns panel, upgrade the main gun to level 2, go
        // back home and start the battle.
        TapTutorial("HighLight_OnClick");
        Assert.Equal((int)Panels.Guns, MainMenuManger.Instance.CameraAnimator.GetInteger("Panel"));
        TapTutorial("HighLight_OnClick");
        Assert.Equal(2, GunManager.Instance.MainGun.BasicData.Level);
        TapTutorial("HighLight_OnClick");
        Assert.Equal((int)Panels.Home, MainMenuManger.Instance.CameraAnimator.GetInteger("Panel"));
        TapTutorial("HighLight_OnClick");
        Assert.True(Phase(TutrialPhase.UpgradMG).Finished);
        RunUntil(() => Scenes.Game.IsActive());

        // A finished lesson does not return even when more coins make the gun upgradable again.
        Restart();
        AddCoins(1000);
        Assert.DoesNotContain("Tutorial/", Screen);
        NoErrors();
    }

    [Fact]
    public void Tutorials_GamePlayPerks_OnTheFirstPerkScreenFromStage4()
    {
        // StartBattle's skip leaves the shooting phase unfinished; a drag and release then opens
        // the perk screen, where this lesson holds time at 0.
        StartBattle(4);
        Assert.False(Phase(TutrialPhase.Shooting).Finished);
        Touch("GUIControler.OnBeingDrag");
        Touch("GUIControler.OnEndDrag");
        RunUntil(() => GamePlayManager.Instance.CurrentGameState == GameState.ShowPerks);
        Assert.Contains("Tutorial/FaText: با رها کردن صفحه قدرت ها باز می شوند", Screen);
        Assert.Equal(0f, Time.timeScale);
        TapTutorial();
        Assert.True(Phase(TutrialPhase.GamePlayPerks).Finished);
        NoErrors();
    }

    [Fact]
    public void Music_MenuMusicInTheMenu_GameMusicInBattle()
    {
        Boot();
        var music = Find<MusicManager>().GetComponent<AudioSource>();
        Assert.Equal("MenuMusic", music.clip.name);
        Assert.True(music.isPlaying);
        Touch("MUIManager.Start_OnClick");
        // The wait covers both the scene change and the clip swap on the same audio source.
        RunUntil(() => Scenes.Game.IsActive() && music.clip.name == "GameMusic");
        Assert.True(music.isPlaying);
        EndBattle(new GameReward());
        Assert.Equal("MenuMusic", music.clip.name);
    }
}
