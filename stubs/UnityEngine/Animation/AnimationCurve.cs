// Stand-in for the Unity engine's AnimationCurve and Keyframe: keys sorted by time, evaluated with cubic
// Hermite interpolation between neighbouring keys from their tangents, clamped outside the keys' range.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public class AnimationCurve
    {
        private Keyframe[] _keys = new Keyframe[0];

        public AnimationCurve() { }

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public Keyframe[] keys
        {
            get { return (Keyframe[])_keys.Clone(); }
            set
            {
                var sorted = new List<Keyframe>(value ?? new Keyframe[0]);
                // A stable sort: keys of the same time keep their order.
                for (int i = 1; i < sorted.Count; i++)
                {
                    var k = sorted[i];
                    int j = i - 1;
                    for (; j >= 0 && sorted[j].time > k.time; j--) sorted[j + 1] = sorted[j];
                    sorted[j + 1] = k;
                }
                _keys = sorted.ToArray();
            }
        }

        public int length { get { return _keys.Length; } }

        public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }

        public int AddKey(Keyframe key)
        {
            foreach (var k in _keys)
                if (k.time == key.time) return -1;
            var list = new List<Keyframe>(_keys) { key };
            keys = list.ToArray();
            return Array.FindIndex(_keys, k => k.time == key.time);
        }

        public float Evaluate(float time)
        {
            int n = _keys.Length;
            if (n == 0) return 0f;
            if (n == 1 || time <= _keys[0].time) return _keys[0].value;
            if (time >= _keys[n - 1].time) return _keys[n - 1].value;
            int i = 0;
            while (time > _keys[i + 1].time) i++;
            var a = _keys[i];
            var b = _keys[i + 1];
            float dt = b.time - a.time;
            if (dt <= 0f) return b.value;
            if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
            float s = (time - a.time) / dt;
            float s2 = s * s;
            float s3 = s2 * s;
            float h00 = 2f * s3 - 3f * s2 + 1f;
            float h10 = s3 - 2f * s2 + s;
            float h01 = -2f * s3 + 3f * s2;
            float h11 = s3 - s2;
            // The stub's keys carry no weights, so every segment is unweighted; Unity's Keyframe
            // also has in and out weights and a weighted mode that bend the segment.
            return h00 * a.value + h10 * dt * a.outTangent + h01 * b.value + h11 * dt * b.inTangent;
        }
    }

    public struct Keyframe
    {
        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }

        public float time { get; set; }

        public float value { get; set; }

        public float inTangent { get; set; }

        public float outTangent { get; set; }
    }
}
