// Stand-in for 2D Toolkit's tk2dUIScrollableArea (headless; not the real thing).
using UnityEngine;

public class tk2dUIScrollableArea : MonoBehaviour
{
    public float ContentLength { get; set; }

    public float VisibleAreaLength { get; set; }
}
