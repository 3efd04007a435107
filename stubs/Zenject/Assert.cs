// Stand-in for ModestTree's Assert (shipped with Zenject): the game's files name the namespace and call
// nothing of it, so this is the one check it holds.
using System;

namespace ModestTree
{
    public static class Assert
    {
        public static void That(bool condition, string message = "Assert hit!")
        {
            if (!condition) throw new Exception(message);
        }
    }
}
