// The main menu's design data: footer labels and badge signs, the two-language labels, the
// inner layout of the menu's widgets and windows, the settings window's widgets wired to its handlers
// as the scene did, and the menu and battle music.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Launcher
{
    public static partial class Design
    {
        /// <summary>The footer tabs' labels, in Panels order.</summary>
        public static readonly (string en, string fa)[] FooterLabels =
        {
            ("SHOP", "فروشگاه"), ("GADGETS", "ابزارها"), ("HOME", "خانه"), ("GUNS", "سلاح ها"), ("PERKS", "قدرت ها"),
        };

        /// <summary>One badge sign per NotificationType, in its order (UINotification indexes them by the type).</summary>
        public static Sprite[] BadgeSigns => Enum.GetNames(typeof(NotificationType)).Select(n => new Sprite { name = n + "Sign" }).ToArray();

        /// <summary>A label in both languages: a Text that LanguageText fills with the current language's words.</summary>
        public static LanguageText Label(Transform parent, string en, string fa)
        {
            var label = SceneBuilders.Add<Text>(parent, "Label").gameObject.AddComponent<LanguageText>();
            label.EnText = en;
            label.FaText = fa;
            return label;
        }

        /// <summary>The loot-box claim button: the next box's icon on it, the count in a badge beside it.</summary>
        public static void LootBoxButton(MUILootBoxReward button)
        {
            button.ClaimButton = SceneBuilders.Add<Button>(button.transform, "ClaimButton").gameObject;
            button.LastUnclaimedChest = SceneBuilders.Add<Image>(button.ClaimButton.transform, "LastUnclaimedChest");
            button.UnClaimedNumberField = SceneBuilders.Add<Image>(button.transform, "UnClaimedNumberField").gameObject;
            button.UnClaimedNumberText = SceneBuilders.Add<Text>(button.UnClaimedNumberField.transform, "UnClaimedNumberText");
        }

        /// <summary>The reward overlay: the amount inside its count layout (hidden for a level-up box).</summary>
        public static void BigReward(UIBigReward reward)
        {
            reward.CountLayout = SceneBuilders.Add<Transform>(reward.transform, "CountLayout").gameObject;
            reward.AmountText = SceneBuilders.Add<Text>(reward.CountLayout.transform, "AmountText");
        }

        /// <summary>The welcome-back window's words in both languages (it shows the current language's).</summary>
        public static void BackReward(MUIBackReward window)
        {
            window.EnDescrition = SceneBuilders.Add<Text>(window.transform, "EnDescrition");
            window.EnDescrition.text = "Welcome back, commander! A gift for your return.";
            window.FaDescrition = SceneBuilders.Add<Text>(window.transform, "FaDescrition");
            window.FaDescrition.text = "خوش برگشتی فرمانده! هدیه ای برای بازگشت تو.";
        }

        /// <summary>The perk info window: one icon and one energy label.</summary>
        public static void PerkInfo(MUIPerkInfo info)
        {
            info.Icons = new[] { SceneBuilders.Add<Image>(info.transform, "Icon") };
            info.EnergyText = new[] { SceneBuilders.Add<Text>(info.transform, "Energy") };
        }

        /// <summary>
        /// The settings window's toggles and slider, each wired to its handler as the scene's events were
        /// (a touch on a toggle or the slider changes the value, which calls the handler), and its labels.
        /// </summary>
        public static void MenuWindows(UIManager ui)
        {
            var window = ui.SettingWindow;
            window.MusicToggle = SceneBuilders.Add<Toggle>(window.transform, "MusicToggle");
            window.MusicToggle.isOn = true;
            window.MusicToggle.onValueChanged.AddListener(_ => window.Music_Onclick());
            window.SoundToggle = SceneBuilders.Add<Toggle>(window.transform, "SoundToggle");
            window.SoundToggle.isOn = true;
            window.SoundToggle.onValueChanged.AddListener(_ => window.Sound_Onclick());
            window.SenseSlider = SceneBuilders.Add<Slider>(window.transform, "SenseSlider");
            window.SenseSlider.onValueChanged.AddListener(_ => window.ChangeSesitivity());
            Label(window.transform, "SETTINGS", "تنظیمات");
            Label(ui.LanguageWindow.transform, "LANGUAGE", "زبان");
            Label(ui.CreditWindow.transform, "CREDITS", "سازندگان");
            Label(ui.RateWindow.transform, "Do you like the game?", "بازی را دوست دارید؟");
        }

        /// <summary>The music player and its two tracks.</summary>
        public static void Music(MusicManager music)
        {
            music.gameObject.AddComponent<AudioSource>().loop = true;
            music.MenuMusic = new AudioClip { name = "MenuMusic" };
            music.GameMusic = new AudioClip { name = "GameMusic" };
        }
    }
}
