/*
 * Next-turn power-up that swaps the cannon's ball for the loaded FallingPegsBall prefab and copies
 * that prefab's sprite and color onto the cannon tip. Deactivation restores the default ball. Turn
 * end is handed, with its callback, to a FallingPegsHelper on the configuration object.
 */
using System;
using UnityEngine;

public class FallingPegsPowerUp : NextTurnPowerUp
{
	private GameObject newBall;

	public FallingPegsPowerUp()
		: base(1, true)
	{
		PowerUpBase.ShouldHandleTurnEnd = true;
		newBall = Resources.Load<GameObject>("FallingPegsBall");
	}

	protected override void OnPowerUpActivated()
	{
		base.OnPowerUpActivated();
		Canon canon = Singleton<GameManager>.Instance.Canon;
		canon.ReplaceBall(newBall);
		SpriteRenderer tipRenderer = canon.cannonTip.GetComponent<SpriteRenderer>();
		tipRenderer.sprite = newBall.GetComponent<SpriteRenderer>().sprite;
		tipRenderer.color = newBall.GetComponent<SpriteRenderer>().color;
	}

	protected override void OnPowerUpDeactivated()
	{
		base.OnPowerUpDeactivated();
		Singleton<GameManager>.Instance.Canon.RestoreBall();
	}

	protected override void HandleTurnEnd(Action turnEndCallback)
	{
		PowerUp.ConfigurationGameObject.GetComponent<FallingPegsHelper>().OnTurnEnd(turnEndCallback);
	}
}
