/*
 * Activates the bunny drum with a hit count from settings (default 3); a non-numeric setting makes
 * int.Parse throw.
 */
using UnityEngine;

public class DrumPowerUp : PowerUpBase {

	public override void ApplyPowerUp()
	{
		base.ApplyPowerUp ();
		int hits = int.Parse(SettingsData.GetDefault("powerup_drum_hit_count", "3"));
		DrumPowerUpManager.SetPowerUp(hits, PowerUpType.BunnyDrum, this);
		SetActive(true);
	}

	protected override void SetPowerupTrajectory() {
	}
}
