using UnityEngine;

public class BoomerangRotation : MonoBehaviour
{
	public float AngularVelocity;

	private Rigidbody2D rigid;

	// Use this for initialization
	void Start ()
	{
		rigid = gameObject.GetComponent<Rigidbody2D> ();
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	void FixedUpdate()
	{
		// Overwritten every physics step, so collisions never change the spin.
		rigid.angularVelocity = AngularVelocity;
	}
}
