/*
 * One-turn power-up that loads the laser ball and a BlueLaserTrajectory prefab. While active, it
 * fits the cannon with the laser ball, its shot sound, the configured tip sprite at 0.7 scale and
 * sensitive controls, and it lowers the bucket. Deactivation restores the default logic, ball,
 * sensitivity and bucket, and destroys the trajectory.
 */
using UnityEngine;

public class BlueLaserPowerUp : NextTurnPowerUp
{
	private const int POWERUP_TURNS = 1;

	private GameObject laserBallPrefab;
	private GameObject trajectoryPrefab;

	private static BlueLaserTrajectory trajectoryInstance;

	public BlueLaserPowerUp()
		: base(POWERUP_TURNS, true)
	{
		laserBallPrefab = Resources.Load<GameObject>("BlueLaserBall");
		trajectoryPrefab = Resources.Load<GameObject>("BlueLaserTrajectory");

		// Set after the base constructor has reset it to true, so shots with this power-up don't
		// deduct balls.
		PowerUpBase.ShouldDeductBalls = false;
	}

	protected override void OnPowerUpActivated()
	{
		base.OnPowerUpActivated();

		Singleton<GameManager>.Instance.Canon.RestoreBall();
		Singleton<GameManager>.Instance.Canon.ball = laserBallPrefab;
		Singleton<GameManager>.Instance.Canon.ShotSound = laserBallPrefab.GetComponent<BlueLaserDamage>().laserShot;
		Singleton<GameManager>.Instance.Canon.cannonTip.GetComponent<SpriteRenderer>().sprite = PowerUp.ConfigurationGameObject.GetComponent<BlueLaserConfig>().CannonTipSprite;
		Singleton<GameManager>.Instance.Canon.cannonTip.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
		Canon.Sensitivity = Canon.ControlsSensitivity.Sensitive;

		if(Bucket.MainBucket && Bucket.MainBucket.gameObject.activeSelf)
			Bucket.MainBucket.SetBucketDown();
	}

	protected override void SetPowerupTrajectory()
	{
		GameObject trajectoryObject = GameObject.Instantiate(trajectoryPrefab);
		// A fresh instance is created on each activation and kept statically so deactivation can
		// destroy it; BlueLaserDamage locates it with FindObjectOfType.
		trajectoryInstance = trajectoryObject.GetComponent<BlueLaserTrajectory>();

		Singleton<GameManager>.Instance.Canon.SetLogic(trajectoryInstance);
	}

	protected override void OnPowerUpDeactivated()
	{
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
