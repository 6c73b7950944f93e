/*
 * Counts a run of consecutive peg events where both pegs are NoBounce and their centres are closer
 * than ComboSwooshDistance. Once ComboSwooshPegsCount new pegs (isHit false) are counted, it adds
 * ComboSwooshPoints, plays the animation and shows a swoosh. If exactly ComboGoldenSwooshPegsCount
 * of those pegs were gold, it shows a golden swoosh instead. Any pair that breaks the rule resets
 * both counts.
 */
using UnityEngine;

public class ComboSwoosh : ComboBase {
    public Ball CurrentBall;

    public string ComboText = "+SWOOSH!";
    public string GoldComboText = "+GOLDEN SWOOSH!";
    public Color ComboColor = Color.yellow;

    public static int ComboSwooshPoints;

    private float ComboSwooshDistance;

    private int ComboSwooshMinLevel;

    /// <summary>
    /// These initial values are overwritten in Start, where the settings defaults are 10 and 5.
    /// </summary>
    private int ComboSwooshPegsCount = 5;
    private int ComboGoldenSwooshPegsCount = 5;
    private int currentPegsCount = 0;
    private int currentGoldenPegCount = 0;

    private Pinn prevPeg;

    private void OnEnable()
    {
        CurrentBall.OnBallHitNewPeg += HandleOnBallHitNewPeg;
        GameManager.Instance.IncrementGameEndValue("swoosh_combo", 0);
    }

    private void OnDisable()
    {
        CurrentBall.OnBallHitNewPeg -= HandleOnBallHitNewPeg;
    }

    // Use this for initialization
    void Start () {

        ComboSwooshDistance = float.Parse(SettingsData.GetDefault("combo_swoosh_distance", "0.5"));
        ComboSwooshPoints = int.Parse(SettingsData.GetDefault("combo_swoosh_score", "500"));
        ComboSwooshPegsCount = int.Parse(SettingsData.GetDefault("combo_swoosh_pegs_count", "10"));
        ComboSwooshMinLevel = int.Parse(SettingsData.GetDefault("combo_swoosh_min_level", "4"));

        //sparks gold
        ComboGoldenSwooshPegsCount = int.Parse(SettingsData.GetDefault("combo_swoosh_gold_pegs_count", "5"));

        if (ComboSwooshMinLevel > GameManager.Instance.CurrentLevel && GameManager.Instance.CurrentLevel != 0) {
            enabled = false;
        }
	}
	
    // Update is called once per frame
    void Update () {
	
	}

    private void HandleOnBallHitNewPeg (Pinn peg, bool isHit) {

        // Returns before prevPeg is updated, so during FirePowerUp the run neither grows nor
        // resets.
        if (PowerUpBase.IsPowerUpActive(typeof(FirePowerUp)))
            return;
			
        if (prevPeg != null)
        {
            // Only the second peg of each qualifying pair is counted, so with defaults a run needs
            // 11 close NoBounce pegs to reach 10. isHit events keep the run alive without
            // counting.
            if (prevPeg.Bounciness == Pinn.PhysicsMode.NoBounce
                && peg.Bounciness == Pinn.PhysicsMode.NoBounce
                && Vector3.Distance(prevPeg.transform.position, peg.transform.position) < ComboSwooshDistance)
            {
                if(!isHit)
                    currentPegsCount ++;
                if(!isHit && peg.Mode == Pinn.PegMode.Gold)
                    currentGoldenPegCount ++;
                if (currentPegsCount == ComboSwooshPegsCount)
                {
                    // The gold count must match exactly: with defaults, a run of 10 with 5 gold is
                    // golden, while 4 or 6 gold gives a regular swoosh.
                    if(currentGoldenPegCount == ComboGoldenSwooshPegsCount)
                    {
                        currentGoldenPegCount = 0;
                        GameManager.Instance.IncrementGameEndValue("gold_swoosh_combo", 1);
                        EndTurnScoreAnim.Instance.AddSpecial(GoldComboText, ComboColor);
                    }
                    else {
                        GameManager.Instance.IncrementGameEndValue("swoosh_combo", 1);
                        EndTurnScoreAnim.Instance.AddSpecial(ComboText, ComboColor);
                    }
                    ComboSwooshStockManager.PlayAnimation(Utils.ClampPositionWithScreenMargin(peg.transform.position, 3.2f));                    
                    GameManager.Instance.AddTurnScore(ComboSwooshPoints);
                    currentPegsCount = 0;
                    currentGoldenPegCount = 0;
                }
                    
            }
            else
            {
                currentPegsCount = 0;
                currentGoldenPegCount = 0;
            }

            // Each peg event moves prevPeg forward, whether the pair qualified or not.
            prevPeg = peg;
        }
        else
        {
            prevPeg = peg;
        }
    }
}
