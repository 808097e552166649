// The debug panel's part of the Login scene (a development build shows it; a release build hides it in its
// own Awake): the closed button window with the widget dropdown and the stage number, the open button, the
// frame-time text. GameStat's texts are the engine's placeholders.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Launcher
{
    public static partial class SceneBuilders
    {
        static partial void DebugScene(DebugPanel panel)
        {
            var p = panel.transform;
            panel.DebugButton = Add<Button>(p, "DebugButton").gameObject;
            var window = new GameObject("ButtonWindow");
            window.transform.SetParent(p, false);
            sHidden.Add(window);
            panel.ButtonWindow = window;
            panel.FpsText = Add<Text>(p, "FpsText");
            panel.StageNumber = Add<Text>(window.transform, "StageNumber");
            // The dropdown's On Value Changed calls ValueChange, as the scene wired it.
            panel.WidgetDropDone = Add<Dropdown>(window.transform, "WidgetDropDone");
            panel.WidgetDropDone.onValueChanged.AddListener(_ => panel.ValueChange());
        }
    }
}
