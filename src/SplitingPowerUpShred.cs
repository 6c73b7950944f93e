/*
 * Drives one pooled shred. It ignores collisions with the main ball and stops simulating its
 * rigidbody while the game is paused. It returns itself to the helper pool when it hits a Finish
 * object, or anything other than a ball, another shred or a wall; in that second case it first
 * spawns a firework if fewer than FireworksLimit are active.
 */
using UnityEngine;

public class SplitingPowerUpShred : MonoBehaviour 
{
	public FireworkColor2 FireworkPrefab;
	public int FireworksLimit = 5;

	public Color[] fireworkColors;

	private SplitingPowerUpHelper helper;
	
	void Awake()
	{
		this.helper = PowerUp.ConfigurationGameObject.GetComponent<SplitingPowerUpHelper>();
	}

	void OnEnable()
	{
		// OnEnable runs on every reuse from the pool, so the ignore is reapplied against the
		// current Ball.Main.
		if (GetComponent<Collider2D>() != null && Ball.Main != null && Ball.Main.GetComponent<Collider2D>() != null) {
			Physics2D.IgnoreCollision(GetComponent<Collider2D>(), Ball.Main.GetComponent<Collider2D>());
		}
	}

	void Start () {
		GameManager.OnPauseStateChanged += HandlePauseStateChange;

		// Checks the current state because a shred can appear while the game is already paused and
		// would otherwise miss that event.
		if (Singleton<GameManager>.Instance.CurLevelState == GameManager.PlayState.Paused) {
			HandlePauseStateChange(true);
		}
	}

	void OnDestroy () {
		GameManager.OnPauseStateChanged -= HandlePauseStateChange;
	}

	void HandlePauseStateChange (bool paused) {
		if (paused) {
			this.GetComponent<Rigidbody2D>().simulated = false;
		}
		else {
			this.GetComponent<Rigidbody2D>().simulated = true;
		}
	}
	
	void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.gameObject.CompareTag("Finish")) {
			this.helper.RecycleShred(this.gameObject);
		}		
		else
		if (!coll.gameObject.CompareTag("Ball") && !coll.gameObject.CompareTag("SplitingShred") && !coll.gameObject.CompareTag("Wall")) {
			if(FireworkColor2.ActiveFireworks < FireworksLimit)
			{
				FireworkColor2 firework = Instantiate(FireworkPrefab, transform.position, Quaternion.identity) as FireworkColor2;
		        
				firework.Color = fireworkColors[Random.Range(0, fireworkColors.Length)];
				firework.transform.localEulerAngles = new Vector3(0, 0, Random.Range(0, 360f));
			}
			
			helper.RecycleShred(this.gameObject);
		}
	}
}
