/*
 * Keeps several text meshes, such as a label and its shadow, showing one string.
 */
using UnityEngine;

public class ShadowTextModifier : MonoBehaviour
{
    public tk2dTextMesh[] TextMeshes;

    public string Text
    {
        get
        {
            // Reads only the first mesh; an empty array throws here.
            return TextMeshes[0].text;
        }
        set
        {
            foreach (var item in TextMeshes)
            {
                item.text = value;
            }
        }
    }
}
