// Stand-in for Unity's UnityEngine.LayerMask (headless; not the real engine).
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 },
            { "TransparentFX", 1 },
            { "Ignore Raycast", 2 },
            { "Water", 4 },
            { "UI", 5 }
        };

        public static int NameToLayer(string layerName)
        {
            if (layerName == null)
            {
                return -1;
            }
            lock (layers)
            {
                if (!layers.TryGetValue(layerName, out int layer))
                {
                    layer = 8 + layers.Count - 5;
                    if (layer > 31)
                    {
                        return -1;
                    }
                    layers[layerName] = layer;
                }
                return layer;
            }
        }
    }
}
