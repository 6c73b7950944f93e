/*
 * Holds the sprite and shot sound BoomerangPowerUp puts on the cannon.
 */
using UnityEngine;

public class BoomerangGraphic : MonoBehaviour {
	public Sprite sprite;
	public AudioClip boomerangShot;
}
