/*
 * A one-turn power-up that swaps the cannon's ball for the splitting-ball prefab and shows that
 * prefab's sprite and color on the cannon tip. Activation saves the previous ball and tip sprite
 * in statics. Deactivation puts them back and resets the tip color to white, but only when the
 * ball differs from the saved one.
 */
using UnityEngine;

public class SplitingPowerUp : NextTurnPowerUp {
	const int POWERUP_TURNS = 1;
	GameObject SplitingBallPrefab;
	
	static GameObject originalBallPrefab;
	static Sprite originalBallSprite;
	
	public SplitingPowerUp(): base (POWERUP_TURNS, true)
	{
		// Loaded once per instance when it is constructed.
		SplitingBallPrefab = Resources.Load("SplitingPowerUpBall") as GameObject;
		
	}
	protected override void OnPowerUpActivated ()
	{	
		base.OnPowerUpActivated ();
		// Called before saving, so the saved ball and sprite are the values after RestoreBall.
		Singleton<GameManager>.Instance.Canon.RestoreBall();
		originalBallPrefab = Singleton<GameManager>.Instance.Canon.ball;
		originalBallSprite = Singleton<GameManager>.Instance.Canon.cannonTip.GetComponent<SpriteRenderer>().sprite;
		Singleton<GameManager>.Instance.Canon.ball = SplitingBallPrefab;
		SpriteRenderer cannonTipRenderer = Singleton<GameManager>.Instance.Canon.cannonTip.GetComponent<SpriteRenderer>();
		cannonTipRenderer.sprite = SplitingBallPrefab.GetComponent<SpriteRenderer>().sprite;
		cannonTipRenderer.color = SplitingBallPrefab.GetComponent<SpriteRenderer>().color;		
	}
	
	protected override void OnPowerUpDeactivated ()
	{
		base.OnPowerUpDeactivated ();
		// Skipped if the ball already matches the saved prefab, leaving the tip untouched.
		if (Singleton<GameManager>.Instance.Canon.ball != originalBallPrefab)
		{
			Singleton<GameManager>.Instance.Canon.ball = originalBallPrefab;
			Singleton<GameManager>.Instance.Canon.cannonTip.GetComponent<SpriteRenderer>().sprite = originalBallSprite;
			Singleton<GameManager>.Instance.Canon.cannonTip.GetComponent<SpriteRenderer>().color = Color.white;
		}
	}
}
