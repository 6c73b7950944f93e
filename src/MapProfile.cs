/*
 * Holds inspector references to a map profile's image and box objects.
 */
using UnityEngine;

public class MapProfile : MonoBehaviour {

    public GameObject ProfileImage;
    public GameObject MapProfileBox;
}
