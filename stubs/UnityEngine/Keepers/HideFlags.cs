// Stand-in for Unity's UnityEngine.HideFlags (headless; not the real engine).
using System;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags
    {
        None = 0
    }
}
