// Stands in for the game's missing scene files: one builder per scene, registered with the engine
// stand-in under the names the game's Scenes enum gives. Each creates its objects and components in
// Unity's script execution order (Start runs in AddComponent order) under inactive roots, then
// activates the roots, so every object wakes before any of them starts. The values are Design's.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Launcher
{
    public static partial class SceneBuilders
    {
        public static void Register()
        {
            Engine.RegisterScene(Scenes.Login.ToString(), Login);
            Engine.RegisterScene(Scenes.MainMenu.ToString(), MainMenu);
            Engine.RegisterScene(Scenes.Game.ToString(), Game);
        }

        /// <summary>An inactive root (a scene's part, activated with the others; or the prefabs' root, never).</summary>
        internal static GameObject Root(string name, bool persistent)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            if (persistent) Object.DontDestroyOnLoad(go);
            return go;
        }

        /// <summary>A child object with one component.</summary>
        public static T Add<T>(Transform parent, string name) where T : Component
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            return go.AddComponent<T>();
        }

        /// <summary>An empty child object (a point, a holder, a layout) at a local position.</summary>
        public static Transform Child(Transform parent, string name, Vector3 localPosition = default)
        {
            var child = new GameObject(name).transform;
            child.SetParent(parent, false);
            child.localPosition = localPosition;
            return child;
        }

        /// <summary>A Text that shows a fixed text (a title, a caption, a sign).</summary>
        public static Text Caption(Transform parent, string name, string text)
        {
            var caption = Add<Text>(parent, name);
            caption.text = text;
            return caption;
        }

        /// <summary>A label in both languages: a Text that LanguageText fills with the current language's words.</summary>
        public static LanguageText Label(Transform parent, string en, string fa)
        {
            var label = Add<Text>(parent, "Label").gameObject.AddComponent<LanguageText>();
            label.EnText = en;
            label.FaText = fa;
            return label;
        }

        /// <summary>Objects that a scene file keeps inactive (closed windows, overlays): they wake with the
        /// others, so the engine wires their widgets, and are then hidden.</summary>
        static readonly List<GameObject> sHidden = new List<GameObject>();

        static GameObject Hide(GameObject go)
        {
            sHidden.Add(go);
            return go;
        }

        static T Hidden<T>(Transform parent, string name) where T : Component
        {
            var c = Add<T>(parent, name);
            Hide(c.gameObject);
            return c;
        }

        static void Activate(params GameObject[] roots)
        {
            foreach (var root in roots) root.SetActive(true);
            foreach (var go in sHidden) go.SetActive(false);
            sHidden.Clear();
        }

        /// <summary>The IDataClients in the order the save lists them; each node is named by its GameObject.</summary>
        static readonly Type[] ClientOrder =
        {
            typeof(Player), typeof(Perk), typeof(PerkSlotManager), typeof(GunManager), typeof(WidgetManager), typeof(UpgradeManger),
            typeof(TutorialManager), typeof(SpecialOfferManager), typeof(DeckManager), typeof(EnergyManager), typeof(DailyDealManager),
            typeof(AdSaveManager), typeof(AvailableLootBoxManager), typeof(AchivmentManager),
        };

        // ---------------------------------------------------------------- Login
        /// <summary>Boot: the persistent managers (GameManager last), the persistent UI, the debug panel, the loading screen.</summary>
        public static void Login()
        {
            Design.CreatePrefabs();

            // The GameManager's root keeps every manager across scene loads (its Awake calls DontDestroyOnLoad).
            var managers = Root("GameManager", true);
            var m = managers.transform;
            var dataStore = Add<DataStore>(m, "DataStore");
            Add<Player>(m, "Player");
            Design.Setting(Add<Setting>(m, "Setting"));
            Add<SoundManager>(m, "SoundManager").gameObject.AddComponent<AudioSource>();
            Design.Music(Add<MusicManager>(m, "MusicManager"));
            Add<NotificationManager>(m, "NotificationManager");
            Add<Analytics>(m, "Analytics");
            Design.Ads(Add<AdManager>(m, "AdManager"));
            Design.Markets(Add<IAPManager>(m, "IAPManager"));
            Design.Market(Add<MarketManager>(m, "MarketManager"));
            Design.Shop(Add<ShopManager>(m, "ShopManager"));
            Add<SpecialOfferManager>(m, "SpecialOfferManager");
            Design.DailyDeals(Add<DailyDealManager>(m, "DailyDealManager"));
            Design.Energy(Add<EnergyManager>(m, "EnergyManager"));
            Design.Widgets(Add<WidgetManager>(m, "WidgetManager"));
            Design.Perks(Add<PerkManager>(m, "PerkManager"));
            Design.PerkSlots(Add<PerkSlotManager>(m, "PerkSlotManager"));
            Design.Guns(Add<GunManager>(m, "GunManager"));
            Design.Upgrades(Add<UpgradeManger>(m, "UpgradeManger"));
            Design.Deck(Add<DeckManager>(m, "DeckManager"));
            Add<CardPicker>(m, "CardPicker");
            Design.LootBoxes(Add<LootBoxManager>(m, "LootBoxManager"));
            Add<AvailableLootBoxManager>(m, "AvailableLootBoxManager");
            Add<LevelUpManager>(m, "LevelUpManager");
            Design.Achievements(Add<AchivmentManager>(m, "AchivmentManager"));
            Add<AdSaveManager>(m, "AdSaveManager");
            Add<GiftManager>(m, "GiftManager");
            Add<StopwatchManager>(m, "StopwatchManager");
            Design.Resolution(Add<ResolutionManager>(m, "ResolutionManager"));
            Add<RewardShowingManager>(m, "RewardShowingManager");
            Design.Maps(Add<MapsData>(m, "MapsData"));

            // TutorialManager keeps itself (DontDestroyOnLoad(this)), so it is a root of its own; its overlay is its child.
            var tutorials = Root("TutorialManager", true);
            var tutorialManager = tutorials.AddComponent<TutorialManager>();
            tutorialManager.TutorialPrefab = Hidden<Tutorial>(tutorials.transform, "Tutorial");
            Design.Tutorials(tutorialManager);

            // The UIManager keeps itself and its canvas: windows, dialogs, alerts, the loading overlay, the log, the flying rewards.
            var uiRoot = Root("UIManager", true);
            var ui = uiRoot.AddComponent<UIManager>();
            var u = uiRoot.transform;
            ui.DialogBox = Add<UIDialogBoxManager>(u, "DialogBox");
            ui.DialogBox.DialogPrefab = Design.DialogPrefab;
            ui.LootBoxWindow = Add<UILootBoxWindow>(u, "LootBoxWindow");
            ui.LootBoxWindow.gameObject.AddComponent<CanvasGroup>();
            Design.LootBoxCards(ui.LootBoxWindow);
            ui.RateWindow = Hidden<UIRateUsWindow>(u, "RateWindow");
            ui.SettingWindow = Hidden<UISettingWindow>(u, "SettingWindow");
            Design.SettingWindow(ui.SettingWindow);
            ui.CreditWindow = Hidden<UICreditWindow>(u, "CreditWindow");
            ui.LanguageWindow = Hidden<UILanguageSelect>(u, "LanguageWindow");
            ui.PromotionWindow = Hidden<UiPromotionWindow>(u, "PromotionWindow");
            ui.EnergyWindow = Hidden<UIEnergyWindow>(u, "EnergyWindow");
            Design.WindowTitles(ui);
            Add<Alert>(u, "Alert").AlertPrefab = Design.AlertPrefab;
            var loading = Add<Loading>(u, "Loading");
            var overlay = loading.gameObject.AddComponent<CanvasGroup>();
            overlay.alpha = 0f;
            overlay.blocksRaycasts = false;
            Add<Log>(u, "Log");
            Design.Drops(Add<UIItemDropedManager>(u, "UIItemDropedManager"));

            // The debug panel keeps itself and its helper (GameStat), and hides itself in a release build.
            var debug = Root("DebugPanel", true);
            Add<GameStat>(debug.transform, "GameStat");
            DebugScene(debug.AddComponent<DebugPanel>());

            // The Login scene's own object (not kept).
            var login = Root("Login", false);
            login.AddComponent<LoginManager>();

            // Last: GameManager raises OnGameStarted inside its Start, after every subscriber's Start.
            Design.Game(managers.AddComponent<GameManager>());

            var clients = managers.GetComponentsInChildren<IDataClient>(true).Concat(tutorials.GetComponentsInChildren<IDataClient>(true))
                .OrderBy(c => Array.FindIndex(ClientOrder, t => t.IsInstanceOfType(c)) is int i && i >= 0 ? i : ClientOrder.Length);
            dataStore.Nodes = clients.Select(c => new DataClientInfo { GameObject = ((Component)c).gameObject }).ToArray();
            var twice = dataStore.Nodes.GroupBy(n => n.GameObject.name).FirstOrDefault(g => g.Count() > 1);
            if (twice != null) throw new InvalidOperationException("Two data clients are named " + twice.Key);

            Activate(managers, tutorials, uiRoot, debug, login);
            loading.ConectingLayout.SetActive(false);
            loading.LoadingLayout.SetActive(false);
        }

        /// <summary>The debug panel's widgets (DebugScene.cs).</summary>
        static partial void DebugScene(DebugPanel panel);

        // ---------------------------------------------------------------- MainMenu
        /// <summary>The menu: MainMenuManger first (CurrentStage is set in its Start), then the menu UI and its five panels.</summary>
        public static void MainMenu()
        {
            var root = Root("MainMenu", false);
            Add<MainMenuManger>(root.transform, "MainMenuManger");
            var menu = Add<MUIManager>(root.transform, "MUIManager");
            var panels = Child(menu.transform, "Panels");
            menu.PanelsParrent = panels.gameObject;
            var shop = Add<MUIShopWindow>(panels, "Shop");
            var gadgets = Add<MUICardWindow>(panels, "Gadgets");
            var home = Add<MUIHomePanel>(panels, "Home");
            var guns = Add<MUIGunPanel>(panels, "Guns");
            var perks = Add<MUIPerkWindow>(panels, "Perks");
            menu.MUIPanels = new MUIPanel[] { shop, gadgets, home, guns, perks };
            MenuUI(menu);
            ShopPanel(shop);
            HomeShop(home);
            GadgetsPanel(gadgets);
            GunsPanel(guns);
            PerksPanel(perks);
            HomeProgress(home);
            Activate(root);
        }

        /// <summary>The menu camera and MUIManager's own widgets: counters, bars, play button, windows, footer (MenuScene.cs).</summary>
        static partial void MenuUI(MUIManager menu);
        /// <summary>The shop panel's sections and window (ShopScene.cs).</summary>
        static partial void ShopPanel(MUIShopWindow shop);
        /// <summary>The home panel's shop parts: promotion banner, offline gold, gifts (ShopScene.cs).</summary>
        static partial void HomeShop(MUIHomePanel home);
        /// <summary>The progression pages (ProgressionScene.cs).</summary>
        static partial void GadgetsPanel(MUICardWindow gadgets);
        static partial void GunsPanel(MUIGunPanel guns);
        static partial void PerksPanel(MUIPerkWindow perks);
        /// <summary>The home panel's progression parts: the achievements window and alert (HomeProgressScene.cs).</summary>
        static partial void HomeProgress(MUIHomePanel home);
    }
}
