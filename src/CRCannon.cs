/*
 * One cannon of the cannon rain. Shoot only sets the child Animator's Shoot trigger, and
 * CreateBall, reached through CannonRainCannon, spawns BallPrefab at BallExitPosition moving at
 * InitialBallVelocity.
 */
using UnityEngine;

public class CRCannon : MonoBehaviour 
{
	public GameObject BallPrefab;
	public Transform BallExitPosition;
	public Vector2 InitialBallVelocity;
	
	public void Shoot()
	{
		GetComponentInChildren<Animator>().SetTrigger("Shoot");
	}
	
	public void CreateBall()
	{
		GameObject ball = Object.Instantiate(BallPrefab) as GameObject;
		ball.transform.position = BallExitPosition.position;
		ball.GetComponent<Rigidbody2D>().velocity = InitialBallVelocity;
	}
}
