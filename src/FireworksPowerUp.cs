/*
 * Adds one pending turn to the fireworks applier on the configuration object, then activates that
 * object.
 */
using UnityEngine;

public class FireworksPowerUp : PowerUpBase
{
	public override void ApplyPowerUp()
	{
		PowerUp.ConfigurationGameObject.GetComponent<FireworksPowerupApplier>().AddTurn();
		PowerUp.ConfigurationGameObject.SetActive(true);
	}
}
