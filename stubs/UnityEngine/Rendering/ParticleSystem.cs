// Stand-in for the Unity engine's ParticleSystem: it keeps its settings (main and emission modules, start
// colour) and whether it plays, and draws no particles. Playing stops by itself after main.duration of
// game time unless the system loops; Play and Stop reach the child systems too, as the engine's do.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        private float _duration = 5f;
        private bool _loop = true;
        private bool _playing;
        private float _started;
        private readonly List<Burst> _bursts = new List<Burst>();

        public Color startColor { get; set; } = Color.white;

        public MainModule main { get { return new MainModule(this); } }

        public EmissionModule emission { get { return new EmissionModule(this); } }

        public bool isPlaying { get { return _playing && (_loop || Time.time - _started < _duration); } }

        public bool isStopped { get { return !isPlaying; } }

        public void Play()
        {
            foreach (var p in GetComponentsInChildren<ParticleSystem>(true))
            {
                if (p.isPlaying) continue;
                p._playing = true;
                p._started = Time.time;
            }
        }

        public void Stop()
        {
            foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) p._playing = false;
        }

        public void Clear() { }

        public void Emit(EmitParams emitParams, int count) { }

        public struct MainModule
        {
            private readonly ParticleSystem _system;

            internal MainModule(ParticleSystem system) { _system = system; }

            public float duration { get { return _system._duration; } set { _system._duration = value; } }

            public bool loop { get { return _system._loop; } set { _system._loop = value; } }
        }

        public struct EmissionModule
        {
            private readonly ParticleSystem _system;

            internal EmissionModule(ParticleSystem system) { _system = system; }

            public int burstCount { get { return _system._bursts.Count; } }

            public Burst GetBurst(int index) { return _system._bursts[index]; }
        }

        public struct Burst
        {
            public short minCount { get; set; }

            public short maxCount { get; set; }
        }

        public struct EmitParams
        {
            public Vector3 position { get; set; }

            public Color32 startColor { get; set; }
        }
    }
}
