// Stand-in for the Unity engine's playable graphs (UnityEngine.Playables) and the animation playables
// that feed an Animator from a clip (UnityEngine.Animations): a graph keeps whether it plays and its
// update mode until it is destroyed, an output binds the graph to its Animator; nothing is played.
namespace UnityEngine.Playables
{
    public struct PlayableGraph
    {
        internal sealed class State
        {
            internal bool playing;
            internal bool destroyed;
            internal DirectorUpdateMode updateMode = DirectorUpdateMode.GameTime;
        }

        internal State state;

        public static PlayableGraph Create() { return new PlayableGraph { state = new State() }; }

        public bool IsValid() { return state != null && !state.destroyed; }

        public void SetTimeUpdateMode(DirectorUpdateMode value)
        {
            if (IsValid()) state.updateMode = value;
        }

        public void Play()
        {
            if (IsValid()) state.playing = true;
        }

        public void Stop()
        {
            if (IsValid()) state.playing = false;
        }

        public void Destroy()
        {
            if (IsValid()) state.destroyed = true;
        }
    }

    public enum DirectorUpdateMode
    {
        DSPClock = 0,
        GameTime = 1,
        UnscaledGameTime = 2,
        Manual = 3
    }
}

namespace UnityEngine.Animations
{
    using UnityEngine.Playables;

    public struct AnimationPlayableOutput
    {
        public static AnimationPlayableOutput Create(PlayableGraph graph, string name, Animator target)
        {
            if (target != null) target.graph = graph;
            return new AnimationPlayableOutput();
        }

        public void SetSourcePlayable(AnimationClipPlayable playable) { }
    }

    public struct AnimationClipPlayable
    {
        public static AnimationClipPlayable Create(PlayableGraph graph, AnimationClip clip) { return new AnimationClipPlayable(); }
    }
}
