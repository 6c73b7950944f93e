using UnityEngine;

public class HorizontalBlowPowerUp : NextTurnPowerUp {
	private const int POWERUP_TURNS = 1;

	private GameObject horizontalBlowPrefab;

	public HorizontalBlowPowerUp() : this("HorizontalBlow") {
	}

	protected HorizontalBlowPowerUp(string prefabName) : base(POWERUP_TURNS, true) {
		horizontalBlowPrefab = Resources.Load<GameObject>(prefabName);
		PowerUpBase.ShouldDeductBalls = false;
	}

	protected override void OnPowerUpActivated() {
		base.OnPowerUpActivated();
		Singleton<GameManager>.Instance.Canon.RestoreBall();
		Singleton<GameManager>.Instance.Canon.ReplaceBall(horizontalBlowPrefab);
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
