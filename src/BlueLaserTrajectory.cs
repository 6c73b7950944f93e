/*
 * Draws a laser aiming preview. It raycasts from the launch point, lays dotted sight segments
 * toward the first hit, and marks that hit with a peg ring or a tip marker. If the first hit is a
 * peg, it fans secondary beams out from the peg's center at fixed angular steps. Start builds
 * pools of beams, sights and markers. Each DrawTrajectory resets per-draw counters, activates only
 * the pieces it uses, then ClearUnusedSegments turns off the rest. ShowTrajectory re-enables the
 * counts from the last draw, HideTrajectory turns everything off, and HitPoints exposes what the
 * last draw hit.
 */
using System.Collections.Generic;
using UnityEngine;

public class BlueLaserTrajectory : MonoBehaviour, ICannonLogic {
	/// <summary>
	/// Multiplies the unnormalized reflected direction, so the secondary ray origin moves 0.15
	/// times the launch-to-peg distance, e.g. 0.6 units for a peg 4 units away.
	/// </summary>
	private const float OFFSET_FROM_PEG_CENTER = 0.15f;
	/// <summary>
	/// Half of this is trimmed from a beam's start, and also from its end when the end is a peg: a
	/// beam from a peg at (0,0) to a peg at (2,0) is drawn from (0.285,0) to (1.715,0).
	/// </summary>
	private const float LASER_BEAM_DRAW_OFFSET = 0.57f;

	private const int NUMBER_OF_AIM_SEGMENTS = 10;

	/// <summary>
	/// Sizes the beam pool; the peg and tip marker pools get one extra slot for the first hit.
	/// </summary>
	public int NumberOfLaserSplits;
	public float AngleBetweenLaserBeams;

	private List<LaserData> hitPoints;
	public IList<LaserData> HitPoints { get { return hitPoints; } }

	//LaserBeams
	public GameObject beamSegmentPrefab;
	private GameObject[] beams;
	/// <summary>
	/// Also read by ShowTrajectory and ClearUnusedSegments, so it must reflect the latest
	/// DrawTrajectory.
	/// </summary>
	private int nextBeamIndex; //next beam index to be drawn

	//Sights
	public GameObject LaserSightSegment;
	public GameObject PegHighlight;

	private GameObject[] aimSegments;
	private GameObject[] pegHighlights;
	private int nextPegHighlightIndex;

	private GameObject[] tipHighlights;
	private int nextTipHighlightIndex;

	private void Start() {
		hitPoints = new List<LaserData>();

		beams = new GameObject[NumberOfLaserSplits];
		// One more than the split count, since the direct hit and every split can each need a
		// marker: at most 1 + NumberOfLaserSplits per draw.
		pegHighlights = new GameObject[NumberOfLaserSplits + 1];
		tipHighlights = new GameObject[NumberOfLaserSplits + 1];

		//Add beam renderers
		for (int i = 0; i < NumberOfLaserSplits; i++) {
			beams[i] = Instantiate(beamSegmentPrefab) as GameObject;
			beams[i].transform.parent = gameObject.transform;
			beams[i].name = "LaserBeam" + i;
			beams[i].SetActive(false);
		}

		//Add aim sights
		aimSegments = new GameObject[NUMBER_OF_AIM_SEGMENTS];

		for (int i = 0; i < NUMBER_OF_AIM_SEGMENTS; i++) {
			aimSegments[i] = Instantiate(LaserSightSegment) as GameObject;
			aimSegments[i].transform.parent = gameObject.transform;
			aimSegments[i].name = "AimSegment" + i;
			aimSegments[i].SetActive(false);
		}

		//Hit Markers for the pegs
		for (int i = 0; i < NumberOfLaserSplits + 1; i++) {
			pegHighlights[i] = Instantiate(PegHighlight) as GameObject;
			pegHighlights[i].transform.parent = gameObject.transform;
			pegHighlights[i].name = "PegHighlight" + i;
			pegHighlights[i].SetActive(false);
		}

		//Hit Markers for the tips
		for(int i = 0; i < NumberOfLaserSplits + 1; i++) {
			// Tip markers reuse the sight segment prefab; DrawTip enlarges them to double scale.
			tipHighlights[i] = Instantiate(LaserSightSegment) as GameObject;
			tipHighlights[i].transform.parent = gameObject.transform;
			tipHighlights[i].name = "TipHighlight" + i;
			tipHighlights[i].SetActive(false);
		}

	}

