/*
 * Launches golden projectiles from the power-up's Position at up to a configured number of
 * distinct unhit pegs. The background is darkened and the game paused until every projectile has
 * reported reaching its peg. A static list of instance IDs, shared across instances, stops two
 * activations from targeting the same peg; projectiles release their target through RemoveTarget
 * on arrival.
 */
using System.Collections.Generic;
using UnityEngine;

public class GoldenBallPowerUp : PowerUpBase
{
	private GameObject goldenProjectileTemplate;

	private int pegsAmountToBeHit;

	private GoldenBallHelper goldenBallHelper;

	private static List<int> activeTargetIds = new List<int>();

	public GoldenBallPowerUp()
	{
		PowerUpBase.ShouldHandleTurnEnd = true;
		goldenProjectileTemplate = Resources.Load<GameObject>("GoldenProjectile");
	}

	public override void ApplyPowerUp()
	{
		base.ApplyPowerUp();
		if (PowerUp.ConfigurationGameObject != null)
		{
			goldenBallHelper = PowerUp.ConfigurationGameObject.GetComponent<GoldenBallHelper>();
		}
		int maxTargets = SettingsData.GetDefaultInt("powerup_golden_ball_hit_count", 5);
		GameDarkScreen.StartBackgroundDarkScreen();
		Singleton<GameManager>.Instance.SetGamePaused(true);
		List<GameObject> pegs = new List<GameObject>(GameObject.FindGameObjectsWithTag("CompletePeg"));
		// Iterating backwards keeps RemoveAt from skipping the element that shifts into the
		// removed slot. Pegs already hit, or already claimed by a golden projectile, are dropped.
		for (int index = pegs.Count - 1; index >= 0; index--)
		{
			if (pegs[index].GetComponent<Pinn>().IsHit || activeTargetIds.Contains(pegs[index].GetInstanceID()))
			{
				pegs.RemoveAt(index);
			}
		}
		// With nothing to target, no projectile will ever undo the pause and dark screen, so they
		// are undone here at once.
		if (pegs.Count == 0)
		{
			Singleton<GameManager>.Instance.SetGamePaused(false);
			GameDarkScreen.StopBackgroundDarkScreen();
		}
		else
		{
			goldenBallHelper.PlayFirstExplode();
			goldenBallHelper.PlayFlyingSound();
			goldenBallHelper.ResetHitCounter();
			// Takes the smaller of candidates and setting: 8 candidates with the default 5 launch
			// 5 projectiles, while 3 candidates launch 3.
			int targetCount = ((pegs.Count <= maxTargets) ? pegs.Count : maxTargets);
			pegsAmountToBeHit = targetCount;
			for (int i = 0; i < targetCount; i++)
			{
				GameObject target = pegs[Random.Range(0, pegs.Count)];
				activeTargetIds.Add(target.GetInstanceID());
				GameObject projectile = Object.Instantiate(goldenProjectileTemplate, Position, goldenProjectileTemplate.transform.rotation) as GameObject;
				projectile.GetComponent<GoldenProjectile>().SetTarget(target.GetComponent<Pinn>());
				projectile.GetComponent<GoldenProjectile>().onReachedPeg += HandlePegHitByGoldParticle;
				// Removing the chosen peg keeps later random picks distinct.
				pegs.Remove(target);
			}
			GameObject appearPrefab = Resources.Load<GameObject>("GoldenAppear");
			Object.Instantiate(appearPrefab, Position, Quaternion.identity);
		}
	}

	public static void RemoveTarget(Pinn target)
	{
		if (target != null)
		{
			activeTargetIds.Remove(target.GetInstanceID());
		}
	}

	private void HandlePegHitByGoldParticle()
	{
		goldenBallHelper.PlayHitExplodes();
		pegsAmountToBeHit--;
		if (pegsAmountToBeHit <= 0)
		{
			goldenBallHelper.StopFlyingSound();
			Singleton<GameManager>.Instance.SetGamePaused(false);
			if (GameDarkScreen.IsBackgroundDark)
			{
				GameDarkScreen.Instance.DelayedDarkScreen(false, 0.5f);
			}
		}
	}
}
