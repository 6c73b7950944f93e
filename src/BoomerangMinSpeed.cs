/*
 * Every physics step keeps the spin direction but clamps its size between MinAnguarSpeed and
 * MaxAngularSpeed; zero spin counts as positive.
 */
using UnityEngine;

public class BoomerangMinSpeed : MonoBehaviour
{
	public float MinAnguarSpeed;
	public float MaxAngularSpeed;

	private Rigidbody2D rigid;   

	// Use this for initialization
	void Start ()
	{
		rigid = GetComponent<Rigidbody2D>();
	}

	void FixedUpdate ()
	{
		rigid.angularVelocity = Mathf.Sign(rigid.angularVelocity) * Mathf.Clamp(Mathf.Abs(rigid.angularVelocity), MinAnguarSpeed, MaxAngularSpeed);
	}
}
