using UnityEngine;

public class RedLaserPowerUp : NextTurnPowerUp {
	private const int POWERUP_TURNS = 1;

	private GameObject laserBallPrefab;
	private GameObject trajectoryPrefab;

	private static RedLaserTrajectory trajectoryInstance;

	public RedLaserPowerUp() : this("RedLaserTrajectory") {
	}

	protected RedLaserPowerUp(string trajectoryPrefabName) : base(POWERUP_TURNS, true) {
		laserBallPrefab = Resources.Load<GameObject>("RedLaserBall");
		trajectoryPrefab = Resources.Load<GameObject>(trajectoryPrefabName);

		PowerUpBase.ShouldDeductBalls = false;
	}

	protected override void OnPowerUpActivated() {
		base.OnPowerUpActivated();

		Singleton<GameManager>.Instance.Canon.RestoreBall();
		Singleton<GameManager>.Instance.Canon.ReplaceBall(laserBallPrefab);
		Singleton<GameManager>.Instance.Canon.ShotSound = laserBallPrefab.GetComponent<RedLaserDamage>().laserShot;
		Canon.Sensitivity = Canon.ControlsSensitivity.Sensitive;

		if (Bucket.MainBucket && Bucket.MainBucket.gameObject.activeSelf)
			Bucket.MainBucket.SetBucketDown();
	}

	protected override void SetPowerupTrajectory() {
		GameObject trajectoryObject = GameObject.Instantiate(trajectoryPrefab);
		trajectoryInstance = trajectoryObject.GetComponent<RedLaserTrajectory>();

		Singleton<GameManager>.Instance.Canon.SetLogic(trajectoryInstance);
	}

	protected override void OnPowerUpDeactivated() {
		base.OnPowerUpDeactivated();

		Singleton<GameManager>.Instance.Canon.SetDefaultLogic();
		GameObject.Destroy(trajectoryInstance.gameObject);
		trajectoryInstance = null;

		Singleton<GameManager>.Instance.Canon.RestoreBall();
		Canon.Sensitivity = Canon.ControlsSensitivity.Normal;

		if (Bucket.MainBucket)
			Bucket.MainBucket.SetBucketUp();
	}
}
