/*
 * Awards a long shot when CurrentBall goes directly from one red-type peg (Red, TwoHits or
 * ThreeHits) to another whose centres are more than ComboLongshotDistance apart. It awards a super
 * long shot instead at ComboSuperLongshotDistance or more. Update records the ball path after a
 * red-type peg so the animation can draw it. Peg events during FirePowerUp are ignored, an isHit
 * event clears the chain, and a side-bucket hit reported by ComboSideBucket suppresses the award
 * for that step.
 */
using UnityEngine;
using System.Collections.Generic;

public class ComboLongshot : ComboBase {
    public Ball CurrentBall;

    public string ComboText = "+LONG SHOT!";
    public Color ComboColor = Color.red;

    public string ComboSuperText = "+SUPER LONG SHOT!";
    public Color ComboSuperColor = Color.red;

    private ComboSideBucket sideBucket;

    private float ComboLongshotDistance;
    public static int ComboLongshotPoints;

    private int ComboLongshotMinLevel;

    private float ComboSuperLongshotDistance;
    public static int ComboSuperLongshotPoints;

    /// <summary>
    /// Ball path since the last red-type peg, sampled at points more than posDistance apart and
    /// handed to the long-shot animation.
    /// </summary>
    private List<Vector3> ballPositions = new List<Vector3>();

    private Vector3 lastPos;
    private float posDistance = 0.3f;

    /// <summary>
    /// Last peg reported with isHit false. It is null at start and after an isHit event, so the
    /// next peg only starts a new chain.
    /// </summary>
    private Pinn prevPeg;

    private void OnEnable()
    {
        CurrentBall.OnBallHitNewPeg += HandleOnBallHitNewPeg;
        GameManager.Instance.IncrementGameEndValue("long_shot_combo", 0);
        GameManager.Instance.IncrementGameEndValue("super_long_shot_combo", 0);
    }

    private void OnDisable()
    {
        CurrentBall.OnBallHitNewPeg -= HandleOnBallHitNewPeg;
    }

    // Use this for initialization
    private void Start () {
        ComboLongshotDistance = float.Parse(SettingsData.GetDefault("combo_longshot_distance", "3"));
        ComboLongshotPoints = int.Parse(SettingsData.GetDefault("combo_longshot_score", "500"));
        ComboLongshotMinLevel = int.Parse(SettingsData.GetDefault("combo_longshot_min_level", "4"));
        ComboSuperLongshotDistance = float.Parse(SettingsData.GetDefault("combo_super_longshot_distance", "5"));
        ComboSuperLongshotPoints = int.Parse(SettingsData.GetDefault("combo_super_longshot_score", "600"));
        // Level 0 always keeps the combo enabled; otherwise it is disabled below the minimum
        // level.
        if (ComboLongshotMinLevel > GameManager.Instance.CurrentLevel && GameManager.Instance.CurrentLevel != 0) {
            enabled = false;
        }

        // Optional ComboSideBucket on the same object; when it is null, a side-bucket hit never
        // suppresses a long shot.
        sideBucket = GetComponent<ComboSideBucket>();
    }

    // Update is called once per frame
    private void Update () {
        if (prevPeg != null)
        {
            if(prevPeg.Mode == Pinn.PegMode.Red
                || prevPeg.Mode == Pinn.PegMode.TwoHits
                || prevPeg.Mode == Pinn.PegMode.ThreeHits)
            {
                // A point is added only once the ball has moved more than 0.3 units from the last
                // one, so a slow or resting ball does not grow the list.
                if(Vector3.Distance(lastPos, CurrentBall.transform.position) > posDistance)
                {
                    lastPos = CurrentBall.transform.position;
                    ballPositions.Add(CurrentBall.transform.position);
                }
            }
        }
    }

    private void HandleOnBallHitNewPeg (Pinn peg, bool isHit) 
    {
        if (PowerUpBase.IsPowerUpActive(typeof(FirePowerUp)))
            return;

        if (isHit)
        {
            prevPeg = null;
            return;
        }

        if (prevPeg != null)
        {
            bool hasSideBucket = false;
            if(sideBucket != null)
            {
                // HitBucketNow stays true until the frame after ComboSideBucket's chain ends, so
                // it is still set while this handler runs for the same peg event.
                hasSideBucket = sideBucket.HitBucketNow;
            }

            if(!hasSideBucket)
            {
                if (prevPeg.Mode == Pinn.PegMode.Red
                            || prevPeg.Mode == Pinn.PegMode.TwoHits
                            || prevPeg.Mode == Pinn.PegMode.ThreeHits)
                {
                    if (peg.Mode == Pinn.PegMode.Red
                            || peg.Mode == Pinn.PegMode.TwoHits
                            || peg.Mode == Pinn.PegMode.ThreeHits)
                    {
                        // With defaults 3 and 5, pegs 4 apart score a long shot worth 500. Pegs 5
                        // or 6 apart score a super long shot worth 600, and pegs 3 or less apart
                        // score nothing.
                        if (Vector3.Distance(prevPeg.transform.position, peg.transform.position) > ComboLongshotDistance)
                        {
                            if (Vector3.Distance(prevPeg.transform.position, peg.transform.position) < ComboSuperLongshotDistance)
                            {
                                ComboLongshotStockManager.PlayAnimation(ballPositions, Utils.ClampPositionWithScreenMargin(peg.transform.position, 3.2f), prevPeg, peg, false);
                                GameManager.Instance.AddTurnScore(ComboLongshotPoints);
                                GameManager.Instance.IncrementGameEndValue("long_shot_combo", 1);
                                EndTurnScoreAnim.Instance.AddSpecial(ComboText, ComboColor);
                            }
                            else
                            {
                                ComboLongshotStockManager.PlayAnimation(ballPositions, Utils.ClampPositionWithScreenMargin(peg.transform.position, 3.2f), prevPeg, peg, true);
                                GameManager.Instance.AddTurnScore(ComboSuperLongshotPoints);
                                GameManager.Instance.IncrementGameEndValue("super_long_shot_combo", 1);
                                EndTurnScoreAnim.Instance.AddSpecial(ComboSuperText, ComboSuperColor);
                            }
                        }
                    }
                }
            }

            // Every peg, whatever its mode, becomes the new prevPeg, so a non-red peg between two
            // red ones breaks the long shot.
            prevPeg = peg;
        }
        else
        {
            prevPeg = peg;
        }

        // Restarts the recorded path at the ball's current position whenever the new prevPeg is
        // red-type; otherwise the old list is kept and Update stops adding to it.
        if (prevPeg.Mode == Pinn.PegMode.Red || prevPeg.Mode == Pinn.PegMode.TwoHits || prevPeg.Mode == Pinn.PegMode.ThreeHits)
        {
            ballPositions.Clear();
            lastPos = CurrentBall.transform.position;
            ballPositions.Add(CurrentBall.transform.position);
        }
    }
}
