/*
 * Runs a bucket that slides back and forth between two x points, rises into view or sinks out of
 * it, and swaps with its big or normal counterpart when the big-bucket power-up changes. Movement
 * is gated by shouldMove, which StopMovement clears and the ResumeMovementAfterDelay coroutine
 * sets again. That coroutine is started by name so that pausing can cancel it. When a ball is
 * destroyed inside an active bucket, the bucket plays its effects, stops, and resumes after 1.7
 * seconds unless the first-time tutorial is shown.
 */
using UnityEngine;
using System.Collections;

public class Bucket : MonoBehaviour {
	public enum BucketType {
		Normal,
		Big
	}

	public BucketType type;
	public GameObject NormalBucket;
	public GameObject BigBucket;
	public GameObject FreeBallTextMesh;
	public BadgeAnimationController PowerUpImage;
	public GameObject FirstTimeInBucket;

	public tk2dTextMesh ScoreTextMesh;
    public AudioClip BucketScoreSound;

	bool _isActive;
	public float PointAX;
	public float PointBX;
	public float DurationInSeconds;
	float destinationX;
	float moveSpeed;
	float baseY;
	bool shouldMove = true;

	public bool IsMain; // to know is it a first bucket or not
	
	/// <summary>
	/// MainBucket is set in Awake by the instance flagged IsMain; LastBucket is set by whichever
	/// bucket was enabled most recently.
	/// </summary>
	public static Bucket MainBucket;
	public static Bucket LastBucket;

	public float Direction {
		get { return destinationX; }
	}
	
	void Awake() {
		baseY = transform.position.y;

		if(IsMain) {
			MainBucket = this;
		}
	}

	void Start () {
        GetComponent<ParticleSystem>().Stop();
        GetComponent<ParticleSystem>().Clear();
        
		destinationX = PointBX;
		// One pass takes DurationInSeconds: points -2 and 2 with 4 seconds give 1 unit per second.
		moveSpeed = Mathf.Abs(PointAX - PointBX) / DurationInSeconds;
		_isActive = true;

		if(type == BucketType.Normal) {
			StartCoroutine("ResumeMovementAfterDelay", 0);
		}

		// These two subscriptions are made once here and removed on the last peg hit or in
		// OnDestroy, not in OnDisable.
		PowerUpBase.Activated += OnPowerUpBigBucket;
		PowerUpBase.Deactivated += HandleBigBucketDeactivated;
	}

	void OnEnable() {
		Pinn.OnLastPegHit += HandleOnLastPegHit;

		// Watch for ball destruction.
		Ball.OnDestroyed += OnBallDestroyed;

		// Watch for pausing of game.
		GameManager.OnPauseStateChanged += HandlePauseStateChange;
		
		LastBucket = this;
	}

	void FixedUpdate() {
		if(!shouldMove || Singleton<GameManager>.Instance.CurLevelState == GameManager.PlayState.Paused) {
			return;
		}

		// Inside FixedUpdate, Time.deltaTime returns the fixed step. MoveTowards lands exactly on
		// the target, so the equality test below reliably flips the direction.
		PositionX = Mathf.MoveTowards(PositionX, destinationX, moveSpeed * Time.deltaTime);
		
		if(PositionX == destinationX) {
			if(destinationX == PointAX) {
				destinationX = PointBX;
			} else {
				destinationX = PointAX;
			}
		}
	}

	private void HandleOnLastPegHit() {
		gameObject.SetActive(false);
		PowerUpBase.Activated -= OnPowerUpBigBucket;
		PowerUpBase.Deactivated -= HandleBigBucketDeactivated;		
	}

	public void SetBucketUp() {
		if(Singleton<GameManager>.Instance.CurLevelState == GameManager.PlayState.Paused || Singleton<GameManager>.Instance.CurLevelState == GameManager.PlayState.Playing || Singleton<GameManager>.Instance.CurLevelState == GameManager.PlayState.Complete) {
			// && binds before ||, so the bucket shows when at least one peg is complete on a level
			// above 0, and always on level 0.
			if(Pinn.NumberOfCompletePegs > 0 && Singleton<GameManager>.Instance.CurrentLevel > 0 || Singleton<GameManager>.Instance.CurrentLevel == 0) {
				SetActive(true, PositionX, destinationX);
			}
		}	
	}

	public void SetBucketDown() {
		SetActive(false, PositionX, destinationX);
	}

