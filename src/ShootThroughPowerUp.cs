/*
 * Runs the shoot-through power-up for a number of turns. While it is on, unhit white and gold pegs
 * enter ghost mode, unhit red pegs get a glow object, and a black screen overlay is created.
 * ApplyPowerUp adds two turns to the shared TurnsLeft. Starting from zero, the next activation
 * pauses the game and spawns the Powerup_Ghost_Pre object, and the pegs switch only when that
 * object raises OnActivatePegs. Each power-up turn tears the effect down and rebuilds it while
 * turns remain.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShootThroughPowerUp : PowerUpBase {
    const int POWERUP_TURNS = 2;
	private static bool shouldShowPre = false;
	/// <summary>
	/// Static, so a teardown from any instance removes glows created by any activation.
	/// </summary>
	private static List<GameObject> redPegGlows = new List<GameObject>();
	private static GameObject blackScreen;

	#region implemented abstract members of PowerUp

	protected override void OnPowerUpTurn ()
	{
		base.OnPowerUpTurn ();

		// Tearing down and rebuilding refreshes the peg set: pegs hit during the last turn get
		// neither ghost mode nor a glow again.
		OnDeactivated();
		
		if (PowerUpBase.TurnsLeft > 0)
		{
			OnActivated();
		}
	}
	
	public override void ApplyPowerUp ()
	{
		if (PowerUpBase.TurnsLeft == 0) 
		{
			shouldShowPre = true;
		}
		
		PowerUpBase.TurnsLeft += POWERUP_TURNS;
		    
		SetActive(true);
	}
	
	protected override  void OnPowerUpDeactivated ()
	{
		base.OnPowerUpDeactivated ();		
		OnDeactivated();
    }
	
	protected override void OnPowerUpActivated ()
	{
		base.OnPowerUpActivated ();
		OnActivated();
    }

	private static void OnActivated()
	{
		if (shouldShowPre)
		{
			Singleton<GameManager>.Instance.SetGamePaused(true);
			PowerupGhostPre.OnActivatePegs += ActivatePegsFirstTime;
			GameObject.Instantiate(Resources.Load<GameObject>("Powerup_Ghost_Pre"));
			shouldShowPre = false;
		}
		else
		{
			ActivatePegs();
		}
	}
	
	private static void ActivatePegsFirstTime()
	{
		// Unsubscribes first so this handler runs once per pre-show.
		PowerupGhostPre.OnActivatePegs -= ActivatePegsFirstTime;
		ActivatePegs(true);
	}
	
	private static void ActivatePegs(bool firstTime = false)
	{
		foreach ( Pinn peg in GameObject.FindObjectsOfType<Pinn>())
		{
			if (peg.Mode == Pinn.PegMode.White || peg.Mode == Pinn.PegMode.Gold)
			{
				if (!peg.IsHit)
				{
					peg.EnableGhostMode(firstTime);
				}
			}
			else if (peg.Mode == Pinn.PegMode.Red && !peg.IsHit)
			{
				GameObject redPegGlow = GameObject.Instantiate(Resources.Load<GameObject>("RedPegGlow"), peg.transform.position, Quaternion.identity) as GameObject;
				redPegGlow.GetComponent<RedPegGlow>().peg = peg;
				Animator animator = redPegGlow.GetComponent<Animator>();
				// A random start point keeps the glows from pulsing in step.
				animator.Play(animator.GetCurrentAnimatorStateInfo(0).fullPathHash, 0, Random.value);
				redPegGlows.Add(redPegGlow);
			}
		}

		if (blackScreen == null)
		{
			blackScreen = GameObject.Instantiate(Resources.Load<GameObject>("BlackScreen"));
		}
	}
	
	private static void OnDeactivated()
	{
		foreach ( Pinn peg in GameObject.FindObjectsOfType<Pinn>())
		{
			if (peg.Mode == Pinn.PegMode.White || peg.Mode == Pinn.PegMode.Gold)
			{
				peg.DisableGhostMode(true);
			}
		}
		
		foreach (GameObject go in redPegGlows)
		{
			if (go)
			{
				GameObject.Destroy(go);
			}
		}
		
		redPegGlows.Clear();
		
		if (!IsActive)
		{
			// The overlay is removed only once the power-up is no longer active.
			GameObject.Destroy(blackScreen);
		}
	}
	
	#endregion
}
