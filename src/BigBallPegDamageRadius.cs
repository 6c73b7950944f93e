/*
 * Reacts only to a Pinn that is not yet hit or has just been hit. It then hits every explodable
 * collider within DamageRadius of that peg's position, not this object's. The struck peg gets
 * "Hit" and the others get "HitWithoutSound".
 */
using UnityEngine;

public class BigBallPegDamageRadius : MonoBehaviour
{
	public float DamageRadius = 1f;

	void OnCollisionEnter2D(Collision2D coll)
	{
		Pinn pinn = coll.collider.GetComponent<Pinn>();
		if (pinn != null)
		{
			if (!pinn.IsHit || pinn.JustGotHit)
			{
				DoHit(coll.collider);
			}
		}
	}

	private void DoHit(Collider2D collider)
	{
		Collider2D[] overlaps = Physics2D.OverlapCircleAll(collider.transform.position, DamageRadius);

		foreach (Collider2D col in overlaps)
		{
			if (Utils.IsExplodable(col.gameObject))
			{
				if (col == collider)
				{
					col.gameObject.SendMessage("Hit");
				}
				else
				{
					col.gameObject.SendMessage("HitWithoutSound");
				}
			}
		}
	}

	/// <summary>
	/// The gizmo draws the radius around this object, although the hits are measured around the
	/// peg.
	/// </summary>
	public virtual void OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere(transform.position, DamageRadius);
	}
}
