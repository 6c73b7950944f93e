/*
 * Static front for one scene drum. Power-ups call SetPowerUp, the drum calls DecreaseHits per ball
 * hit and FinishPowerUp when its animation ends. Every static method goes through the instance set
 * in Start, so the manager must have started first. The hit counter is static and shared: a new
 * drum power-up while the drum shows adds to it, and cross-fades the drum back up if it was going
 * down or finished. Hitting the last peg hides the drum and counter.
 */
using UnityEngine;

public class DrumPowerUpManager : MonoBehaviour {

	static DrumPowerUpManager instance;

	public GameObject DrumSprite;
	public GameObject BunnyDrumSprite;
	public GameObject ElephantDrumSprite;
	static DrumObject drumObject;

	public tk2dTextMesh HitsText;

	Animator anim;

	static int hitCounts = 0;

	static PowerUpBase currentPowerUpBase;

    public static int Hits {
		get { return hitCounts; }
	}

	void Start() {
		instance = this;
		hitCounts = 0;
	}

	void OnEnable() {
		Pinn.OnLastPegHit += HandleOnLastPegHit;
	}

	void OnDisable() {
		Pinn.OnLastPegHit -= HandleOnLastPegHit;
	}

	void HandleOnLastPegHit () {
		if (instance.DrumSprite)
		{
			instance.DrumSprite.SetActive(false);
		}
		if (instance.HitsText && instance.HitsText.gameObject)
		{
			instance.HitsText.gameObject.SetActive(false);
		}
	}
					   	
	public static void SetPowerUp(int hits, PowerUpType powerupType, PowerUpBase powerUpBase) {
		// While a drum is showing, the sprite choice is locked, so a power-up of the other type
		// keeps the current sprite.
		bool drumActive = instance.DrumSprite && instance.DrumSprite.activeSelf;
		//assign one of the sprites
		if (powerupType == PowerUpType.BunnyDrum && !drumActive) {
			instance.DrumSprite = instance.BunnyDrumSprite;
		}
		else if (powerupType == PowerUpType.ElephantDrum && !drumActive) {
			instance.DrumSprite = instance.ElephantDrumSprite;
		}


		currentPowerUpBase = powerUpBase;

		instance.anim = instance.DrumSprite.GetComponent<Animator>();
		drumObject = instance.DrumSprite.GetComponent<DrumObject>();

		//start animation
		if (!instance.DrumSprite.activeSelf)
		{
			// A fresh drum replaces the count rather than adding, e.g. 3 hits set the counter to 3
			// whatever remained.
			hitCounts = hits;
			instance.DrumSprite.SetActive(true);
			if (Bucket.MainBucket && Bucket.MainBucket.gameObject.activeSelf)
			{
				Bucket.MainBucket.SetBucketDown();
			}

			instance.HitsText.gameObject.SetActive(true);

			instance.DrumSprite.transform.localPosition =  new Vector3(0.0f, -1.0f, 0.0f);
		} else {
			hitCounts += hits;
			instance.DrumSprite.SetActive(true);
			if (Bucket.MainBucket && Bucket.MainBucket.gameObject.activeSelf)
			{
				Bucket.MainBucket.SetBucketDown();
			}

			instance.HitsText.gameObject.SetActive(true);

			if (instance.anim.GetCurrentAnimatorStateInfo(0).IsName("DrumDownAnim") 
				|| instance.anim.GetCurrentAnimatorStateInfo(0).IsName("Finished")) {
				instance.anim.CrossFade("DrumUpAnim", 0.1f);
			}
		}

		// Prefixing string.Empty turns the number into text, e.g. 5 becomes "5".
		instance.HitsText.text = string.Empty + hitCounts;
	}
	
	public static void DecreaseHits(int hits) {
		hitCounts -= hits;
		instance.HitsText.text = string.Empty + hitCounts;
		// At zero or below the text clears, the drum animates down and the bucket rises;
		// FinishPowerUp follows later from DrumObject when the animator reaches Finished.
		if (hitCounts <= 0) {
			instance.HitsText.text = string.Empty;
			instance.anim.CrossFade("DrumDownAnim", 0.2f);

            Bucket.MainBucket.SetBucketUp();
            GameManager.Instance.PlayFx(drumObject.DrumExit);            
        }
    }

	public static void FinishPowerUp() {
		instance.DrumSprite.SetActive(false);
		instance.HitsText.gameObject.SetActive(false);
		PowerUpBase.SetActive(currentPowerUpBase, false);

	}
}