	public void DrawTrajectory(Vector2 initialPosition, Vector2 direction) {
		nextBeamIndex = 0;
		nextPegHighlightIndex = 0;
		nextTipHighlightIndex = 0;

		hitPoints.Clear();

		// No distance is given, so the ray has unlimited range and only the first collider counts.
		RaycastHit2D hitInfo = Physics2D.Raycast(initialPosition, direction);

		// With nothing hit, everything is hidden and HitPoints stays empty.
		if (!hitInfo.collider) {
			HideTrajectory();
			return;
		}

		// The direct hit is always the first HitPoints entry, storing the hit point, collider
		// center, object and whether it carries a Pinn.
		hitPoints.Add(new LaserData(hitInfo.point, hitInfo.collider.transform.position, hitInfo.collider.gameObject, hitInfo.collider.gameObject.GetComponent<Pinn>() != null));

		DrawSight(initialPosition, hitInfo.point);

		//if its the first collider is a peg draw from center 
		if (hitInfo.collider.GetComponent<Pinn>() != null) {
			DrawCircleAroundPeg(nextPegHighlightIndex++, hitInfo.collider.transform.position);
		}

		else {
			DrawTip(nextTipHighlightIndex++, hitInfo.point);
		}

		Vector2 colliderPosition = hitInfo.collider.transform.position;
		// Reflects the vector from launch to the collider's center rather than the ray direction,
		// so the bounce depends on where the peg center lies and keeps that vector's length.
		Vector2 dir = Vector3.Reflect(colliderPosition - initialPosition, hitInfo.normal);

		Vector2 orgDir = dir;
		
		// Splits happen only when the first collider is a peg and the hit is not at the ray's
		// origin (fraction > 0).
		if (CanLaserSplit(hitInfo)) {
			for (int i = 0; i < NumberOfLaserSplits; i++) {
				Vector2 offset = OFFSET_FROM_PEG_CENTER * (orgDir);
				RaycastHit2D localHit = Physics2D.Raycast((Vector2)hitInfo.collider.transform.position + offset, orgDir);
				// A hit at fraction 0, i.e. at the ray's own origin, is discarded; a miss adds no
				// beam, marker or HitPoints entry.
				if (IsLaserHit(localHit)) {
					Pinn pinn = localHit.collider.gameObject.GetComponent<Pinn>();
					
					Vector2 hitSurfacePoint = Vector2.zero;

					// A non-peg target ends the beam at the struck surface point; a peg target
					// ends it at the peg's center, trimmed below.
					if (pinn == null) {
						hitSurfacePoint = localHit.point;
					}
					else {
						hitSurfacePoint = localHit.collider.transform.position;
					}

					//add laser reduction amount (left and right sides)
					Vector2 localPosition = hitInfo.collider.transform.position;
					localPosition += (hitSurfacePoint - localPosition).normalized * LASER_BEAM_DRAW_OFFSET / 2;

					//add laser reduction amount (left and right sides) only if peg
					if (pinn != null) {
						hitSurfacePoint -= (hitSurfacePoint - localPosition).normalized * LASER_BEAM_DRAW_OFFSET / 2;
					}

					DrawLaserBeam(nextBeamIndex++, localPosition, hitSurfacePoint);

					hitPoints.Add(new LaserData(localHit.point, localHit.collider.transform.position, localHit.collider.gameObject, pinn != null));

					if (pinn != null) {
						DrawCircleAroundPeg(nextPegHighlightIndex++, localHit.collider.transform.position);
					}
					else {
						DrawTip(nextTipHighlightIndex++, hitSurfacePoint);
					}
				}
				// Rotation runs after every iteration, hit or miss, so split i points i ×
				// AngleBetweenLaserBeams degrees counterclockwise from the reflection, e.g. 0, 30
				// and 60 for three splits at 30.
				orgDir = Quaternion.AngleAxis(AngleBetweenLaserBeams, Vector3.forward) * orgDir;
			}
		}

		ClearUnusedSegments();
	}

