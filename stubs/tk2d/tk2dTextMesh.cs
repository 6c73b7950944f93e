// Stand-in for 2D Toolkit's tk2dTextMesh (headless; not the real thing).
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text { get; set; } = string.Empty;

    public Color color { get; set; } = Color.white;

    public Color color2 { get; set; } = Color.white;

    public Vector3 scale { get; set; } = Vector3.one;

    public int maxChars { get; set; }

    public void Commit()
    {
    }
}
