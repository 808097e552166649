// Stand-in for the Java class com.unity3d.player.UnityPlayer, reached through the engine
// stand-in's AndroidJavaClass: its static currentActivity (the game's only use of it).

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        /// <summary>The game's Android activity; the game calls nothing on it, only passes it on.</summary>
        public static object currentActivity = new object();
    }
}
