using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TriangleConfig : MonoBehaviour {

	public class HitPoint {
		public HitPoint(Vector2 position, GameObject gameObject, bool isHitObject) {
			Position = position;
			GameObject = gameObject;
			IsHitObject = isHitObject;
		}

		public Vector2 Position { get; private set; }
		public GameObject GameObject { get; private set; }
		public bool IsHitObject { get; private set; }
	}

	public static TriangleConfig Instance;

	public GameObject Star;
	public float StarSpeed = 10f;
	public float LineWidth = 0.3f;
	public AudioClip explosionSound;

	private bool finishedTurn = true;
	private System.Action turnEndCallback;

	void Awake() {
		Instance = this;
	}

	public void OnTurnEnd(System.Action callback) {
		turnEndCallback = callback;
		if (finishedTurn) {
			SetFinishedTurnTrue();
		}
	}

	public void SetFinishedTurnTrue() {
		finishedTurn = true;
		if (turnEndCallback != null) {
			System.Action callback = turnEndCallback;
			turnEndCallback = null;
			callback();
		}
	}

	public void SetFinishedTurnFalse() {
		finishedTurn = false;
	}

	public void StartTriangleAnimation(HitPoint[] hitPoints, List<GameObject> hitGameObjects) {
		finishedTurn = false;
		Vector2[] points = new Vector2[hitPoints.Length];
		for (int i = 0; i < points.Length; i++) {
			points[i] = hitPoints[i].Position;
			if (hitPoints[i].IsHitObject && hitPoints[i].GameObject != null) {
				points[i] = hitPoints[i].GameObject.transform.position;
			}
		}
		StartCoroutine(TriangleAnimation(points, new List<GameObject>(hitGameObjects)));
	}

	IEnumerator TriangleAnimation(Vector2[] points, List<GameObject> targets) {
		GameDarkScreen.StartBackgroundDarkScreen();
		yield return new WaitForSeconds(GameDarkScreen.Instance.DarkInTime);

		if (Star != null) {
			Star.SetActive(true);
			for (int i = 0; i < points.Length; i++) {
				Vector2 from = points[i];
				Vector2 to = points[(i + 1) % points.Length];
				float duration = Vector2.Distance(from, to) / StarSpeed;
				for (float time = 0; time < duration; time += Time.deltaTime) {
					Star.transform.position = Vector2.Lerp(from, to, time / duration);
					yield return null;
				}
			}
			Star.SetActive(false);
		}

		GameManager.Instance.PlayFx(explosionSound);

		Vector2 min = points[0];
		Vector2 max = points[0];
		foreach (Vector2 point in points) {
			min = new Vector2(Mathf.Min(min.x, point.x), Mathf.Min(min.y, point.y));
			max = new Vector2(Mathf.Max(max.x, point.x), Mathf.Max(max.y, point.y));
		}
		Vector2 margin = new Vector2(LineWidth, LineWidth);
		foreach (Collider2D hit in Physics2D.OverlapAreaAll(min - margin, max + margin)) {
			if (!targets.Contains(hit.gameObject) && IsInTriangle(hit.transform.position, points)) {
				targets.Add(hit.gameObject);
			}
		}
		foreach (GameObject target in targets) {
			if (Utils.IsExplodable(target)) {
				target.SendMessage("DestroyByPowerUp");
			}
		}

		GameDarkScreen.StopBackgroundDarkScreen();
		SetFinishedTurnTrue();
	}

	bool IsInTriangle(Vector2 p, Vector2[] points) {
		int positive = 0;
		int negative = 0;
		for (int i = 0; i < points.Length; i++) {
			Vector2 a = points[i];
			Vector2 b = points[(i + 1) % points.Length];
			Vector2 ab = b - a;
			float t = ab.sqrMagnitude > 0 ? Mathf.Clamp01(Vector2.Dot(p - a, ab) / ab.sqrMagnitude) : 0;
			if (Vector2.Distance(p, a + ab * t) <= LineWidth) {
				return true;
			}
			float side = ab.x * (p.y - a.y) - ab.y * (p.x - a.x);
			if (side > 0) {
				positive++;
			} else if (side < 0) {
				negative++;
			}
		}
		return positive == points.Length || negative == points.Length;
	}
}
