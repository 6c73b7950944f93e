/*
 * Makes the splitting ball burst into two shreds on a hit, either a new peg that is not yet hit or
 * an explodable non-peg object. A hit on an already-hit peg instead sends it
 * DestroyByPowerUpWithBlue. Bursts draw shreds from the shared helper pool and may add a randomly
 * colored, randomly rotated firework while fewer than FireworksLimit are active.
 */
using UnityEngine;

public class SplitingPowerUpHit : MonoBehaviour
{
	public int BallLimit;
	public int FireworksLimit = 5;
	
	public GameObject Shred;
	
	private SplitingPowerUpHelper helper;
	
	public FireworkColor2 FireworkPrefab;
	
	public Color[] fireworkColors;

	void Awake()
	{
		// PowerUp.ConfigurationGameObject must carry a SplitingPowerUpHelper.
		this.helper = PowerUp.ConfigurationGameObject.GetComponent<SplitingPowerUpHelper>();
	}

	void OnEnable()
	{
		GetComponent<Ball>().OnBallHitNewPeg += HandleOnBallHitNewPeg;
	}

	void OnDisable()
	{
		GetComponent<Ball>().OnBallHitNewPeg -= HandleOnBallHitNewPeg;
	}

	void HandleOnBallHitNewPeg (Pinn peg, bool isHit)
	{
		if (!isHit)
			DoHit();
		else
			peg.SendMessage("DestroyByPowerUpWithBlue");
	}
	
	void OnCollisionEnter2D(Collision2D coll)
	{		
		if (Utils.IsExplodable(coll.gameObject) && coll.gameObject.GetComponent<Pinn>() == null) {
			DoHit();
		}		
	}
	
	void DoHit()
	{
		// Checked once per burst, and each burst takes two shreds, so BallLimit 5 with 4 active
		// lets the count reach 6.
		if (helper.ActiveShreds < BallLimit)
		{
      		Vector2 v = transform.position;
        
			GameObject obj = helper.GetShred(Shred);
			obj.SetActive(true);
	        obj.transform.position = v;
	        // Shreds leave sideways at speed 2, one right and one left, with an upward speed
	        // between 4 and 8.
	        obj.GetComponent<Rigidbody2D>().velocity = new Vector3(2, Random.Range(4f, 8f));
	        obj.GetComponent<Rigidbody2D>().gravityScale = 1f;
			
			obj = helper.GetShred(Shred);
			obj.SetActive(true);
	        obj.transform.position = v;
	        obj.GetComponent<Rigidbody2D>().velocity = new Vector3(-2, Random.Range(4f, 8f));
	        obj.GetComponent<Rigidbody2D>().gravityScale = 1f;
			
			if(FireworkColor2.ActiveFireworks < FireworksLimit)
			{
				FireworkColor2 firework = Instantiate(FireworkPrefab, transform.position, Quaternion.identity) as FireworkColor2;
		        
				firework.Color = fireworkColors[Random.Range(0, fireworkColors.Length)];
				firework.transform.localEulerAngles = new Vector3(0, 0, Random.Range(0, 360f));
			}
		}
	}
}
