using UnityEngine;

public class ForceField : MonoBehaviour {
	public bool TurnedOn;
	public float ForceAmount;
	public float ForceAmountBigBall;

	void OnTriggerStay2D(Collider2D other) {
		if (!TurnedOn || !other.CompareTag("Ball")) {
			return;
		}
		Rigidbody2D body = other.attachedRigidbody;
		if (body == null || body.isKinematic) {
			return;
		}
		float amount = other.GetComponent<BigBallDamageRadius>() != null ? ForceAmountBigBall : ForceAmount;
		body.AddForce(transform.up * amount);
	}
}
