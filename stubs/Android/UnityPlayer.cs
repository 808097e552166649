// Stand-in for the Java class com.unity3d.player.UnityPlayer, reached through the engine
// stand-in's AndroidJavaClass: its static currentActivity (the game's only use of it).
using System;

namespace com.unity3d.player
{
    /// <summary>Stands in for the game's Android activity; it has no members the game calls.</summary>
    public class UnityPlayerActivity
    {
    }

    public class UnityPlayer
    {
        public static object currentActivity = new UnityPlayerActivity();
    }
}
