/*
 * Next-turn power-up that resets the cannon's ball, swaps in the loaded FlyingBall prefab, and
 * lowers the cannon tip by cannonOffset. Deactivation restores the ball.
 */
using UnityEngine;

public class FlyingBallPowerUp : NextTurnPowerUp
{
	private GameObject ballPrefab;

	private float cannonOffset = 0.17f;

	public FlyingBallPowerUp()
		: base(1, true)
	{
		ballPrefab = Resources.Load<GameObject>("FlyingBall");
	}

	protected override void OnPowerUpActivated()
	{
		base.OnPowerUpActivated();
		Canon canon = Singleton<GameManager>.Instance.Canon;
		canon.RestoreBall();
		canon.ReplaceBall(ballPrefab);
		canon.cannonTip.transform.Translate(0f, -cannonOffset, 0f);
	}

	protected override void OnPowerUpDeactivated()
	{
		base.OnPowerUpDeactivated();
		Singleton<GameManager>.Instance.Canon.RestoreBall();
	}
}
