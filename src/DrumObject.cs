/*
 * Plays an entry sound when enabled. On each ball collision while hits remain, it replays the hit
 * animation, spends one hit through DrumPowerUpManager, nudges the ball and shakes the camera.
 * Once the animator reaches Finished, FinishPowerUp is called every frame.
 */
using UnityEngine;

public class DrumObject : MonoBehaviour {

	Animator anim;

    public AudioClip DrumEnter;
    public AudioClip DrumExit;
    public AudioClip DrumHit;

    void OnEnable() {
		GameManager.Instance.PlayFx(DrumEnter); 
	}

	void Start() {
		anim = GetComponent<Animator>();
	}	

	void Update() {
		if (anim.GetCurrentAnimatorStateInfo(0).IsName("Finished")) {
			DrumPowerUpManager.FinishPowerUp();
		}
	}

	void OnCollisionEnter2D(Collision2D coll) {
		if (coll.gameObject.GetComponent<Ball>() != null && DrumPowerUpManager.Hits > 0) {
			anim.Play("DrumHitAnim",0,0f);

            GameManager.Instance.PlayFx(DrumHit);
            DrumPowerUpManager.DecreaseHits(1);

			//deny freezing
			coll.rigidbody.AddForce(new Vector2(0, 0.02f));
			CameraShaker.Instance.Shake(new Vector3(0,0.01f), 0.2f, 0.1f, 20 );
		}
	}
}
