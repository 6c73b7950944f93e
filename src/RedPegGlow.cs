using UnityEngine;

public class RedPegGlow : MonoBehaviour {
	public Pinn peg;

	void LateUpdate() {
		if (peg == null || peg.IsHit) {
			Destroy(gameObject);
			return;
		}
		transform.position = peg.transform.position;
	}
}
