/*
 * Draws the cannon's aiming preview as a row of pooled dot objects. DrawTrajectory steps the
 * launch velocity under gravity in Canon.segTime steps and asks HandleHitCheckingAndDrawing, which
 * subclasses can override, whether each step hits something. On a hit the path ends at the contact
 * point and a separate hit marker is shown there. Awake must run before any drawing, because it
 * creates the dots, the marker and the shared static ball radius.
 */
using UnityEngine;

public class BlueTrajectoryLogic : MonoBehaviour, ICannonLogic
{
	private readonly int segmentCount = 16;

	public GameObject canonSightPreFab;
	public GameObject canonHitPreFab;

	[HideInInspector]
	private Vector3[] segments;
	[HideInInspector]
	private GameObject[] cannonSight;

	public static float BallRadius;

	void Awake ()
	{
		segments = new Vector3[segmentCount];
		cannonSight = new GameObject[segmentCount];

		for (int i = 0; i < segmentCount; ++i)
		{
			cannonSight[i] = (GameObject) Instantiate(canonSightPreFab);
			// Each dot shrinks by 5% of the prefab scale per index, so dot 15 is drawn at 25%
			// size.
			cannonSight[i].transform.localScale = new Vector3(cannonSight[i].transform.localScale.x*(1f - 0.05f * i), cannonSight[i].transform.localScale.y*(1f - 0.05f * i), cannonSight[i].transform.localScale.z);
		}

		// The prefab reference is replaced by its scene instance, and that instance is the marker
		// that gets moved, shown and hidden.
		canonHitPreFab = (GameObject) Instantiate(canonHitPreFab);

		RefreshBallRadius();
	}

	public static void RefreshBallRadius()
	{
		// The radius is in world units and uses only the x scale of the cannon's ball.
		BallRadius = Singleton<GameManager>.Instance.Canon.ball.GetComponent<CircleCollider2D>().radius * Singleton<GameManager>.Instance.Canon.ball.transform.localScale.x;
	}

	public void DrawTrajectory(Vector2 initialPosition, Vector2 _segVelocity)
	{
		segments[0] = initialPosition;
		cannonSight[0].transform.position = segments[0];

		Vector3 segVelocity = _segVelocity;

		canonHitPreFab.GetComponent<Renderer>().enabled = false;
		
		for (int i = 1; i < segmentCount; ++i)
		{
			// Velocity gains gravity before the position step, so the path already bends between
			// the first two dots.
			segVelocity += (Vector3)Physics2D.gravity*Singleton<GameManager>.Instance.Canon.ball.GetComponent<Rigidbody2D>().gravityScale*Canon.segTime;
			segments[i] = segments[i - 1] + segVelocity*Canon.segTime;

			// Trigger colliders are ignored by the casts. The setting is turned back on after the
			// loop, whether or not it ended early.
			Physics2D.raycastsHitTriggers = false;
			bool shouldBreak = HandleHitCheckingAndDrawing(i);
			if (shouldBreak)
			{
				break;
			}
		}

		Physics2D.raycastsHitTriggers = true;
	}

	protected virtual bool HandleHitCheckingAndDrawing(int i)
	{
		Vector3 v = segments[i] - segments[i - 1];
		float d = v.magnitude;

		// Sweeps a ball-sized circle from the previous point along this step. If nothing is
		// crossed but the ball would end inside a collider, a cast 0.014 wider is tried to catch
		// that contact.
		RaycastHit2D hit = Physics2D.CircleCast(segments[i - 1], BallRadius, v.normalized, d);
		if(hit.collider == null && Physics2D.OverlapCircle(segments[i], BallRadius) != null) {
			hit = Physics2D.CircleCast(segments[i - 1], BallRadius + 0.0140f, v.normalized, d);
		}

		if (hit.collider != null)
		{
			DrawSightHit(i, hit);
			return true;
		}
		else
		{
			DrawSightNoHit(i);
			return false;
		}
	}

	protected void DrawSightHit(int i, RaycastHit2D hit)
	{
		cannonSight[i].GetComponent<Renderer>().enabled = true;
		segments[i] = hit.centroid;
		canonHitPreFab.transform.position = segments[i];
		canonHitPreFab.GetComponent<Renderer>().enabled = true;
		// Dots from the hit index onward are hidden, so only the path before the contact stays
		// visible.
		for (int j = i; j < segmentCount; ++j)
		{
			cannonSight[j].GetComponent<Renderer>().enabled = false;
		}
	}

	protected void DrawSightNoHit(int i)
	{
		cannonSight[i].transform.position = segments[i];
		cannonSight[i].GetComponent<Renderer>().enabled = true;
	}

	public void HideTrajectory()
	{
		for (int i = 0; i < cannonSight.Length; ++i)
		{
			cannonSight[i].GetComponent<Renderer>().enabled = false;
		}
		canonHitPreFab.GetComponent<Renderer>().enabled = false;
	}

	public void ShowTrajectory()
	{
		// Turns on every dot and the marker, whatever the last computed hit was.
		for (int i = 0; i < cannonSight.Length; ++i)
		{
			cannonSight[i].GetComponent<Renderer>().enabled = true;
		}
		canonHitPreFab.GetComponent<Renderer>().enabled = true;
	}

	public float CalculateShootingAngle(Vector3 pos)
	{
		return Singleton<GameManager>.Instance.Canon.CalculateShootingAngle(pos);
	}
}
