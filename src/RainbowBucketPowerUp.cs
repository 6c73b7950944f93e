public class RainbowBucketPowerUp : PowerUpBase {
	private const int POWERUP_TURNS = 3;

	public RainbowBucketPowerUp() : base(false) {
	}

	public override void ApplyPowerUp() {
		TurnsLeft += POWERUP_TURNS;
		SetActive(true);
	}

	protected override void SetPowerupTrajectory() {

	}

	protected override void OnPowerUpActivated() {
		base.OnPowerUpActivated();
		Ball.OnDestroyed += HandleBallDestroyed;
	}

	protected override void OnPowerUpDeactivated() {
		base.OnPowerUpDeactivated();
		Ball.OnDestroyed -= HandleBallDestroyed;
	}

	private void HandleBallDestroyed(bool inBucket) {
		if (inBucket && Bucket.MainBucket) {
			int score = SettingsData.GetDefaultInt("rainbow_bucket_score", 5000);
			Singleton<GameManager>.Instance.AddTurnScore(score);
			Bucket.MainBucket.ShowScore(score);
		}
	}
}
