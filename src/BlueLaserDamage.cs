/*
 * Draws the blue laser as one stretched segment per trajectory hit point and spawns an explosion
 * at each point. After 0.2 s it removes the segments, sends explodable hit objects
 * "DestroyByPowerUpWithBlue" and destroys the ball. The segments and hit points come from the
 * BlueLaserTrajectory found in Awake.
 */
using UnityEngine;
using System.Collections;

public class BlueLaserDamage : MonoBehaviour
{
	public GameObject DamageSegment;
	public GameObject ExplosionPrefab;
	public AudioClip laserShot;

	private GameObject[] damageSegments;
	private BlueLaserTrajectory trajectory;
	private Ball ballReference;

	private void Awake()
	{
		this.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		ballReference = this.GetComponent<Ball>();

		trajectory = FindObjectOfType<BlueLaserTrajectory>();

		// Creates one segment per split plus one for the first beam; Start assumes HitPoints has
		// no more entries than this.
		int count = trajectory.NumberOfLaserSplits + 1;

		damageSegments = new GameObject[count];

		for (int i = 0; i < count; i++)
		{
			damageSegments[i] = Instantiate(DamageSegment);
			damageSegments[i].SetActive(false);
		}
	}

	private void Start()
	{
		Vector3 startPoint = Singleton<GameManager>.Instance.Canon.cannonTip.transform.position;

		trajectory.HideTrajectory();

		for (int i = 0; i < trajectory.HitPoints.Count; i++)
		{
			// The first beam starts at the cannon tip. Every later beam starts from the first
			// hit's Center, which stays the start point for the rest of the loop.
			if (i == 1)
			{
				startPoint = trajectory.HitPoints[0].Center;
			}

			ShowDamage(i, startPoint, trajectory.HitPoints[i].HitPoint);

			GameObject go = Instantiate(ExplosionPrefab);
			go.transform.position = trajectory.HitPoints[i].HitPoint;
		}

		StartCoroutine(DestroyAfterWait());
	}

	private IEnumerator DestroyAfterWait()
	{
		yield return new WaitForSeconds(0.2f);

		HideDamage();

		for (int i = 0; i < trajectory.HitPoints.Count; i++)
		{
			if (Utils.IsExplodable(trajectory.HitPoints[i].HitObject))
				trajectory.HitPoints[i].HitObject.SendMessage("DestroyByPowerUpWithBlue");
		}

		// The ball is destroyed only once the power-up animation object is missing or inactive,
		// polled every 0.1 s.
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
			while(PowerUp.AnimationGameObject.activeSelf)
			{
				yield return new WaitForSeconds(0.1f);
			}
			ballReference.DestroyBall(false);
		}
	}

	private void HideDamage()
	{
		for (int i = 0; i < damageSegments.Length; i++)
		{
			damageSegments[i].SetActive(false);
		}
	}

	private void OnDestroy()
	{
		for (int i = 0; i < damageSegments.Length; i++)
		{
			Destroy(damageSegments[i]);
		}
	}

	private void ShowDamage(int i, Vector2 start, Vector2 end)
	{
		damageSegments[i].SetActive(true);

		damageSegments[i].transform.position = start;

		// Stretches y to the beam length. Rotating by the direction angle plus 90° turns local
		// negative y toward end; for example, an end straight above start gives 180°.
		damageSegments[i].transform.localScale = new Vector3(1, (end - start).magnitude, 1);

		Vector2 dir = end - start;

		float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg + 90;

		damageSegments[i].transform.rotation = Quaternion.Euler(0, 0, angle);
	}
}
