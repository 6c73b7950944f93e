/*
 * Spawns ToSpawn at a peg's position when this object collides with a peg that is unhit or was
 * just hit.
 */
using UnityEngine;

public class SpawnOnHit : MonoBehaviour {
	public Transform ToSpawn;
	
	void OnCollisionEnter2D(Collision2D coll)
	{
		Transform coll_t = coll.collider.transform;
		Pinn peg = coll_t.GetComponent<Pinn>();
		if (peg != null)
		{
			if (!peg.IsHit || peg.JustGotHit)
			{
				Instantiate(ToSpawn, coll_t.position, Quaternion.identity);
			}
		}
	}
}
