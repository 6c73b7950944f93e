/*
 * Next-turn power-up that makes the cannon fire the Grenade prefab. It saves the current ball
 * prefab in a static field, swaps in the grenade, refreshes the trajectory radius, and gives the
 * cannon tip the grenade's sprite and animator, lowered and enlarged. It also lowers the main
 * bucket while active, raises it on deactivation, and clears ShouldDeductBalls.
 */
using UnityEngine;

public class GrenadePowerUp : NextTurnPowerUp
{
	private const int POWERUP_TURNS = 1;

	private const float CANON_TIP_OFFSET = 0.12f;

	private const float CANON_TIP_SCALE = 1.5f;

	private GameObject grenadePrefab;

	private static GameObject originalBallPrefab;

	public GrenadePowerUp()
		: base(POWERUP_TURNS, true)
	{
		grenadePrefab = Resources.Load<GameObject>("Grenade");
		PowerUpBase.ShouldDeductBalls = false;
	}

	protected override void OnPowerUpActivated()
	{
		base.OnPowerUpActivated();
		// Restoring first means the saved prefab is the cannon's restored ball rather than one
		// swapped in earlier.
		Singleton<GameManager>.Instance.Canon.RestoreBall();
		originalBallPrefab = Singleton<GameManager>.Instance.Canon.ball;
		Singleton<GameManager>.Instance.Canon.ball = grenadePrefab;
		BlueTrajectoryLogic.RefreshBallRadius();
		GameObject cannonTip = Singleton<GameManager>.Instance.Canon.cannonTip.gameObject;
		cannonTip.GetComponent<SpriteRenderer>().sprite = grenadePrefab.GetComponent<SpriteRenderer>().sprite;
		Animator animator = cannonTip.GetComponent<Animator>();
		if (animator == null)
		{
			animator = cannonTip.AddComponent<Animator>();
		}
		animator.runtimeAnimatorController = grenadePrefab.GetComponent<Animator>().runtimeAnimatorController;
		animator.enabled = true;
		cannonTip.transform.Translate(0f, -CANON_TIP_OFFSET, 0f);
		cannonTip.transform.localScale = new Vector3(CANON_TIP_SCALE, CANON_TIP_SCALE, 1f);
		if (Bucket.MainBucket && Bucket.MainBucket.gameObject.activeSelf)
		{
			Bucket.MainBucket.SetBucketDown();
		}
	}

	protected override void OnPowerUpDeactivated()
	{
		base.OnPowerUpDeactivated();
		// Undoing the swap is skipped when the cannon already holds the saved prefab.
		if (Singleton<GameManager>.Instance.Canon.ball != originalBallPrefab)
		{
			BlueTrajectoryLogic.RefreshBallRadius();
			Singleton<GameManager>.Instance.Canon.SetDefaultLogic();
			Singleton<GameManager>.Instance.Canon.RestoreBall();
		}
		if (Bucket.MainBucket)
		{
			Bucket.MainBucket.SetBucketUp();
		}
	}
}
