/*
 * Reads the bumper-wall hit count from settings (default 8) and has the configured WallContainer
 * build walls with it. The power-up stays active until the container's finished callback. Nothing
 * happens without a WallContainer.
 */
using UnityEngine;

public class BumperWallPowerUp : PowerUpBase {

	WallContainer ingameObject;

	public override void ApplyPowerUp() {
		ingameObject = PowerUp.ConfigurationGameObject.GetComponent<WallContainer>();
		if (!ingameObject)
			return;

		int PowerupHits = int.Parse(SettingsData.GetDefault("powerup_bumper_wall_hit_count", "8"));

		SetActive(true);
		ingameObject.CreateWalls(PowerupHits);
		ingameObject.PowerupFinished = deactivatePowerup;
	}
	
	void deactivatePowerup()
	{
		SetActive(false);
	}
}
