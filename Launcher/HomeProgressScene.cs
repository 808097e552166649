// Stands in for the MainMenu scene file's progression parts of the home page: the achievements
// window with its grid of cards, and the achievement alert on the home page, hidden until an achievement
// is reached. The card template is Design.AchivmentCard.

namespace Launcher
{
    public static partial class SceneBuilders
    {
        static partial void HomeProgress(MUIHomePanel home)
        {
            var window = Hidden<UIAchivmentWindow>(home.transform, "AchivmentWindow");
            window.AchivmentCardPrefab = Design.AchivmentCard;
            window.ContentParent = Grid(window.transform, "Content");
            Label(window.transform, "ACHIEVEMENTS", "دستاوردها");
            home.AchvmentWindow = window;

            home.AchivmentNotification = Hide(Child(home.transform, "AchivmentNotification").gameObject);
            Caption(home.AchivmentNotification.transform, "Sign", "!");
        }
    }
}
