using UnityEngine;

/// <summary>
/// Scene holder for the cannon tip sprite that BlueLaserPowerUp shows while active.
/// </summary>
public class BlueLaserConfig : MonoBehaviour
{
	public Sprite CannonTipSprite;
}
