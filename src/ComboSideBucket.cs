/*
 * Awards a side-bucket combo when the first peg event after CurrentBall hits the bucket side is a
 * red peg struck with isHit false. OnBallHitBucketSide sets both flags and starts a path, which
 * Update extends while HitBucket holds. Any peg event then clears HitBucket, but HitBucketNow
 * lasts until the next Update, so ComboLongshot can still read it during that same peg event.
 */
using UnityEngine;
using System.Collections.Generic;

public class ComboSideBucket : ComboBase {
    public Ball CurrentBall;

    public string ComboText = "+SIDE BUCKET!";
    public Color ComboColor = Color.red;

    public bool HitBucket { get; private set; }
    public bool HitBucketNow { get; private set; }

    public static int ComboSideBucketPoints;

    private int ComboSideBucketMinLevel;

    private List<Vector3> ballPositions = new List<Vector3>();

    private Vector3 lastPos;
    private float posDistance = 0.3f;

    private void OnEnable()
    {
        CurrentBall.OnBallHitNewPeg += HandleOnBallHitNewPeg;
        CurrentBall.OnBallHitBucketSide += HandleOnBallHitBucketSide;
        GameManager.Instance.IncrementGameEndValue("side_bucket_combo", 0);
    }

    private void OnDisable()
    {
        CurrentBall.OnBallHitNewPeg -= HandleOnBallHitNewPeg;
        CurrentBall.OnBallHitBucketSide -= HandleOnBallHitBucketSide;
    }

    // Use this for initialization
    private void Start () {
        ComboSideBucketPoints = int.Parse(SettingsData.GetDefault("combo_sidebucket_score", "500"));
        ComboSideBucketMinLevel = int.Parse(SettingsData.GetDefault("combo_sidebucket_min_level", "4"));
        // Level 0 always keeps the combo enabled; otherwise it is disabled below the minimum
        // level.
        if (ComboSideBucketMinLevel > GameManager.Instance.CurrentLevel && GameManager.Instance.CurrentLevel != 0) {
            enabled = false;
        }
        HitBucket = false;
        HitBucketNow = false;
    }
	
    // Update is called once per frame
    private void Update () {
        
        if (HitBucket)
        {
            if (Vector3.Distance(lastPos, CurrentBall.transform.position) > posDistance)
            {
                lastPos = CurrentBall.transform.position;
                ballPositions.Add(CurrentBall.transform.position);
            }
        }
        else
        {
            HitBucketNow = false;
        }
    }
	
    private void HandleOnBallHitNewPeg (Pinn peg, bool isHit) {
        // Whatever the peg or isHit value, the bucket chain ends with this event. Only a red peg
        // earns points, so hitting a white peg first uses up the bucket hit.
        if (!isHit && HitBucket) {
            if(peg.Mode == Pinn.PegMode.Red)
            {
                ComboSideBucketStockManager.PlayAnimation(ballPositions, Utils.ClampPositionWithScreenMargin(peg.transform.position, 3.2f), peg);
                GameManager.Instance.AddTurnScore(ComboSideBucketPoints);
                GameManager.Instance.IncrementGameEndValue("side_bucket_combo", 1);
                EndTurnScoreAnim.Instance.AddSpecial(ComboText, ComboColor);
            }
            
        }
        HitBucket = false;
    }

    private void HandleOnBallHitBucketSide()
    {
        HitBucket = true;
        HitBucketNow = true;

        // Each bucket-side hit restarts the recorded path from the ball's current position.
        ballPositions.Clear();
        lastPos = CurrentBall.transform.position;
        ballPositions.Add(CurrentBall.transform.position);
    }
}
