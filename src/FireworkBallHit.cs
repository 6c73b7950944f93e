/*
 * When the ball hits a peg, spawns a red firework trail at the peg, angled by the incoming
 * direction against the contact normal.
 */
using UnityEngine;

public class FireworkBallHit : MonoBehaviour
{
	public GameObject FireworkTrail;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.gameObject.GetComponent<Pinn>() != null)
		{
			GameObject trail = Object.Instantiate(FireworkTrail);
			float z = Vector2.Angle(-coll.relativeVelocity, coll.contacts[0].normal);
			// Vector2.Angle is unsigned (0 to 180), so a positive cross-product z flips the result
			// onto the 180 to 360 side.
			if (Vector3.Cross(-coll.relativeVelocity, coll.contacts[0].normal).z > 0f)
			{
				z = 360f - z;
			}
			trail.GetComponent<FireworkTrail>().Go(null, coll.transform.position, z, Color.red);
		}
	}
}
