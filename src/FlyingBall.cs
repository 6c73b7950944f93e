/*
 * Makes a ball fly after it hits anything but a wall: each such collision restarts a short window
 * in which FixedUpdate pushes it with a fixed force, then the animation is switched off and a
 * still sprite shown. While alive it also plays a looping sound and sets every peg's hit limit,
 * restoring the configured limit when destroyed.
 */
using System.Collections;
using UnityEngine;

public class FlyingBall : MonoBehaviour {
    [Tooltip("The duration (in seconds) that the force should be applied to the ball after a collision")]
    [SerializeField]
    private float forceDuration = 0.3f;

    [Tooltip("A vector that describes the force that will be applied to the ball upon collision")]
    [SerializeField]
    private Vector2 forceToApply = Vector2.up.normalized * 0.001f;

    [Tooltip("A delay to add (in seconds) after colliding with an object, before the ball starts to fly")]
    [SerializeField]
    private float activationDelay;

    [SerializeField]
    private int MaxPegHits;

    private bool shouldApplyForce;
    private float currentForceDuration;
    private Rigidbody2D rigid;
    private Animator animator;

    [SerializeField]
    private Sprite image;

    [SerializeField]
    private SpriteRenderer sr;
    public AudioClip StartSoundEffect;
    public AudioClip LoopSoundEffect;
    private SoundPoolItem soundLoopItem;

    void Start() {
        rigid = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();

        transform.localRotation = Quaternion.identity;
        GetComponent<SpriteRenderer>().sprite = null;

        Singleton<GameManager>.Instance.PlayFx(StartSoundEffect);
        soundLoopItem = Singleton<GameManager>.Instance.PlaySoundFromPool(LoopSoundEffect, true);
        SetMaxHits(MaxPegHits);
    }

    void OnDisable() {
        if (soundLoopItem != null) {
            soundLoopItem.gameObject.SetActive(false);
        }
    }

    private void SetMaxHits(int hits){
        Pinn[] pinns = FindObjectsOfType<Pinn>();
        foreach(Pinn pin in pinns){
            pin.SetMaxHits(hits);
        }
    }

    private void OnDestroy() {
        // The restored limit comes from the 'peg_max_hits' setting with 8 as the default; a value
        // that is not an integer makes int.Parse throw.
        int currentMaxPegHits = int.Parse(SettingsData.GetDefault("peg_max_hits", "8"));
        SetMaxHits(currentMaxPegHits);
    }

    private void FixedUpdate() {
        if (Singleton<GameManager>.Instance.CurLevelState != GameManager.PlayState.Paused 
            && shouldApplyForce) {
            
            rigid.AddForce(forceToApply);
            // In FixedUpdate Time.deltaTime gives the fixed step, so with the 0.3 s default and a
            // 0.02 s step the force runs for about 15 or 16 steps before the timer passes the
            // limit.
            currentForceDuration += Time.deltaTime;

            if (currentForceDuration > forceDuration) {
                StartCoroutine("DeactivateAnimation");
                shouldApplyForce = false;
                currentForceDuration = 0f;
            }
        }
    }

    IEnumerator DeactivateAnimation() {
        yield return new WaitForSeconds(.5f);
        animator.enabled = false;
        sr.sprite = image;
    }

    private IEnumerator OnCollisionEnter2D(Collision2D coll) {
		if (ShouldAddForce(coll.gameObject)) {
            // Waiting here lets a collision that happens while paused take effect once play
            // resumes.
            while( Singleton<GameManager>.Instance.CurLevelState == GameManager.PlayState.Paused ) {
                yield return null;
            }

			currentForceDuration = 0f;
			// Stopping by name works because DeactivateAnimation is started by name; it cancels a
			// pending switch to the still sprite so a new hit keeps the animation running.
			StopCoroutine("DeactivateAnimation");

			if (activationDelay > 0f) {
				StartCoroutine(ActivateWithDelay(activationDelay));
			}
			else {
				Activate();
			}
		}
	}

    private bool ShouldAddForce(GameObject go) {
        return go.tag != "Wall";
    }

    private IEnumerator ActivateWithDelay(float delay) {
        yield return new WaitForSeconds(delay);
        Activate();
    }

    private void Activate() {
        shouldApplyForce = true;
        animator.enabled = true;
    }
}
