// The main menu's design data: the card, button and slot templates its pages instantiate, the footer labels
// and badge signs, the inner layout of the menu's widgets and windows, the settings window's widgets wired
// to its handlers as the scene did, and the menu and battle music.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Launcher.SceneBuilders;

namespace Launcher
{
    public static partial class Design
    {
        public static MUIShopCard ShopCard;
        public static MUIFreeGift FreeGiftCard;
        public static MUIDailyOfferCard DailyOfferCard;
        public static UIAchivmentCard AchivmentCard;
        public static MUIGunCard GunCard;
        public static MUIPerkButton PerkButton;
        public static MUIWidgetCard WidgetCard;
        public static MUIDeckSlot DeckSlot;

        /// <summary>The templates the menu's pages instantiate (the menu is built again after each battle; these once per boot).</summary>
        static void MenuPrefabs()
        {
            // The shop card's count row holds its number (RefreshContenData reads the Text under it).
            ShopCard = Add<MUIShopCard>(Prefabs, "MUIShopCard");
            ShopCard.CardAmount = Child(ShopCard.transform, "CardAmount").gameObject;
            Add<Text>(ShopCard.CardAmount.transform, "Count");
            FreeGiftCard = Add<MUIFreeGift>(Prefabs, "MUIFreeGift");
            DailyOfferCard = Add<MUIDailyOfferCard>(Prefabs, "MUIDailyOfferCard");

            // The achievement card: its three stars, a claim button and the completed mark, each with its label.
            AchivmentCard = Add<UIAchivmentCard>(Prefabs, "UIAchivmentCard");
            AchivmentCard.Stars = Enumerable.Range(1, 3).Select(i => Child(AchivmentCard.transform, "Star" + i).gameObject).ToArray();
            AchivmentCard.ClaimButton = Add<Button>(AchivmentCard.transform, "ClaimButton").gameObject;
            Label(AchivmentCard.ClaimButton.transform, "CLAIM", "دریافت");
            AchivmentCard.CompleteLayout = Child(AchivmentCard.transform, "CompleteLayout").gameObject;
            Label(AchivmentCard.CompleteLayout.transform, "COMPLETED", "تکمیل شد");

            GunCard = Add<MUIGunCard>(Prefabs, "GunCard");
            GunCard.gameObject.AddComponent<Animator>();
            PerkButton = Add<MUIPerkButton>(Prefabs, "PerkButton");
            PerkButton.gameObject.AddComponent<Animator>();
            WidgetCard = Add<MUIWidgetCard>(Prefabs, "WidgetCard");

            // The deck slot's lock shows the stage that opens the slot, and the gem price while it can be bought.
            DeckSlot = Add<MUIDeckSlot>(Prefabs, "DeckSlot");
            DeckSlot.LockOverlay = Child(DeckSlot.transform, "LockOverlay").gameObject;
            DeckSlot.StageText = Add<Text>(DeckSlot.LockOverlay.transform, "StageText");
            DeckSlot.BuyLayout = Child(DeckSlot.LockOverlay.transform, "BuyLayout").gameObject;
            DeckSlot.GemText = Add<Text>(DeckSlot.BuyLayout.transform, "GemText");
        }

        /// <summary>The footer tabs' labels, in Panels order.</summary>
        public static readonly (string en, string fa)[] FooterLabels =
        {
            ("SHOP", "فروشگاه"), ("GADGETS", "ابزارها"), ("HOME", "خانه"), ("GUNS", "سلاح ها"), ("PERKS", "قدرت ها"),
        };

        /// <summary>One badge sign per NotificationType, in its order (UINotification indexes them by the type).</summary>
        public static Sprite[] BadgeSigns => Enum.GetNames(typeof(NotificationType)).Select(n => new Sprite { name = n + "Sign" }).ToArray();

        /// <summary>
        /// The loot-box window's card slots: the window shows the i-th card drawn in Cards[i], and a box holds at
        /// most as many cards as kinds (NumberOfType, five for the Legendry box; at least the two a box always has).
        /// </summary>
        public static void LootBoxCards(UILootBoxWindow window)
        {
            window.Cards = Enumerable.Range(1, 5).Select(i => Add<UILootBoxCard>(window.transform, "Card" + i)).ToArray();
            window.TapText = Child(window.transform, "TapText").gameObject;
            Label(window.TapText.transform, "TAP TO CONTINUE", "برای ادامه لمس کنید");
        }

        /// <summary>
        /// The settings window: its quality labels (High, Medium, low: GraphicQuality order), and its toggles and
        /// slider, each wired to its handler as the scene's events were (a touch on a toggle or the slider changes
        /// the value, which calls the handler).
        /// </summary>
        public static void SettingWindow(UISettingWindow window)
        {
            window.QualityText = new[] { "HIGH", "MEDIUM", "LOW" }.Select(q => Caption(window.transform, q, q)).ToArray();
            window.SelectedColor = Color.yellow;
            window.MusicToggle = Add<Toggle>(window.transform, "MusicToggle");
            window.MusicToggle.isOn = true;
            window.MusicToggle.onValueChanged.AddListener(_ => window.Music_Onclick());
            window.SoundToggle = Add<Toggle>(window.transform, "SoundToggle");
            window.SoundToggle.isOn = true;
            window.SoundToggle.onValueChanged.AddListener(_ => window.Sound_Onclick());
            window.SenseSlider = Add<Slider>(window.transform, "SenseSlider");
            window.SenseSlider.onValueChanged.AddListener(_ => window.ChangeSesitivity());
            Label(window.transform, "SETTINGS", "تنظیمات");
        }

        /// <summary>The other windows' titles.</summary>
        public static void WindowTitles(UIManager ui)
        {
            Label(ui.LanguageWindow.transform, "LANGUAGE", "زبان");
            Label(ui.CreditWindow.transform, "CREDITS", "سازندگان");
            Label(ui.RateWindow.transform, "Do you like the game?", "بازی را دوست دارید؟");
        }

        /// <summary>The loot-box claim button: the next box's icon on it, the count in a badge beside it.</summary>
        public static void LootBoxButton(MUILootBoxReward button)
        {
            button.ClaimButton = Add<Button>(button.transform, "ClaimButton").gameObject;
            button.LastUnclaimedChest = Add<Image>(button.ClaimButton.transform, "LastUnclaimedChest");
            button.UnClaimedNumberField = Child(button.transform, "UnClaimedNumberField").gameObject;
            button.UnClaimedNumberText = Add<Text>(button.UnClaimedNumberField.transform, "UnClaimedNumberText");
        }

        /// <summary>The reward overlay: the amount inside its count layout (hidden for a level-up box).</summary>
        public static void BigReward(UIBigReward reward)
        {
            reward.CountLayout = Child(reward.transform, "CountLayout").gameObject;
            reward.AmountText = Add<Text>(reward.CountLayout.transform, "AmountText");
        }

        /// <summary>The welcome-back window's words in both languages (it shows the current language's).</summary>
        public static void BackReward(MUIBackReward window)
        {
            window.EnDescrition = Caption(window.transform, "EnDescrition", "Welcome back, commander! A gift for your return.");
            window.FaDescrition = Caption(window.transform, "FaDescrition", "خوش برگشتی فرمانده! هدیه ای برای بازگشت تو.");
        }

        /// <summary>The perk info window: one icon and one energy label.</summary>
        public static void PerkInfo(MUIPerkInfo info)
        {
            info.Icons = new[] { Add<Image>(info.transform, "Icon") };
            info.EnergyText = new[] { Add<Text>(info.transform, "Energy") };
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
