using UnityEngine;

public class CannonRainPowerUp : PowerUpBase {

	//Check if the side cannon are already shooting
	//If yes, restart the action after it ends!
	private static bool waitingForEnd = false;
	private static CannonRainLogic cannonRain = null;

	public override void ApplyPowerUp() {
		if (cannonRain == null) { //If there is no power up, create a new one
			waitingForEnd = false;
			LaunchCannons();
		}
		else {
			// A pickup during a run queues exactly one more run. Since this is a bool, further
			// pickups do not stack.
			waitingForEnd = true;
		}
	}

	private void LaunchCannons() {
		GameObject toCreate = Resources.Load<GameObject>("CannonRain");
		GameObject powerup = GameObject.Instantiate(toCreate) as GameObject;

		cannonRain = powerup.GetComponent<CannonRainLogic>();

		cannonRain.Complete += OnComplete;

		cannonRain.StartPowerUp();
	}

	private void OnComplete() {
		cannonRain.Complete -= OnComplete;

		// Once destroyed (at the end of the frame), Unity's == makes cannonRain equal null, which
		// ApplyPowerUp relies on.
		GameObject.Destroy(cannonRain.gameObject);
		if (waitingForEnd) {
			waitingForEnd = false;
			LaunchCannons();
		}
	}
}
