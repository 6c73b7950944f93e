/*
 * Plays its sound effect each time the object is enabled.
 */
using UnityEngine;

public class PowerUpAnim : MonoBehaviour 
{
    public AudioClip SoundEffect;

    void OnEnable()
    {
        GameManager.Instance.PlayFx(SoundEffect);
    }
}
