// Stand-in for 2D Toolkit's tk2dUILayout (headless; not the real thing).
using UnityEngine;

public class tk2dUILayout : MonoBehaviour
{
    public void SetBounds(Vector3 pMin, Vector3 pMax)
    {
    }
}
