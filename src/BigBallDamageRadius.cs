/*
 * When this object collides, every explodable collider within DamageRadius of its own position is
 * hit. Only the collider it touched gets "Hit"; the others get "HitWithoutSound".
 */
using UnityEngine;

public class BigBallDamageRadius : MonoBehaviour {
	public float DamageRadius = 1f;

	void OnCollisionEnter2D(Collision2D coll) {
		Collider2D[] overlaps = Physics2D.OverlapCircleAll (transform.position, DamageRadius);

		foreach (Collider2D col in overlaps) {
			if(Utils.IsExplodable(col.gameObject)) {
				if(col == coll.collider) {
					col.gameObject.SendMessage("Hit");
				} else {
					col.gameObject.SendMessage("HitWithoutSound");
				}
			}
		}
	}
	
	public virtual void OnDrawGizmos() {
		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere(transform.position, DamageRadius);
	}
}
