/*
 * One-turn power-up that swaps the cannon's ball for a prefab loaded by name and gives the cannon
 * tip that prefab's sprite. It can also shake the camera on each peg hit. Activation subscribes to
 * Pinn.OnPegHit. Deactivation unsubscribes, restores the ball and zeroes the shared turn count
 * before clearing the current power-up.
 */
using UnityEngine;

public class BigBallPowerUp : NextTurnPowerUp
{
	private const float MAX_VELOCITY_FOR_CAMERA_SHAKE	= 6f;
	private const float MAX_SHAKE_MAGNITUDE				= 0.1f;
	private const int POWERUP_TURNS						= 1;
	private const float CANON_TIP_OFFSET = 0.22f;

	/// <summary>
	/// This is static, so the most recently constructed instance decides shaking for every
	/// instance.
	/// </summary>
	private static bool shouldShake;

	private GameObject bigBallPrefab;

	public BigBallPowerUp(string prefabName, bool shouldShake = false)
		: base(POWERUP_TURNS, true)
	{
		bigBallPrefab = Resources.Load<GameObject>(prefabName);
		BigBallPowerUp.shouldShake = shouldShake;
	}

	private static void HandleOnPegHit()
	{
		if (shouldShake)
		{
			ShakeScreen();
		}
	}

	private static void ShakeScreen()
	{
		Camera cam = Camera.main;
		
		if (cam != null)
		{
			CameraShaker shaker = cam.GetComponent<CameraShaker>();
			
			if (shaker != null)
			{
				if (Ball.Main != null)
				{
					Vector2 velocity = Ball.Main.GetComponent<Rigidbody2D>().velocity;
					// Clamps the squared speed to 0 to 6 and scales it to at most 0.1. Velocity
					// (1, 2) has squared length 5, giving 5 / 6 × 0.1 ≈ 0.083; velocity (3, 0)
					// gives 9, clamped to 6, so the factor is 0.1.
					float velocityClamp = Mathf.Clamp(velocity.sqrMagnitude, 0, MAX_VELOCITY_FOR_CAMERA_SHAKE);
					float shakeFactor = (velocityClamp / MAX_VELOCITY_FOR_CAMERA_SHAKE) * MAX_SHAKE_MAGNITUDE;

					shaker.Shake(new Vector3(0.01f, 0), 0.5f, shakeFactor, 20);
				}
				else
				{
					Debug.LogError("Why no have Ball.main???");
				}
			}
		}
	}

	protected override void OnPowerUpActivated()
	{
		base.OnPowerUpActivated();

		Pinn.OnPegHit += HandleOnPegHit;

		Singleton<GameManager>.Instance.Canon.RestoreBall();
		Singleton<GameManager>.Instance.Canon.ball = bigBallPrefab;

		ModifyCannonTip();
	}

	protected virtual void ModifyCannonTip()
	{
		Singleton<GameManager>.Instance.Canon.cannonTip.GetComponent<SpriteRenderer>().sprite = bigBallPrefab.GetComponent<SpriteRenderer>().sprite;
		// Translate works in the tip's local space, so this moves the tip 0.22 down its own y
		// axis.
		Singleton<GameManager>.Instance.Canon.cannonTip.transform.Translate(0, -CANON_TIP_OFFSET, 0);
	}

	protected override void OnPowerUpDeactivated()
	{
		base.OnPowerUpDeactivated();

		RestoreBall();

		Pinn.OnPegHit -= HandleOnPegHit;

		PowerUpBase.TurnsLeft = 0;
		this.SetActive(false);
	}

	protected virtual void RestoreBall()
	{
		Singleton<GameManager>.Instance.Canon.RestoreBall();
	}

}
