public class RepositionPowerUp : PowerUpBase {
	public delegate void RepositionPowerUpHit(int containerID);
	public static event RepositionPowerUpHit OnRepositionPowerUpHit;

	public override void ApplyPowerUp() {
		if (OnRepositionPowerUpHit != null && GetTransform != null) {
			OnRepositionPowerUpHit(GetTransform.GetComponent<PowerUp>().PowerUpID);
		}
	}
}
