/*
 * Holds the explosion clip BombPowerUp plays when configured.
 */
using UnityEngine;

public class BombPowerupConfig : MonoBehaviour
{
    public AudioClip explosionSound;
}
