// Stand-in for 2D Toolkit's tk2dFont (headless; not the real thing).
using UnityEngine;

public class tk2dFont : MonoBehaviour
{
}
