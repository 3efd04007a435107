// Stand-in for the Spine runtime's skeleton data, animations and animation state: the data finds an
// animation by name (with no exported skeleton at hand each named animation lasts a default second), and
// the state keeps the animation set on each track and its time, advanced by its skeleton component.
using System.Collections.Generic;

namespace Spine
{
    public class Animation
    {
        internal const float DefaultDuration = 1f;

        public float duration;

        public Animation(string name, float duration)
        {
            Name = name;
            this.duration = duration;
        }

        public string Name { get; private set; }

        public float Duration
        {
            get { return duration; }
            set { duration = value; }
        }
    }

    public class SkeletonData
    {
        private readonly Dictionary<string, Animation> _animations = new Dictionary<string, Animation>();

        public Animation FindAnimation(string animationName)
        {
            if (string.IsNullOrEmpty(animationName)) return null;
            Animation a;
            if (!_animations.TryGetValue(animationName, out a))
            {
                a = new Animation(animationName, Animation.DefaultDuration);
                _animations[animationName] = a;
            }
            return a;
        }
    }

    public class TrackEntry
    {
        internal TrackEntry(int trackIndex, Animation animation, bool loop)
        {
            TrackIndex = trackIndex;
            Animation = animation;
            Loop = loop;
        }

        public int TrackIndex { get; private set; }

        public Animation Animation { get; private set; }

        public bool Loop { get; set; }

        public float TrackTime { get; set; }
    }

    public class AnimationState
    {
        private readonly SkeletonData _data;
        private readonly Dictionary<int, TrackEntry> _tracks = new Dictionary<int, TrackEntry>();

        public AnimationState(SkeletonData data)
        {
            _data = data;
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var animation = _data.FindAnimation(animationName);
            if (animation == null) throw new System.ArgumentException("Animation not found: " + animationName, "animationName");
            var entry = new TrackEntry(trackIndex, animation, loop);
            _tracks[trackIndex] = entry;
            return entry;
        }

        public void Update(float delta)
        {
            foreach (var entry in _tracks.Values) entry.TrackTime += delta;
        }
    }
}
