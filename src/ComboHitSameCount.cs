/*
 * Counts hits on one peg, CurrentPeg, while it is red or white. At ComboPegHitSameLimit hits it
 * plays the combo animation with the hit count, adds ComboPegHitSamePoints to the turn score and
 * records hit_same_peg_combo. Hits during FirePowerUp are ignored.
 */
using UnityEngine;

public class ComboHitSameCount : MonoBehaviour
{
	public Pinn CurrentPeg;
	public string ComboText = "+HITS!";
	public Color ComboColor = Color.red;
	private int pegHitCount;
	public static int ComboPegHitSamePoints;
	public static int ComboPegHitSameLimit;
	
	private int ComboHitSameMinLevel;

	// Use this for initialization
	void Start () 
	{
		ComboPegHitSamePoints = int.Parse(SettingsData.GetDefault("combo_peg_hit_same_score", "500"));
		ComboPegHitSameLimit = int.Parse(SettingsData.GetDefault("combo_peg_hit_same_limit", "4"));
		ComboHitSameMinLevel = int.Parse(SettingsData.GetDefault("combo_hit_same_min_level", "4"));
		// Same level gate as the other combos: level 0 always keeps it enabled.
		if (ComboHitSameMinLevel > GameManager.Instance.CurrentLevel && GameManager.Instance.CurrentLevel != 0)
		{
			enabled = false;
		}
	}

	private void OnEnable()
    {
		CurrentPeg.OnCurrentPegHit += HandleOnCurrentPegHit;
        GameManager.Instance.IncrementGameEndValue("hit_same_peg_combo", 0);
	}

	private void OnDisable()
    {
		CurrentPeg.OnCurrentPegHit -= HandleOnCurrentPegHit;
	}
	
	private void HandleOnCurrentPegHit ()
	{
        if (PowerUpBase.IsPowerUpActive(typeof(FirePowerUp)))
            return;

        if (CurrentPeg.Mode == Pinn.PegMode.Red
            || CurrentPeg.Mode == Pinn.PegMode.White)
        {
			pegHitCount ++;
			// pegHitCount is never reset, so the combo fires only once, on exactly the limit-th
			// red or white hit (the 4th by default); later hits go past the limit without effect.
			if(pegHitCount == ComboPegHitSameLimit)
			{
				ComboHitSameStockManager.PlayAnimation(Utils.ClampPositionWithScreenMargin(CurrentPeg.transform.position, 3.2f), CurrentPeg, pegHitCount);
				GameManager.Instance.AddTurnScore(ComboPegHitSamePoints);
                GameManager.Instance.IncrementGameEndValue("hit_same_peg_combo", 1);
                EndTurnScoreAnim.Instance.AddSpecial(ComboText, ComboColor);
			}
		}
	}
}
