using UnityEngine;

public class MovingContainer : MonoBehaviour {
	public Vector3 PointA;
	public Vector3 PointB;
	public float DurationInSeconds = 2;

	private float elapsed;

	void Start() {
		transform.localPosition = PointA;
	}

	void Update() {
		if (DurationInSeconds <= 0 || Singleton<GameManager>.Instance.CurLevelState == GameManager.PlayState.Paused) {
			return;
		}
		elapsed += Time.deltaTime;
		float t = Mathf.Repeat(elapsed, DurationInSeconds * 2) / DurationInSeconds;
		if (t > 1) {
			t = 2 - t;
		}
		transform.localPosition = Vector3.Lerp(PointA, PointB, Mathf.SmoothStep(0, 1, t));
	}
}
