/*
 * Base for power-ups whose state is static and shared: one current power-up, its active flag and
 * its turns left. SetActive(true) stores the instance and sets IsActive. The IsActive setter
 * raises Activated, which calls the instance's OnPowerUpActivated; that sets the trajectory and
 * subscribes to turn ends. Each TurnEnded lowers TurnsLeft, and reaching zero sets IsActive false,
 * so OnPowerUpDeactivated resets the trajectory and unsubscribes. For example, BigBucketPowerUp
 * raises TurnsLeft from 0 to 3, and the third turn end deactivates it.
 */
using System;
using UnityEngine;

public abstract class PowerUpBase
{
	private static PowerUpBase	powerUp;
	private bool				useTurnsIndicator;
	private static BlueTrajectoryLogic blueTrajectory;
	private static bool			shouldDeductBalls;
	private static bool			handleTurnEnd;
	private static bool			isActive;
	private static int			turnsLeft;

	private Transform			transform;


	protected PowerUpBase() : this(true) { }

	protected PowerUpBase(bool useTurnsIndicator)
	{
		// Constructing any power-up resets the shared flags. TurnsLeft = 0 also sets IsActive
		// false if turns were left, which ends whichever power-up was running.
		ShouldDeductBalls = true;
		ShouldHandleTurnEnd = false;
		TurnsLeft = 0;
		GameManager.ExitingLevel += ResetOnLevelExit;

		this.useTurnsIndicator = useTurnsIndicator;

		if (useTurnsIndicator)
		{
			// Requires a PowerUpTurnsLeftIndicator in the scene.
			PowerUpTurnsLeftIndicator powerUpIndicator = UnityEngine.Object.FindObjectOfType<PowerUpTurnsLeftIndicator>();
			TurnsLeftChanged += powerUpIndicator.UpdateTextIndicator;
		}
	}

	public static event Action<int>	TurnsLeftChanged;

	public static event Action		Activated;
	public static event Action		Deactivated;

	private static void OnActivated()
	{
		if (Activated != null)
		{
			Activated();
		}
	}

	private static void OnDeactivated()
	{
		if (Deactivated != null)
		{
			Deactivated();
		}
	}
	
	private static void PowerUpActivated()
	{
		Debug.Log("PowerUp Activated");
		powerUp.OnPowerUpActivated();
	}

	private static void PowerUpDeactivated()
	{
		Debug.Log("PowerUp Deactivated");
		powerUp.OnPowerUpDeactivated();
	}

	private static void OnTurnsLeftChanged()
	{
		if (TurnsLeftChanged != null)
		{
			TurnsLeftChanged(turnsLeft);
		}
	}

	public static void OnTurnEnd(Action turnEndCallback)
	{
		// Needs a current powerUp; the default HandleTurnEnd just runs the callback at once.
		powerUp.HandleTurnEnd(turnEndCallback);
	}

	public static bool IsPowerUpActive(Type powerUpType)
	{
		// Exact type match only; subclasses of powerUpType don't count.
		return powerUp != null && IsActive && powerUp.GetType() == powerUpType;
	}

	public static bool IsPowerUpWithBucketDownActive()
	{
		if (powerUp != null && IsActive)
		{
			Type powerUpType = powerUp.GetType();

			// Only these nine exact types count as bucket-down power-ups; any new one has to be
			// listed here to be reported.
			if (powerUpType == typeof(BigBucketPowerUp) ||
			    powerUpType == typeof(BlueLaserPowerUp) ||
			    powerUpType == typeof(DrumPowerUp) ||
			    powerUpType == typeof(ElephantDrumPowerUp) ||
			    powerUpType == typeof(GrenadePowerUp) ||
			    powerUpType == typeof(HorizontalBlowPowerUp) ||
			    powerUpType == typeof(LongLaserPowerUp) ||
			    powerUpType == typeof(RedLaserPowerUp) ||
			    powerUpType == typeof(BumperWallPowerUp))
			{
				return true;
			}
		}

		return false;
	}

	public static void SetActive(PowerUpBase powerUp, bool active)
	{
		if (active)
		{
			// powerUp is set before IsActive and cleared after it, so the handlers raised by the
			// setter can still reach the instance.
			PowerUpBase.powerUp = powerUp;
		}

		IsActive = active;

		if (!active)
		{
			PowerUpBase.powerUp = null;
		}
	}

	#region Properties

	public static bool ShouldDeductBalls
	{
		get
		{
			return shouldDeductBalls;
		}
		
		protected set
		{
			shouldDeductBalls = value;
		}
	}

