// Stand-in for UniRx's Unit, the value of an event that carries none. The game's files name the UniRx
// namespace and use nothing of it, so this is all there is of it.
using System;

namespace UniRx
{
    [Serializable]
    public struct Unit : IEquatable<Unit>
    {
        public static Unit Default { get { return default(Unit); } }

        public bool Equals(Unit other) { return true; }

        public override bool Equals(object obj) { return obj is Unit; }

        public override int GetHashCode() { return 0; }

        public override string ToString() { return "()"; }
    }
}
