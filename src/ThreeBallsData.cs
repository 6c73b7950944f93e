/*
 * Holds a single assignable audio clip, Created, for other components to play.
 */
using UnityEngine;

public class ThreeBallsData : MonoBehaviour 
{
    public AudioClip Created;
}
