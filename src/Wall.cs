using UnityEngine;

public class Wall : MonoBehaviour 
{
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
		if( coll.gameObject.CompareTag("Ball") )
		{
			// Only Ball-tagged objects make a sound, and only when a clip is set.
			if( BounceSound != null )
			{
				Singleton<GameManager>.Instance.PlayFx( BounceSound );
			}
		}
	}
}
