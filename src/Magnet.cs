using UnityEngine;

public class Magnet : MonoBehaviour {
	public bool TurnedOn;
	public float MagnetForce;
	public AudioClip hitSoundFX;

	private Animator animator;

	void Start() {
		animator = GetComponent<Animator>();
		if (animator != null) {
			animator.SetBool("TurnedOn", TurnedOn);
		}
	}

	void OnCollisionEnter2D(Collision2D coll) {
		if (Singleton<GameManager>.Instance.CurLevelState == GameManager.PlayState.BonusTime) {
			return;
		}
		Singleton<GameManager>.Instance.PlayFx(hitSoundFX);
		TurnedOn = !TurnedOn;
		if (animator != null) {
			animator.SetBool("TurnedOn", TurnedOn);
		}
	}

	void OnTriggerStay2D(Collider2D other) {
		if (!TurnedOn || !other.CompareTag("Ball")) {
			return;
		}
		Rigidbody2D body = other.attachedRigidbody;
		if (body == null || body.isKinematic) {
			return;
		}
		Vector2 toMagnet = transform.position - other.transform.position;
		if (toMagnet.sqrMagnitude > 0.0001f) {
			body.AddForce(toMagnet.normalized * MagnetForce);
		}
	}
}