	void SetActive(bool isActive, float startPositionX, float destination) {
		// Repeated calls with the same state do nothing, so the slide coroutines are not started
		// twice.
		if(isActive == _isActive) {
			return;
		}

		_isActive = isActive;
		// The object is activated even when lowering, because coroutines cannot run on an inactive
		// object; GoDown deactivates it at the end.
		gameObject.SetActive(true);
		PositionX = startPositionX;
		
		// Only the sign of the passed x coordinate matters: a positive value heads to the larger
		// endpoint, while zero or a negative value heads to the smaller one.
		if(destination > 0) {
			destinationX = Mathf.Max(PointAX, PointBX);
		} else {
			destinationX = Mathf.Min(PointAX, PointBX);
		}
		
		if(_isActive) {
			StartCoroutine(GoUp());
			StartCoroutine("ResumeMovementAfterDelay", 0);
		} else {
			StartCoroutine(GoDown());
			StopMovement();
		}
	}

	IEnumerator GoUp() {
		const float lowY = 2f;
		
		// Rises 2 units at 3 units per second, about 0.67 seconds. If the game paused meanwhile
		// and the resume coroutine has set shouldMove, movement is stopped again.
		yield return StartCoroutine(SlideY(baseY - lowY, baseY, 3f));

		if(Singleton<GameManager>.Instance.CurLevelState == GameManager.PlayState.Paused && shouldMove) {
			HandlePauseStateChange(true);
		}
	}

	IEnumerator GoDown() {
		const float lowY = 2f;
		
		yield return StartCoroutine(SlideY(baseY, baseY-lowY, 3f));

		// Checked after the slide because the bucket may have been raised again while it was
		// sinking.
		if(!_isActive) {
			gameObject.SetActive(false);
		}
	}

	IEnumerator SlideY(float y, float yTarget, float speed) {
		while(y != yTarget) {
			y = Mathf.MoveTowards(y, yTarget, Time.deltaTime * speed);
			// Moves by the difference, so x and z stay as they are while y follows the stepped
			// value.
			transform.Translate(0, y - transform.position.y, 0);
			yield return new WaitForEndOfFrame();
		}
	}

	/// <summary>
	/// A zero or negative delay waits one frame. After the wait, movement resumes and the free-ball
	/// text and badge animations are reset.
	/// </summary>
	IEnumerator ResumeMovementAfterDelay(float seconds) {
		if(seconds > 0)	{
			yield return new WaitForSeconds(seconds);
		} else {
			yield return null;
		}

		// Null checking BEFORE updating value in memory.
		if(gameObject != null)	{
			shouldMove = true;
			
			Animator freeBallAnimator = FreeBallTextMesh.GetComponent<Animator>();
			if(freeBallAnimator != null) {
				freeBallAnimator.SetBool("Free Ball Received", false);
			}
			
			if(PowerUpImage != null) {
				PowerUpImage.StopAnimation();
			}
		}
	}

	public void StartMovement(float delay = 0.5f) {
		StartCoroutine("ResumeMovementAfterDelay", delay);
	}

	public void StopMovement() {
		shouldMove = false;
	}

	void OnPowerUpBigBucket() {
		// Only a normal bucket reacts here: it raises the big bucket at its own position and
		// direction, then lowers itself.
		if(PowerUpBase.IsPowerUpActive(typeof(BigBucketPowerUp)) && type == BucketType.Normal) {
			Bucket bigBc = (Bucket)BigBucket.GetComponent(typeof(Bucket));
			if(!bigBc.gameObject.activeSelf) {
				bigBc.SetActive(true, PositionX, destinationX);
			}
			if(_isActive) {
				SetActive(false, PositionX, destinationX);
			}
		}
	}
	
	void OnDestroy() {
		StopCoroutine("ResumeMovementAfterDelay");
		PowerUpBase.Activated -= OnPowerUpBigBucket;
		PowerUpBase.Deactivated -= HandleBigBucketDeactivated;
	}
	
	void OnDisable() {
		Pinn.OnLastPegHit -= HandleOnLastPegHit;
	    Ball.OnDestroyed -= OnBallDestroyed;
	    GameManager.OnPauseStateChanged -= HandlePauseStateChange;
	}
	
	void OnBallDestroyed(bool inBucket) {
		if (gameObject == null || !gameObject.activeSelf) {
			return;
		}

		if(inBucket) {
			HandleBallInBucket();
		}
	}

