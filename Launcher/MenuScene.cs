// Stands in for the MainMenu scene file's own part: the menu camera and background holder of
// MainMenuManger, and MUIManager's widgets: counters, level and energy bars, the loot-box claim button,
// the big-reward overlay, the perk-info and back-reward windows, the play button and the five footer
// tabs with their badges. The design values are in DesignMenu.cs.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Launcher
{
    public static partial class SceneBuilders
    {
        static partial void MenuUI(MUIManager menu)
        {
            var root = menu.transform.parent;
            var manager = root.GetComponentInChildren<MainMenuManger>(true);
            var camera = Add<Camera>(root, "Main Camera");
            camera.gameObject.tag = "MainCamera";
            manager.CameraAnimator = camera.gameObject.AddComponent<Animator>();
            manager.BackTransform = Child(root, "Back");

            var m = menu.transform;
            // The strip holds the five pages side by side, one screen wide each.
            menu.PanelsParrent.GetComponent<RectTransform>().sizeDelta = new Vector2(5 * Screen.width, Screen.height);

            menu.CoinCounter = Add<UICurrencyCounter>(m, "CoinCounter");
            menu.CoinCounter.type = CurrencyType.Coin;
            menu.GemCounter = Add<UICurrencyCounter>(m, "GemCounter");
            menu.GemCounter.type = CurrencyType.Gem;
            menu.LevelBar = Add<MUILevelBar>(m, "LevelBar");
            menu.EnergyBar = Add<UIEnergyBar>(m, "EnergyBar");
            Design.LootBoxButton(Add<MUILootBoxReward>(m, "LootBoxReward"));
            menu.PlayButton = Add<Button>(m, "PlayButton");
            Label(menu.PlayButton.transform, "PLAY", "شروع");

            // Windows and overlays over the pages.
            menu.UpgradeInfo = Hidden<MUIPerkInfo>(m, "PerkInfo");
            Design.PerkInfo(menu.UpgradeInfo);
            menu.BackReward = Hidden<MUIBackReward>(m, "BackReward");
            Design.BackReward(menu.BackReward);
            menu.BigReward = Add<UIBigReward>(m, "BigReward");
            menu.BigReward.gameObject.AddComponent<CanvasGroup>().alpha = 0f;
            Design.BigReward(menu.BigReward);

            // The footer: one tab per page, in Panels order (ChanagePanel indexes Toggles by the page).
            var footer = Child(m, "Footer");
            menu.Toggles = Array.ConvertAll((Panels[])Enum.GetValues(typeof(Panels)), panel =>
            {
                var tab = Add<MUIFooterButton>(footer, panel.ToString());
                tab.gameObject.AddComponent<Animator>();
                tab.panelsType = panel;
                tab.Notification = Add<UINotification>(tab.transform, "Badge");
                tab.Notification.gameObject.AddComponent<Image>();
                tab.Notification.Signs = Design.BadgeSigns;
                Caption(tab.Notification.transform, "Sign", "!");
                var (en, fa) = Design.FooterLabels[(int)panel];
                Label(tab.transform, en, fa);
                return tab;
            });
        }
    }
}
