/*
 * Spawns two extra balls from the Ball resource at Position and plays the created sound. One ball
 * is launched right and tinted green, the other left and tinted red. Each gets an upward speed
 * between 4 and 8 and gravity scale 1.
 */
using UnityEngine;

public class ThreeBallsPowerUp : PowerUpBase {
	AudioClip createdSound;
	
	public ThreeBallsPowerUp()
	{
		// An object named ThreeBalls with ThreeBallsData must exist when the power-up is
		// constructed.
		GameObject config = GameObject.Find("ThreeBalls");
		createdSound = config.GetComponent<ThreeBallsData>().Created;
	}
	
	#region implemented abstract members of PowerUp
	public override void ApplyPowerUp ()
	{
		GameObject ball = Resources.Load("Ball") as GameObject;
		GameObject obj;
		
		obj = GameObject.Instantiate(ball) as GameObject;
		obj.transform.position = Position;
        obj.GetComponent<Rigidbody2D>().velocity = new Vector3(2, Random.Range(4f, 8f));
        obj.GetComponent<Rigidbody2D>().gravityScale = 1f;
		obj.GetComponent<SpriteRenderer>().color = Color.green;
			
		obj = GameObject.Instantiate(ball) as GameObject;
		obj.transform.position = Position;
        obj.GetComponent<Rigidbody2D>().velocity = new Vector3(-2, Random.Range(4f, 8f));
        obj.GetComponent<Rigidbody2D>().gravityScale = 1f;
		obj.GetComponent<SpriteRenderer>().color = Color.red;
		
		Singleton<GameManager>.Instance.PlayFx(createdSound);
	}
	#endregion
}
