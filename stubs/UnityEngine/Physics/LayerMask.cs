// Stand-in for the Unity engine's LayerMask: a bit mask of layers, with the project's layer names from a
// small fixed table (the engine's built-in layers and the game's Character layer).
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly Dictionary<int, string> Layers = new Dictionary<int, string>
        {
            { 0, "Default" },
            { 1, "TransparentFX" },
            { 2, "Ignore Raycast" },
            { 4, "Water" },
            { 5, "UI" },
            { 8, "Character" }
        };

        public int value { get; set; }

        public static implicit operator int(LayerMask mask) { return mask.value; }

        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

        public static int NameToLayer(string layerName)
        {
            foreach (var l in Layers)
                if (l.Value == layerName) return l.Key;
            return -1;
        }

        public static string LayerToName(int layer)
        {
            string name;
            return Layers.TryGetValue(layer, out name) ? name : "";
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer >= 0) mask |= 1 << layer;
            }
            return mask;
        }
    }
}
