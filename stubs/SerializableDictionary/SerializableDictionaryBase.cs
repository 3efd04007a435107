// Stand-in for RotaryHeart's serializable dictionary: a Dictionary that the engine can serialize. The
// game's files name the namespace and use nothing of it, so this is all there is of it.
using System;
using System.Collections.Generic;

namespace RotaryHeart.Lib.SerializableDictionary
{
    [Serializable]
    public class SerializableDictionaryBase<TKey, TValue> : Dictionary<TKey, TValue>
    {
    }
}
