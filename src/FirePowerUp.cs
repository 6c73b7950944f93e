public class FirePowerUp : NextTurnPowerUp {
	private const int POWERUP_TURNS = 1;

	private bool isTutorial;

	public FirePowerUp(bool isTutorial) : base(POWERUP_TURNS, true) {
		this.isTutorial = isTutorial;
	}

	public override void ApplyPowerUpImmediate() {
		if (isTutorial && FirePowerupTutorial.Instance != null) {
			FirePowerupTutorial.Instance.PlayAnimation(GetTransform, base.ApplyPowerUpImmediate);
		} else {
			base.ApplyPowerUpImmediate();
		}
	}

	protected override void OnPowerUpActivated() {
		base.OnPowerUpActivated();
		Pinn.SetPegsCollisionState(false);
	}

	protected override void OnPowerUpDeactivated() {
		base.OnPowerUpDeactivated();
		Pinn.SetPegsCollisionState(true);
	}
}
