// Part of the Unity engine stand-in: passes work from background threads (web requests, sockets, the
// store) to the main thread. EngineHost.Frame pumps it once a frame, so every callback is raised during
// a frame, as the engine raises its own.
using System;
using System.Collections.Concurrent;

namespace UnityEngine.Networking
{
    internal static class MainThread
    {
        private static readonly ConcurrentQueue<Action> Queue = new ConcurrentQueue<Action>();

        internal static void Post(Action action) { Queue.Enqueue(action); }

        internal static void Clear() { Queue.Clear(); }

        // Runs what was posted before this frame's pump began; work posted meanwhile waits a frame.
        internal static void Pump()
        {
            int count = Queue.Count;
            Action action;
            for (int i = 0; i < count && Queue.TryDequeue(out action); i++)
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
