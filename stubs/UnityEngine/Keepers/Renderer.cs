// Stand-in for Unity's UnityEngine.Renderer (headless; not the real engine).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        static readonly List<string> sortingLayers = new List<string> { "Default" };

        public bool enabled { get; set; } = true;

        public int sortingLayerID { get; set; }

        public int sortingOrder { get; set; }

        public string sortingLayerName
        {
            get
            {
                lock (sortingLayers)
                {
                    return sortingLayerID >= 0 && sortingLayerID < sortingLayers.Count ? sortingLayers[sortingLayerID] : string.Empty;
                }
            }
            set
            {
                lock (sortingLayers)
                {
                    int id = sortingLayers.IndexOf(value ?? "Default");
                    if (id < 0)
                    {
                        id = sortingLayers.Count;
                        sortingLayers.Add(value);
                    }
                    sortingLayerID = id;
                }
            }
        }
    }
}
