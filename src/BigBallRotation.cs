/*
 * Gives the body a START_TOURQUE kick at start, then on every collision drops its spin and applies
 * a new torque that opposes its horizontal motion and grows with its squared speed.
 */
using UnityEngine;

public class BigBallRotation : MonoBehaviour
{
	public float START_TOURQUE;
	public float MAX_TORQUE = 5;
	public float MAX_VELOCITY = 15;

	private Rigidbody2D rigid;
	// Use this for initialization
	void Start ()
	{
		rigid = gameObject.GetComponent<Rigidbody2D> ();
		gameObject.GetComponent<Rigidbody2D> ().AddTorque (START_TOURQUE);

	}
	
	// Update is called once per frame
	void Update ()
	{

	
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		rigid.angularVelocity = 0;

		float direction;
		direction = rigid.velocity.x>0?-1:1;
		// The squared speed is capped at MAX_VELOCITY, so the torque never exceeds MAX_TORQUE. For
		// example, velocity (3, 0) gives 9, then 9/15*5 = 3, applied as -3 because x > 0.
		float speed=Mathf.Clamp(rigid.velocity.sqrMagnitude,0,MAX_VELOCITY);
		float torque = speed/MAX_VELOCITY*MAX_TORQUE;

		gameObject.GetComponent<Rigidbody2D> ().AddTorque (torque*direction);
	}
}
