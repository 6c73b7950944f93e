/*
 * A one-turn power-up that swaps the cannon's ball for the Boomerang resource prefab. It also
 * gives the cannon tip the prefab's sprite and shot sound, and hides the cannon body and top while
 * active. Deactivation restores the ball and unhides the cannon. The constructor subscribes to
 * level loading, so the next level load deactivates it once and unsubscribes.
 */
using UnityEngine;

public class BoomerangPowerUp : NextTurnPowerUp {
	private const float MAX_VELOCITY_FOR_CAMERA_SHAKE = 6f;
	private const float MAX_SHAKE_MAGNITUDE = 0.1f;

	private const int POWERUP_TURNS = 1;

    private const float CANON_TIP_OFFSET = 0;
    private const float CANON_TIP_SCALE = 1.2f;

	private GameObject boomerangPrefab;

	public BoomerangPowerUp() : base(POWERUP_TURNS, true) {
		boomerangPrefab = Resources.Load<GameObject>("Boomerang");
        GameManager.OnLevelLoaded += HandleOnLevelLoaded;
    }

    private void HandleOnLevelLoaded() {
        GameManager.OnLevelLoaded -= HandleOnLevelLoaded;
        OnPowerUpDeactivated();
    }

    private static void HandleOnPegHit() {
	}

	private static void ShakeScreen() {
		CameraShaker shaker = Camera.main.GetComponent<CameraShaker>();
		if (shaker) {
			//adjust shaking magnitude by velocity
			Vector2 ballVelocity = Ball.Main.GetComponent<Rigidbody2D>().velocity;
			float vel = Mathf.Clamp(ballVelocity.sqrMagnitude, 0, MAX_VELOCITY_FOR_CAMERA_SHAKE);
			float percentage = vel / MAX_VELOCITY_FOR_CAMERA_SHAKE;
			float magnitude = percentage * MAX_SHAKE_MAGNITUDE;

			shaker.Shake(new Vector3(0.01f, 0), 0.5f, magnitude, 20);
		}
	}

    /// <summary>
    /// Calls the base first, then reconfigures the shared cannon; RestoreBall runs before the
    /// boomerang is assigned, so the assignment is the last write to the ball.
    /// </summary>
    protected override void OnPowerUpActivated() {
        base.OnPowerUpActivated();
        Pinn.OnPegHit += HandleOnPegHit;

        GameManager.Instance.Canon.RestoreBall();

        //Set ball to Boomerang
        GameManager.Instance.Canon.ball = boomerangPrefab;

        //Set sound
        var boomerang = boomerangPrefab.GetComponent<BoomerangGraphic>();
        GameManager.Instance.Canon.ShotSound = boomerang.boomerangShot;

        //Set sprite
        GameManager.Instance.Canon.cannonTip.GetComponent<SpriteRenderer>().sprite = boomerang.sprite;
        GameManager.Instance.Canon.cannonTip.transform.Translate(0, -CANON_TIP_OFFSET, 0);
        // Enlarges the tip uniformly to 1.2 in X and Y for the boomerang sprite.
        GameManager.Instance.Canon.cannonTip.transform.localScale = new Vector3(CANON_TIP_SCALE, CANON_TIP_SCALE, 1);

        //hide canon
        GameManager.Instance.Canon.GetComponent<SpriteRenderer>().enabled = false;
        GameManager.Instance.Canon.cannonTop.GetComponent<SpriteRenderer>().enabled = false;
    }

    protected override void OnPowerUpDeactivated() {
        base.OnPowerUpDeactivated();
        GameManager.Instance.Canon.RestoreBall();

        //Unhide canon
        GameManager.Instance.Canon.GetComponent<SpriteRenderer>().enabled = true;
        GameManager.Instance.Canon.cannonTop.GetComponent<SpriteRenderer>().enabled = true;

        // Removes the handler added in OnPowerUpActivated so repeated activations don't stack
        // subscriptions.
        Pinn.OnPegHit -= HandleOnPegHit;
    }
}
