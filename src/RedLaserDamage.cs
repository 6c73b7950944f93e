using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;

//This class is responsible for taking down pegs hurt by red laser after first peg hit.
public class RedLaserDamage : MonoBehaviour 
{
	//Reference to the damage segement image (a single rectangle stretched according to the segment size)
	public GameObject DamageSegment;

	//Prefab to instantiate on every hit, to simulate an explosion-ish effect
	public GameObject ExplosionPrefab;

    public AudioClip laserShot;

    //Cache the damage segments so as to not Instantiate them on every hit
	private GameObject[] damageSegments;
	
	//Reference to the ball object so as to send the necessary messages and destroy it at the end.
	private Ball ballReference;
	
	//Collected data points from the line trajectory
	private LaserTrajectoryData[] trajectory;
	
	
  	// Note that Awake always occurs before Start on every script
	void Awake()
    {
        //the object shouldnt move at all so velocity has to be 0
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        //Cache ball reference
		ballReference = GetComponent<Ball>();
		
		//Cache the destroyed pegs data in an array, so as to not use unnecessary resources on each hit
		List<LaserTrajectoryData> t = new List<LaserTrajectoryData>();
		// This needs a RedLaserTrajectory in the scene. Null targets are dropped, and the rest
		// keep their order, so each trajectory index matches a damage segment index.
		foreach (var item in FindObjectOfType<RedLaserTrajectory>().targetObjects)
        {
			if (item != null)
			{
				t.Add(item);
			}
		}
		
		trajectory = t.ToArray();
		
		//Cache the necessary damage segments so as not to create/destroy on each hit and just show/hide the needed ones
		int neededDamageSegments = trajectory.Length + 1;
		damageSegments = new GameObject[neededDamageSegments];
        for (int i = 0; i < neededDamageSegments; i++)
        {
			damageSegments[i] = Instantiate(DamageSegment);
			damageSegments[i].SetActive(false);
		}
	}
	
	// Use this for initialization
	void Start () 
	{
        Vector3 damageStart = GameManager.Instance.Canon.cannonTip.transform.position;

        GameManager.Instance.Canon.HideActiveTrajectory();
		
		//Start exploding first peg target found along the line
		for (int i = 0; i < trajectory.Length; i++) 
		{
			// From the second peg on, every segment starts at peg 0 instead of the previous peg.
			// With targets A, B, C the segments run tip→A, A→B, A→C.
			if (i == 1) //Shrink the beggining of the damage segment after the first peg so as not to damage it anymore
			{
				damageStart = trajectory[0].Position;
			}
			
			ShowDamage(i, damageStart, trajectory[i].Position);
            //Instantiate a new damage effect on every peg
			GameObject damageEffect = Instantiate(ExplosionPrefab);
			damageEffect.transform.position = trajectory[i].Position;
		}
		
		StartCoroutine(DestroyAfterWait());
	}
	
	IEnumerator DestroyAfterWait()
	{
		// The segments stay visible for 0.2 seconds before they are hidden and the pegs are told
		// to go.
		yield return new WaitForSeconds(0.2f);
		
		HideDamage();
		
		//Send necessary messages to destroy all the pegs 
		for (int i = 0; i < trajectory.Length; i++) 
		{
			// Only explodable targets get the message. Any other target is left in place.
			if(Utils.IsExplodable(trajectory[i].GameObject))
			{
				trajectory[i].GameObject.SendMessage("DestroyByPowerUpWithBlue");
			}
		}

		// destroy the ball after all pegs disapear
		if(PowerUp.AnimationGameObject == null)
		{
			ballReference.DestroyBall(false);
		}
		else if (!PowerUp.AnimationGameObject.activeSelf)
		{
			ballReference.DestroyBall(false);
		}
		else
		{
			while (PowerUp.AnimationGameObject.activeSelf) yield return new WaitForSeconds(0.1f);
			ballReference.DestroyBall(false);
		}
	}
	
	void HideDamage()
	{
		//Hide all the damage segments
		for (int i = 0; i < damageSegments.Length; i++)
		{
			damageSegments[i].SetActive(false);
		}
	}

	/// <summary>
	/// The segments are separate instances, not children, so they have to be destroyed here along
	/// with this object.
	/// </summary>
	void OnDestroy()
	{
		for (int i = 0; i < damageSegments.Length; i++)
		{
			Destroy(damageSegments[i]);
		}
	}
	
	void ShowDamage(int i, Vector2 start, Vector2 end)
	{
		//Show the damage segment and place it according to the start and end position of the line it damages
		damageSegments[i].SetActive(true);
		damageSegments[i].transform.position = start;
		// The segment is placed at start and stretched along local Y to the distance. For example,
		// start (0,0) and end (3,4) give a Y scale of 5.
		damageSegments[i].transform.localScale = new Vector3(1.0f, (end - start).magnitude, 1.0f);
		
		Vector2 d = end - start;
		// Atan2 gives d's angle from +X. Adding 90 points local -Y from start toward end, so
		// d=(1,0) gives 90°.
		float rot_z = Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg + 90;
		damageSegments[i].transform.rotation = Quaternion.Euler(0f, 0f, rot_z);
	}
	
	/// <summary>
	/// Each call loads the "Ball" prefab. The launch velocity is random, with x in [-2,2] and y in
	/// [4,8], so the ball always starts upward.
	/// </summary>
	void CreateNewBallOnHit(Vector3 position)
	{
		GameObject ObjBullet = Resources.Load("Ball") as GameObject;
		GameObject newBall = Instantiate(ObjBullet) as GameObject;
		
		//Generate some nice parameters so that the new ball would bounce around for a while after creation
		newBall.transform.position = position;
        newBall.GetComponent<Rigidbody2D>().velocity = new Vector3(UnityEngine.Random.Range(-2.0f, 2.0f), UnityEngine.Random.Range(4.0f, 8.0f));
        newBall.GetComponent<Rigidbody2D>().gravityScale = 1.0f;
	}
}
