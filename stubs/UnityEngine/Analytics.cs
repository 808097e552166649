// Stand-in for the Unity engine: UnityEngine.Analytics. The game imports the namespace but calls its
// own Analytics class, so only the namespace is needed (one type of Unity's to hold it).
namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }
}
