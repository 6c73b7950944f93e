/*
 * Runs power-up activation as a coroutine. It pauses the game, plays the start animation, and
 * applies and records the power-up if the state still allows it. It then unpauses and raises the
 * animation and activation events.
 */
using UnityEngine;
using System.Collections;
using System;

public class PowerUpManager : Singleton<PowerUpManager>
{

	public delegate void PowerUpAnimationDelg(bool start);
	public static event PowerUpAnimationDelg PowerUpAnimationPlaying;
	public static event Action PowerUpActivated;

	private int activations;

	public Coroutine ActivatePowerUp(PowerUpBase powerUp, PowerUpType powerUpType)
	{
		return StartCoroutine(ActivateInternal(powerUp, powerUpType));
	}

	private IEnumerator ActivateInternal(PowerUpBase powerUp, PowerUpType powerUpType)
	{
		// activations counts the running activations. After finishing, each one waits while more
		// have started than its own index: with overlapping calls numbered 0 and 1, call 0 waits
		// until call 1 has also finished.
		int currentActivations = activations++;

		OnPowerUpAnimationPlaying(true);
		Singleton<GameManager>.Instance.SetGamePaused(true);

		powerUp.ApplyPowerUpImmediate();

		yield return StartCoroutine(PlayPowerUpStartAnimation(PowerUp.AnimationGameObject));
		
		if (PowerUp.CanActivateInCurrentState)
		{
			powerUp.ApplyPowerUp();
			Singleton<GameManager>.Instance.IncrementGameEndValue(powerUpType.ToString(), 1);
			OnPowerUpActivated();
		}

		Singleton<GameManager>.Instance.SetGamePaused(false);
		OnPowerUpAnimationPlaying(false);
		activations--;
		while (currentActivations < activations)
		{
			yield return null;
		}
	}

	public IEnumerator PlayPowerUpStartAnimation(GameObject AnimationGameObject)
	{
		if (AnimationGameObject != null)
		{
			if (!AnimationGameObject.activeSelf)
			{
				AnimationGameObject.SetActive(true);
			}

			Animator animator = AnimationGameObject.GetComponent<Animator>();
			// Waiting one frame lets the Animator enter its state. The wait then ends when
			// normalizedTime reaches 1 or when something else deactivates the object.
			yield return null;

			while (AnimationGameObject.activeSelf && animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1)
			{
				yield return null;
			}

			AnimationGameObject.SetActive(false);
		}
	}

	private void OnPowerUpActivated()
	{
		if (PowerUpActivated != null)
			PowerUpActivated();
	}

	private void OnPowerUpAnimationPlaying(bool started)
	{
		if (PowerUpAnimationPlaying != null)
			PowerUpAnimationPlaying(started);
	}
}
