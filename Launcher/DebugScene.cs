// The debug panel's part of the Login scene (a development build shows it; a release build hides it in its
// own Awake): the closed button window with the widget dropdown and the stage number, the open button, the
// frame-time text. GameStat's texts are the engine's placeholders.
using UnityEngine.UI;

namespace Launcher
{
    public static partial class SceneBuilders
    {
        static partial void DebugScene(DebugPanel panel)
        {
            var p = panel.transform;
            panel.DebugButton = Add<Button>(p, "DebugButton").gameObject;
            var window = Child(p, "ButtonWindow");
            panel.ButtonWindow = Hide(window.gameObject);
            panel.FpsText = Add<Text>(p, "FpsText");
            panel.StageNumber = Add<Text>(window, "StageNumber");
            // The dropdown's On Value Changed calls ValueChange, as the scene wired it.
            panel.WidgetDropDone = Add<Dropdown>(window, "WidgetDropDone");
            panel.WidgetDropDone.onValueChanged.AddListener(_ => panel.ValueChange());
        }
    }
}
