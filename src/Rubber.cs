/*
 * Bouncy surface: on any collision it plays a sound, restarts its animation, nudges the body
 * upward and gives near-vertical balls a sideways push.
 */
using UnityEngine;

public class Rubber : MonoBehaviour 
{
	public Animator AnimatorControl;
	public AudioClip BounceSound;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnCollisionEnter2D( Collision2D coll )
	{
		Singleton<GameManager>.Instance.PlayFx( BounceSound );
		AnimatorControl.Play( "StartAnim", -1, 0f );

		coll.rigidbody.AddForce( new Vector2(0f, 0.02f) );

		if( Mathf.Abs(coll.rigidbody.velocity.x) < 0.3f )
		{
			var ballVel = coll.rigidbody.velocity;
			// Speeds under 0.3 get 0.4 to 0.6 added in their own direction, so 0.1 becomes 0.5 to
			// 0.7. Mathf.Sign returns 1 for zero, so a straight drop goes right.
			ballVel.x += Mathf.Sign(ballVel.x) * UnityEngine.Random.Range(0.4f, 0.6f);
			coll.rigidbody.velocity = ballVel;
		}
	}
}
