// Stand-in for the Unity engine's Caching (the asset bundle cache): there is no cache to prepare, so it
// is ready at once.
namespace UnityEngine
{
    public static class Caching
    {
        public static bool ready { get { return true; } }
    }
}
