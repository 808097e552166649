// Stands in for the MainMenu scene file's progression parts of the home page: the achievements
// window with its grid of cards, and the achievement alert on the home page, hidden until an achievement
// is reached. The card template is Design.AchivmentCardPrefab (DesignLevels.cs).
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Launcher
{
    public static partial class SceneBuilders
    {
        static partial void HomeProgress(MUIHomePanel home)
        {
            var window = Hidden<UIAchivmentWindow>(home.transform, "AchivmentWindow");
            window.AchivmentCardPrefab = Design.AchivmentCardPrefab;
            window.ContentParent = Add<GridLayoutGroup>(window.transform, "Content").transform;
            Design.Label(window.transform, "ACHIEVEMENTS", "دستاوردها");
            home.AchvmentWindow = window;

            var alert = Hidden<Image>(home.transform, "AchivmentNotification").gameObject;
            Add<Text>(alert.transform, "Sign").text = "!";
            home.AchivmentNotification = alert;
        }
    }
}
