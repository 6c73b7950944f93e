/*
 * Moves toward its target peg each frame. Within 0.1 units it hits the peg, spawns a firework
 * tinted FireworksColor, notifies onReachedPeg, releases the target in GoldenBallPowerUp and
 * destroys itself. Nothing moves until SetTarget is called.
 */
using UnityEngine;

public class GoldenProjectile : MonoBehaviour
{
	private Pinn currentTarget;

	private float speed = 1.8f;

	public GameObject FireworkPrefab;

	public Color FireworksColor;

	public System.Action onReachedPeg;

	private void Update()
	{
		if (currentTarget != null)
		{
			MoveTowardsTarget();
		}
	}

	public void SetTarget(Pinn target)
	{
		currentTarget = target;
	}

	private void MoveTowardsTarget()
	{
		// The normalized direction times speed times deltaTime gives a steady 1.8 units per second
		// whatever the remaining distance.
		base.transform.position = base.transform.position + (currentTarget.transform.position - base.transform.position).normalized * speed * Time.deltaTime;
		if (Vector2.Distance(base.transform.position, currentTarget.transform.position) < 0.1)
		{
			currentTarget.HitByGoldenBallPowerUp();
			PlayHitAnimation();
			if (onReachedPeg != null)
			{
				onReachedPeg();
			}
			GoldenBallPowerUp.RemoveTarget(currentTarget);
			Object.Destroy(base.gameObject);
		}
	}

	private void PlayHitAnimation()
	{
		GameObject firework = Object.Instantiate(FireworkPrefab, currentTarget.transform.position, Quaternion.identity) as GameObject;
		FireworkColor2 fireworkColor = firework.GetComponentInChildren<FireworkColor2>();
		fireworkColor.Color = FireworksColor;
	}
}
