// Stand-in for the Unity engine's PlayableAsset and the Timeline package's TimelineAsset: assets with a
// duration (none, as no timeline is written); nothing is played.
namespace UnityEngine.Playables
{
    public abstract class PlayableAsset : ScriptableObject
    {
        public virtual double duration { get { return 0d; } }
    }
}

namespace UnityEngine.Timeline
{
    public class TimelineAsset : UnityEngine.Playables.PlayableAsset
    {
    }
}
