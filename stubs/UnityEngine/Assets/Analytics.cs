// Stand-in for the Unity engine's UnityEngine.Analytics namespace: the game imports it and calls nothing
// of it, so the namespace holds only this empty marker.
namespace UnityEngine.Analytics
{
    internal static class AnalyticsNamespace
    {
    }
}
