/*
 * Counts red pegs newly struck by CurrentBall. On every ComboPegHitLimit-th one it grants an extra
 * ball, plays the combo animation and records hit_ball_combo. Nothing is counted while FirePowerUp
 * is active.
 */
using UnityEngine;

public class ComboHitCount : ComboBase 
{
	public Ball CurrentBall;
	public string ComboText = "+COMBO!";
	public Color ComboColor = Color.red;
	private int ballHitCount;
	/// <summary>
	/// Static, and overwritten by each instance's Start; ComboHitGetLimit reads it for its label.
	/// </summary>
	public static int ComboPegHitLimit;
	
	private int ComboHitMinLevel;

	// Use this for initialization
	void Start () 
	{
		ComboPegHitLimit = int.Parse(SettingsData.GetDefault("combo_peg_hit_limit", "12"));
		ComboHitMinLevel = int.Parse(SettingsData.GetDefault("combo_hit_min_level", "4"));
		// Level 0 never disables the combo. Otherwise, with the default minimum of 4, level 3
		// disables it and level 4 keeps it. OnEnable has already run before Start, so disabling
		// here triggers OnDisable, which unsubscribes.
		if (ComboHitMinLevel > GameManager.Instance.CurrentLevel && GameManager.Instance.CurrentLevel != 0)
		{
			enabled = false;
		}

	}

	private void OnEnable()
    {
		CurrentBall.OnBallHitNewPeg += HandleOnBallHitNewPeg;
        GameManager.Instance.IncrementGameEndValue("hit_ball_combo", 0);
	}

	private void OnDisable()
    {
		CurrentBall.OnBallHitNewPeg -= HandleOnBallHitNewPeg;
	}
	
	private void HandleOnBallHitNewPeg (Pinn peg, bool isHit)
	{
        if (PowerUpBase.IsPowerUpActive(typeof(FirePowerUp)))
            return;

		if(!isHit && peg.Mode == Pinn.PegMode.Red)
		{
			ballHitCount ++;
			// Reset to 0, so with the default limit of 12 the 12th, 24th and later multiples each
			// award one ball.
			if(ballHitCount == ComboPegHitLimit)
			{
				ballHitCount = 0;
				ComboHitStockManager.PlayAnimation(Utils.ClampPositionWithScreenMargin(CurrentBall.transform.position, 3.2f));
                GameManager.Instance.AddBalls(1);
                GameManager.Instance.IncrementGameEndValue("hit_ball_combo", 1);
                EndTurnScoreAnim.Instance.AddSpecial(ComboText, ComboColor);
			}
		}
	}
}
