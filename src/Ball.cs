using UnityEngine;
using System;
using System.Collections.Generic;

public class Ball : MonoBehaviour {
	public enum TrailType {
		Regular,
		Starry
	}

	public delegate void BallDestroyed(bool inBucket);
	public static event BallDestroyed OnDestroyed;

	public delegate void BallHitPeg(Pinn peg, bool isHit);
	public event BallHitPeg OnBallHitNewPeg;

	public event Action OnBallHitBucketSide;
	public event Action OnBallGotTrapped;
	public event Action OnBallReleasedFromTrap;

	public ParticleSystem RegularTrail;
	public ParticleSystem StarryTrail;

	private static List<Ball> ballsInPlay = new List<Ball>();

	private bool isDestroyed;
	private float bottomY = float.MinValue;

	public static Ball Main { get; private set; }

	public static bool IsActive {
		get { return ballsInPlay.Count > 0; }
	}

	void Awake() {
		EnterPlay();
	}

	void Start() {
		if (Camera.main != null) {
			bottomY = Camera.main.ScreenToWorldPoint(Vector3.zero).y - 1f;
		}

		GameManager.OnPauseStateChanged += HandlePauseStateChange;

		if (Singleton<GameManager>.Instance.CurLevelState == GameManager.PlayState.Paused) {
			HandlePauseStateChange(true);
		}
	}

	void Update() {
		if (transform.position.y < bottomY) {
			DestroyBall(false);
		}
	}

	void OnDestroy() {
		GameManager.OnPauseStateChanged -= HandlePauseStateChange;
		LeavePlay();
	}

	void HandlePauseStateChange(bool paused) {
		GetComponent<Rigidbody2D>().simulated = !paused;
	}

	void OnCollisionEnter2D(Collision2D coll) {
		HandleContact(coll.collider);
	}

	void OnTriggerEnter2D(Collider2D other) {
		HandleContact(other);
	}

	void HandleContact(Collider2D other) {
		if (other.CompareTag("InBucket")) {
			DestroyBall(true);
		} else if (other.CompareTag("Finish")) {
			DestroyBall(false);
		} else if (other.CompareTag("Bucket")) {
			if (OnBallHitBucketSide != null) {
				OnBallHitBucketSide();
			}
		}
	}

	public void CheckCombo(Pinn peg, bool isHit) {
		if (OnBallHitNewPeg != null) {
			OnBallHitNewPeg(peg, isHit);
		}
	}

	public void SetTrail(TrailType trailType) {
		if (RegularTrail != null) {
			RegularTrail.gameObject.SetActive(trailType == TrailType.Regular);
		}

		if (StarryTrail != null) {
			StarryTrail.gameObject.SetActive(trailType == TrailType.Starry);
		}
	}

	public void SetGotTrapped() {
		LeavePlay();

		if (OnBallGotTrapped != null) {
			OnBallGotTrapped();
		}

		if (OnDestroyed != null) {
			OnDestroyed(false);
		}
	}

	public void SetReleasedFromTrap() {
		EnterPlay();

		if (OnBallReleasedFromTrap != null) {
			OnBallReleasedFromTrap();
		}
	}

	public void DestroyBall(bool inBucket) {
		if (isDestroyed) {
			return;
		}

		isDestroyed = true;
		LeavePlay();
		Destroy(gameObject);

		if (OnDestroyed != null) {
			OnDestroyed(inBucket);
		}
	}

	void EnterPlay() {
		if (!ballsInPlay.Contains(this)) {
			ballsInPlay.Add(this);
		}

		if (Main == null) {
			Main = this;
		}
	}

	void LeavePlay() {
		ballsInPlay.Remove(this);

		if (Main == this) {
			Main = ballsInPlay.Count > 0 ? ballsInPlay[0] : null;
		}
	}
}
