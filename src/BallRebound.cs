using UnityEngine;

/// <summary>
/// Removes a ball that stays within MaxDistance of one point for more than MaxTime seconds during
/// play or bonus time. The player gets bonus score or a free ball in return.
/// </summary>
public class BallRebound : MonoBehaviour {
	public Ball AttachedBall;
	public float MaxTime = 5;
	public float MaxDistance = 1.5f;
	public SpriteRenderer BallSpriteRenderer;
	
	private Vector2 prevPosition;
	private float timeStamp;
    /// <summary>
    /// Static so that UpdateEndScore changes it for every instance. It stays 500 until
    /// UpdateEndScore runs.
    /// </summary>
    private static int EndScore = 500;
    private static BadgeAnimationController PowerUpImage;
    private bool isStuck;
    public FakeBallAnimation FakeBall;
    private bool isBallTrapped;

    void OnEnable() {
        AttachedBall.OnBallGotTrapped += HandleOnBallGotTrapped;
        AttachedBall.OnBallReleasedFromTrap += HandleOnBallReleasedFromTrap;
    }

    void OnDisable() {
        AttachedBall.OnBallGotTrapped -= HandleOnBallGotTrapped;
        AttachedBall.OnBallReleasedFromTrap -= HandleOnBallReleasedFromTrap;
    }

    void HandleOnBallGotTrapped() {
        // A trapped ball is never checked. Clearing the timer means time spent in the trap does
        // not count after release.
        isBallTrapped = true;
        timeStamp = 0;
    }

    void HandleOnBallReleasedFromTrap() {
        isBallTrapped = false;
        timeStamp = 0;
    }

    void Start () {
		// Keep track of the initial position.
		prevPosition = transform.position;
		
		// Attempt to auto assign the power up animation.
		if(PowerUpImage == null) {
			PowerUpImage = FindObjectOfType<BadgeAnimationController>();
		}
		
		// Attempt to auto assign the sprite renderer.
		if(BallSpriteRenderer == null) {
			BallSpriteRenderer = GetComponent<SpriteRenderer>();
		}
	}

	void Update() {
		// Stop tracking if the ball is stuck.
		if(isStuck || isBallTrapped) return;

		// Check if the ball is stuck in a level during Play or Bonus time.
		if((Singleton<GameManager>.Instance.CurLevelState == GameManager.PlayState.Playing) || (Singleton<GameManager>.Instance.CurLevelState == GameManager.PlayState.BonusTime)) {
			CheckIfStuck();
		}
	}

	void OnCollisionEnter2D(Collision2D coll) {
		// Reset the timestamp if the ball hits a peg.
		if(coll.collider.gameObject.IsExplodable() || (coll.gameObject.IsExplodable() && coll.gameObject.name != "Pegs_Group")) {
			// Peg contacts restart the wait, so a ball bouncing in place among pegs is not treated
			// as stuck.
			timeStamp = 0;
		}
	}

    void CheckIfStuck() {
		// Reset prev position and timestamp if the ball has moved.
		if(Vector2.Distance(prevPosition, transform.position) > MaxDistance) {
			// The anchor moves only when the ball leaves the MaxDistance radius, so small jitter
			// keeps adding time. With 5 and 1.5, staying within 1.5 units for over 5 seconds
			// counts as stuck.
			prevPosition = transform.position;
			timeStamp = 0;
			return;
		}

		// Increment the timestamp.
		timeStamp += Time.deltaTime;
		
		// If we've waited long enough, then do something.
		if(timeStamp > MaxTime) {
			// Set first so Update stops checking even though the ball is destroyed below.
			isStuck = true;
            //Check if it is endgame score bucket
            if (Singleton<GameManager>.Instance.EndedSuccess || Singleton<GameManager>.Instance.CurLevelState == GameManager.PlayState.BonusTime) {
                // On success or during bonus time, a stuck ball earns EndScore instead of a free
                // ball.
                Singleton<GameManager>.Instance.AddTurnScore(EndScore);
            } else {
                //Show free ball animation 
                Singleton<GameManager>.Instance.AddBalls(1);
                // The free ball is granted even without a badge. Only the flying animation needs
                // one.
                if(PowerUpImage != null) {
                    FakeBallAnimation fakeBallAnimation = (FakeBallAnimation)Instantiate(FakeBall);
                    fakeBallAnimation.transform.localScale = transform.localScale;
                    fakeBallAnimation.transform.rotation = BallSpriteRenderer.transform.rotation;
                    fakeBallAnimation.FakeSpriteRenderer.sprite = BallSpriteRenderer.sprite;
                    fakeBallAnimation.FakeSpriteRenderer.color = BallSpriteRenderer.color;
                    fakeBallAnimation.StartPosition = BallSpriteRenderer.transform.position;
                    fakeBallAnimation.EndPosition = PowerUpImage.transform.position;
                    fakeBallAnimation.PowerUpImage = PowerUpImage;
                    fakeBallAnimation.FreeBallText = "Rebound!";
                }
            }
            AttachedBall.DestroyBall(false);
		}
	}

    public static void UpdateEndScore() {
        EndScore = SettingsData.GetDefaultInt("end_game_bucket_1_score", 500);
    }
}