	/// <summary>
	/// Uses &lt;= for the marker pools because they hold NumberOfLaserSplits + 1 entries.
	/// </summary>
	private void ClearUnusedSegments() {
		//clear unused beams
		for (int i = nextBeamIndex; i < NumberOfLaserSplits; i++) {
			beams[i].SetActive(false);
		}

		//clear unused highlights
		for (int i = nextPegHighlightIndex; i <= NumberOfLaserSplits; i++) {
			pegHighlights[i].SetActive(false);
		}

		for (int i = nextTipHighlightIndex; i <= NumberOfLaserSplits; i++) {
			tipHighlights[i].SetActive(false);
		}
	}

	private void DrawSight(Vector2 initialPosition, Vector2 point) {
		Vector2 travelDistance = point - initialPosition;

		for (int i = 0; i < NUMBER_OF_AIM_SEGMENTS; i++) {
			// Places the ten dots at 0%, 10% … 90% of the way, so no dot sits on the hit point
			// itself.
			aimSegments[i].transform.position = initialPosition + i * 0.1f * travelDistance;
			aimSegments[i].SetActive(true);
		}
	}

	private void DrawLaserBeam(int i, Vector2 start, Vector2 end) {
		beams[i].SetActive(true);
		beams[i].transform.position = start;
		// The beam's length comes from its Y scale equal to the distance; Atan2 plus 90 degrees
		// turns its local Y axis onto the line between the two points.
		beams[i].transform.localScale = new Vector3(1, (end - start).magnitude, 1);
		Vector2 direction = end - start;
		float rotationAngle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg + 90;
		beams[i].transform.rotation = Quaternion.Euler(0, 0, rotationAngle);
	}

	private void DrawCircleAroundPeg(int i, Vector3 position) {
		pegHighlights[i].transform.position = position;
		pegHighlights[i].SetActive(true);
	}

	private void DrawTip(int i, Vector3 position) {
		tipHighlights[i].transform.position = position;
		tipHighlights[i].transform.localScale = new Vector3(2, 2, 1);
		tipHighlights[i].SetActive(true);
	}

	/// <summary>
	/// Re-shows only what the last draw used, without recasting; every aim segment is shown
	/// regardless.
	/// </summary>
	public void ShowTrajectory() {
		for (int i = 0; i < nextBeamIndex; i++) {
			beams[i].SetActive(true);
		}

		for (int i = 0; i < nextPegHighlightIndex; i++) {
			pegHighlights[i].SetActive(true);
		}

		for (int i = 0; i < nextTipHighlightIndex; i++) {
			tipHighlights[i].SetActive(true);
		}

		foreach (GameObject aimSegment in aimSegments) {
			aimSegment.SetActive(true);
		}
	}

	public void HideTrajectory() {
		foreach (GameObject beam in beams) {
			beam.SetActive(false);
		}
		foreach (GameObject highlight in pegHighlights) {
			highlight.SetActive(false);
		}
		//hide sights
		foreach (GameObject aimSegment in aimSegments) {
			aimSegment.SetActive(false);
		}
		//hide tip highlights
		foreach (GameObject tipHight in tipHighlights) {
			tipHight.SetActive(false);
		}
	}

	private bool CanLaserSplit(RaycastHit2D hit) {
		return hit.collider && hit.fraction > 0 && hit.collider.GetComponent<Pinn>() != null;
	}

	private bool IsLaserHit(RaycastHit2D hit) {
		return hit.collider && hit.fraction > 0;
	}

	/// <summary>
	/// Delegates to the game's main cannon.
	/// </summary>
	public float CalculateShootingAngle(Vector3 pos) {
		return GameManager.Instance.Canon.CalculateShootingAngle(pos);
	}
}
