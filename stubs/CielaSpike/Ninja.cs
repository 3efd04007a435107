// Stand-in for CielaSpike's Thread Ninja: a coroutine started with StartCoroutineAsync may yield
// Ninja.JumpBack to go to a background thread and Ninja.JumpToUnity to come back. Here the whole
// coroutine runs on the main thread and the two jumps are passed over.
using System.Collections;
using UnityEngine;

namespace CielaSpike
{
    public static class Ninja
    {
        public static readonly object JumpToUnity = new object();
        public static readonly object JumpBack = new object();

        public static Coroutine StartCoroutineAsync(this MonoBehaviour behaviour, IEnumerator routine)
        {
            return behaviour.StartCoroutine(SkipJumps(routine));
        }

        private static IEnumerator SkipJumps(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
                var y = routine.Current;
                if (y == JumpToUnity || y == JumpBack) continue;
                yield return y;
            }
        }
    }
}
