// Stand-in for 2D Toolkit's tk2dSprite (headless; not the real thing).
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public int SortingOrder { get; set; }
}