	public static bool ShouldHandleTurnEnd
	{
		get
		{
			return handleTurnEnd;
		}
		protected set
		{
			handleTurnEnd = value;
		}
	}

	public static bool IsActive
	{
		get
		{
			return isActive;
		}
		
		private set
		{
			// Acts only on a real change. The static relays are subscribed just before Activated
			// fires and removed just after Deactivated fires, so activation and deactivation each
			// run once per change.
			if (isActive != value)
			{
				isActive = value;

				if (isActive)
				{
					Activated += PowerUpActivated;
					Deactivated += PowerUpDeactivated;

					OnActivated();
				}
				else
				{
					OnDeactivated();

					Activated -= PowerUpActivated;
					Deactivated -= PowerUpDeactivated;
				}
			}
		}
	}

	public static int TurnsLeft
	{
		get
		{
			return turnsLeft;
		}
		
		protected set
		{
			if (turnsLeft != value)
			{
				turnsLeft = value;

				// Listeners hear the new count before deactivation at zero; reaching zero here
				// does not clear powerUp.
				OnTurnsLeftChanged();

				if (turnsLeft == 0)
				{
					IsActive = false;
				}
			}
		}
	}

	public Vector2 Position
	{
		get
		{
			return transform.position;
		}
	}

	protected Transform GetTransform
	{
		get
		{
			return transform;
		}
	}
	
	public Vector2 HitVelocity { get; set; }

	public void SetTransform(Transform transform)
	{
		this.transform = transform;
	}
	#endregion

	#region Public interface

	public void SetActive(bool state)
	{
		SetActive(this, state);
	}

	#endregion

	#region Private and protected methods

	private void ResetOnLevelExit()
	{
		UnregisterEvents();
		GameManager.ExitingLevel -= ResetOnLevelExit;
		ShouldDeductBalls = true;
		TurnsLeft = 0;
		IsActive = false;
	}

	public virtual void ApplyPowerUpImmediate()
	{
		GameManager.TurnEnded += HandleTurnEndedOnActivate;
	}

	public virtual void ApplyPowerUp()
	{
	}

	protected virtual void HandleTurnEnd(Action turnEndCallback)
	{
		if (turnEndCallback != null)
		{
			turnEndCallback();
		}
	}

	protected virtual void SetPowerupTrajectory()
	{
		if (blueTrajectory == null)
		{
			GameObject trajectoryObject = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("BlueTrajectory"));
			blueTrajectory = trajectoryObject.GetComponent<BlueTrajectoryLogic>();
		}

		Singleton<GameManager>.Instance.Canon.SetLogic(blueTrajectory);
		blueTrajectory.ShowTrajectory();
	}

	public virtual void LateApplyPowerUp() { }

	private void HandleTurnEndedOnActivate()
	{
		// Runs once, at the first turn end after ApplyPowerUpImmediate, and then unsubscribes
		// itself.
		if (PowerUp.CanActivateInCurrentState)
		{
			LateApplyPowerUp();
		}

		GameManager.TurnEnded -= HandleTurnEndedOnActivate;
	}

	protected virtual void OnPowerUpActivated()
	{
		SetPowerupTrajectory();
		GameManager.TurnEnded += HandleTurnEnded;
	}

	protected virtual void OnPowerUpDeactivated()
	{
		// When reached from the IsActive setter, isActive is already false, so this assignment
		// does nothing.
		IsActive = false;
		DeactivateTrajectory();
		UnregisterEvents();
	}

	protected void DeactivateTrajectory()
	{
		Singleton<GameManager>.Instance.Canon.SetDefaultLogic();
	}

	private void UnregisterEvents()
	{
		GameManager.TurnEnded -= HandleTurnEnded;
		GameManager.TurnEnded -= HandleTurnEndedOnActivate;
		Activated -= OnPowerUpActivated;
		Deactivated -= OnPowerUpDeactivated;

		if (useTurnsIndicator)
		{
			PowerUpTurnsLeftIndicator powerUpIndicator = UnityEngine.Object.FindObjectOfType<PowerUpTurnsLeftIndicator>();
			TurnsLeftChanged -= powerUpIndicator.UpdateTextIndicator;
		}
	}

	public virtual void OnGizmos() { }

	private void HandleTurnEnded()
	{
		OnPowerUpTurn();
	}

	protected virtual void OnPowerUpTurn()
	{
		TurnsLeft--;
	}

	#endregion
}
