/*
 * Shows the static long-shot score once, at Start.
 */
using UnityEngine;

public class ComboLongshotGetScore : MonoBehaviour {
    public tk2dTextMesh Text;

    private void Start() {
        Text.text = string.Empty + ComboLongshot.ComboLongshotPoints;
    }
}