	void HandleBigBucketDeactivated() {
	    // When the power-up ends, the big bucket hands back to the normal one; if the power-up is
	    // still active, a normal bucket hands over to the big one instead.
	    if (type == BucketType.Big && !PowerUpBase.IsPowerUpActive(typeof(BigBucketPowerUp)) && NormalBucket != null) {
	        var normalBucket = (Bucket)NormalBucket.GetComponent(typeof(Bucket));
	        if (normalBucket != null) {
	            normalBucket.SetActive(true, PositionX, destinationX);
	            SetActive(false, PositionX, destinationX);
	        }
	    } else if (type == BucketType.Normal && PowerUpBase.IsPowerUpActive(typeof(BigBucketPowerUp)) && BigBucket != null) {
	        var largeBucket = (Bucket)BigBucket.GetComponent(typeof(Bucket));
	        if(largeBucket != null) {
	            largeBucket.SetActive(true, PositionX, destinationX);
	            SetActive(false, PositionX, destinationX);
	        }
	    }
	}

	void HandleBallInBucket() {
        // Stop and Clear before Play restart the burst from no particles.
        GetComponent<ParticleSystem>().Stop();
        GetComponent<ParticleSystem>().Clear();

        GetComponent<ParticleSystem>().Play();
        
		StopMovement();
		Animator anim = FreeBallTextMesh.GetComponent<Animator>();
		if(anim != null) {
			anim.SetBool("Free Ball Received", true);
		}

		if(PowerUpImage != null) {
			PowerUpImage.PowerUpFreeBallTextMesh.text = "FREE BALL";
			PowerUpImage.StartAnimation();
		}
		
		if(gameObject.activeSelf) {
            // Started by name; in the usual case it schedules the movement resume 1.7 seconds
            // later.
            StartCoroutine("ResumeAfterBallDestroy", 1.7f);        
		}
	}

	IEnumerator ResumeAfterBallDestroy(float delay) {
		
        // On the first catch, the flag is saved, the event is tracked and the tutorial object is
        // shown, and movement is not resumed here.
        if(IsFirstTimeInBucket()) {
            UserData.SetValue("ball_in_bucket", 1, true);
            Singleton<AnalyticsManager>.Instance.Track("bucket_tutorial");
			FirstTimeInBucket.SetActive(true);
			yield return null;
		} else {
			StartCoroutine("ResumeMovementAfterDelay", delay);
			yield return new WaitForSeconds(delay);
		}
	}

	bool IsFirstTimeInBucket () {
        // True only if the flag was never set and the last open level is below 5; missing values
        // default to 0 and 1.
        return UserData.GetValueInt("ball_in_bucket", 0) == 0 && UserData.GetValueInt("LastOpenLevel", 1) < 5;
	}

	float PositionX {
		get {
			return transform.position.x;
		}
		set {
			transform.position = new Vector3(value, transform.position.y, transform.position.z);
		}
	}

	void HandlePauseStateChange(bool paused) {
		if(paused) {
			// Cancelling the pending resume keeps it from setting shouldMove again while the game
			// is paused.
			StopCoroutine("ResumeMovementAfterDelay");
			StopMovement();
		} else {
			if(gameObject.activeSelf) {
				StartCoroutine("ResumeMovementAfterDelay", 0f);
			}
		}
	}
	
	/// <summary>
	/// Stops the bucket while a power-up animation plays and resumes movement one frame after the
	/// animation ends.
	/// </summary>
	public void HandlePowerUpAnimStateChange(bool started) {
		if(gameObject != null && gameObject.activeSelf) {
			if(started) {
				StopMovement();
			} else {
				StartCoroutine("ResumeMovementAfterDelay", 0);
			}
		}
	}

    //SHOWS SCORE AFTER BALL DESTRUCTION IN BUCKET AREA
    public void ShowScore(int score) {
        GetComponent<ParticleSystem>().Stop();
        GetComponent<ParticleSystem>().Clear();
        
        GetComponent<ParticleSystem>().Play();
        
        ScoreTextMesh.text = score.ToString();
        // tk2d text meshes rebuild only on Commit, so the new score shows after this call.
        ScoreTextMesh.Commit();
        
        Animator anim = ScoreTextMesh.GetComponent<Animator>();
        if (anim != null) {
            anim.SetTrigger("Show Score");
        }
        Singleton<GameManager>.Instance.PlayFx(BucketScoreSound);
    }
}
