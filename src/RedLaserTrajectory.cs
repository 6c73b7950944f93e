using UnityEngine;

public class RedLaserTrajectory : MonoBehaviour, ICannonLogic {
	private const int NUMBER_OF_AIM_SEGMENTS = 10;
	private const float STEP_THROUGH_TARGET = 0.05f;

	public float Length = 10;
	public int MaxTargets = 10;

	public GameObject LaserSightSegment;
	public GameObject PegHighlight;

	public LaserTrajectoryData[] targetObjects;

	private GameObject[] aimSegments;
	private GameObject[] pegHighlights;
	private int numberOfTargets;

	private void Awake() {
		targetObjects = new LaserTrajectoryData[MaxTargets];

		aimSegments = new GameObject[NUMBER_OF_AIM_SEGMENTS];
		for (int i = 0; i < NUMBER_OF_AIM_SEGMENTS; i++) {
			aimSegments[i] = Instantiate(LaserSightSegment) as GameObject;
			aimSegments[i].transform.parent = gameObject.transform;
			aimSegments[i].SetActive(false);
		}

		pegHighlights = new GameObject[MaxTargets];
		for (int i = 0; i < MaxTargets; i++) {
			pegHighlights[i] = Instantiate(PegHighlight) as GameObject;
			pegHighlights[i].transform.parent = gameObject.transform;
			pegHighlights[i].SetActive(false);
		}
	}

	public void DrawTrajectory(Vector2 initialPosition, Vector2 direction) {
		Vector2 dir = direction.normalized;
		Vector2 end = initialPosition + dir * Length;
		Vector2 origin = initialPosition;
		Collider2D lastTarget = null;

		numberOfTargets = 0;

		Physics2D.raycastsHitTriggers = false;

		while (numberOfTargets < MaxTargets && (origin - initialPosition).magnitude < Length) {
			RaycastHit2D hit = Physics2D.Raycast(origin, dir);

			if (hit.collider == null || (hit.point - initialPosition).magnitude > Length) {
				break;
			}

			if (hit.collider == lastTarget) {
				origin += dir * STEP_THROUGH_TARGET;
				continue;
			}

			if (!Utils.IsExplodable(hit.collider.gameObject)) {
				end = hit.point;
				break;
			}

			lastTarget = hit.collider;
			targetObjects[numberOfTargets++] = new LaserTrajectoryData(hit.collider.gameObject, hit.collider.transform.position);
			origin = hit.point;
		}

		Physics2D.raycastsHitTriggers = true;

		for (int i = numberOfTargets; i < MaxTargets; i++) {
			targetObjects[i] = null;
		}

		for (int i = 0; i < NUMBER_OF_AIM_SEGMENTS; i++) {
			aimSegments[i].transform.position = initialPosition + i * (end - initialPosition) / NUMBER_OF_AIM_SEGMENTS;
		}

		for (int i = 0; i < numberOfTargets; i++) {
			pegHighlights[i].transform.position = targetObjects[i].Position;
		}

		ShowTrajectory();
	}

	public void ShowTrajectory() {
		foreach (GameObject aimSegment in aimSegments) {
			aimSegment.SetActive(true);
		}

		for (int i = 0; i < MaxTargets; i++) {
			pegHighlights[i].SetActive(i < numberOfTargets);
		}
	}

	public void HideTrajectory() {
		foreach (GameObject aimSegment in aimSegments) {
			aimSegment.SetActive(false);
		}

		foreach (GameObject highlight in pegHighlights) {
			highlight.SetActive(false);
		}
	}

	public float CalculateShootingAngle(Vector3 pos) {
		return GameManager.Instance.Canon.CalculateShootingAngle(pos);
	}
}
