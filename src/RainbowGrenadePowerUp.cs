using UnityEngine;

public class RainbowGrenadePowerUp : NextTurnPowerUp {
	private const int POWERUP_TURNS = 1;

	private GameObject rainbowGrenadePrefab;

	public RainbowGrenadePowerUp() : base(POWERUP_TURNS, true) {
		rainbowGrenadePrefab = Resources.Load<GameObject>("RainbowGrenade");
		PowerUpBase.ShouldDeductBalls = false;
	}

	protected override void OnPowerUpActivated() {
		base.OnPowerUpActivated();
		Singleton<GameManager>.Instance.Canon.RestoreBall();
		Singleton<GameManager>.Instance.Canon.ReplaceBall(rainbowGrenadePrefab);
		BlueTrajectoryLogic.RefreshBallRadius();
		if (Bucket.MainBucket && Bucket.MainBucket.gameObject.activeSelf) {
			Bucket.MainBucket.SetBucketDown();
		}
	}

	protected override void OnPowerUpDeactivated() {
		base.OnPowerUpDeactivated();
		Singleton<GameManager>.Instance.Canon.RestoreBall();
		BlueTrajectoryLogic.RefreshBallRadius();
		if (Bucket.MainBucket) {
			Bucket.MainBucket.SetBucketUp();
		}
	}
}
