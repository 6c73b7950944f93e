/*
 * Holds the bomb clip BombPowerUp fetches from the object tagged LevelAssets.
 */
using UnityEngine;

public class PowerUpAssets : MonoBehaviour 
{
    public AudioClip BombFx;
}
