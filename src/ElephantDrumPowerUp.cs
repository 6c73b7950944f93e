/*
 * Same as the bunny drum but requests the elephant sprite and reads its own hit-count setting,
 * default 3.
 */
using UnityEngine;

public class ElephantDrumPowerUp : PowerUpBase {

	public override void ApplyPowerUp()
	{
		base.ApplyPowerUp ();
		int hits = int.Parse(SettingsData.GetDefault("powerup_elephant_drum_hit_count", "3"));
		DrumPowerUpManager.SetPowerUp(hits, PowerUpType.ElephantDrum, this);
		SetActive(true);
	}

	protected override void SetPowerupTrajectory() {
	}
}
