using Assets.Scripts.Model;
using UnityEngine;

public class PathContainer : MonoBehaviour {
	public float CycleDuration = 2;
	public GoLoopType LoopType;
	public GoEaseType EaseType;
	public DummyPath DummyPath;

	private float elapsed;

	void Awake() {
		if (DummyPath == null) {
			DummyPath = GetComponent<DummyPath>();
		}
		if (DummyPath == null) {
			DummyPath = gameObject.AddComponent<DummyPath>();
		}
	}

	void Start() {
		Move();
	}

	void Update() {
		if (CycleDuration <= 0 || Singleton<GameManager>.Instance.CurLevelState == GameManager.PlayState.Paused) {
			return;
		}
		elapsed += Time.deltaTime;
		Move();
	}

	private void Move() {
		if (DummyPath.nodes == null || DummyPath.nodes.Count < 2 || CycleDuration <= 0) {
			return;
		}
		float t = Mathf.Repeat(elapsed, CycleDuration) / CycleDuration;
		if (LoopType == GoLoopType.PingPong && Mathf.Repeat(elapsed, CycleDuration * 2) >= CycleDuration) {
			t = 1 - t;
		}
		transform.localPosition = DummyPath.GetPoint(Ease(EaseType, t));
	}

	private static float Ease(GoEaseType easeType, float t) {
		string name = easeType.ToString();
		if (name.EndsWith("InOut")) {
			string family = name.Substring(0, name.Length - 5);
			return t < 0.5f ? EaseIn(family, t * 2) / 2 : 1 - EaseIn(family, 2 - t * 2) / 2;
		}
		if (name.EndsWith("Out")) {
			return 1 - EaseIn(name.Substring(0, name.Length - 3), 1 - t);
		}
		if (name.EndsWith("In")) {
			return EaseIn(name.Substring(0, name.Length - 2), t);
		}
		return t;
	}

	private static float EaseIn(string family, float t) {
		switch (family) {
		case "Sine":
			return 1 - Mathf.Cos(t * Mathf.PI / 2);
		case "Quad":
			return t * t;
		case "Cubic":
			return t * t * t;
		case "Quart":
			return t * t * t * t;
		case "Quint":
			return t * t * t * t * t;
		case "Expo":
			return t <= 0 ? 0 : (float)System.Math.Pow(2, 10 * (t - 1));
		case "Circ":
			return 1 - Mathf.Sqrt(1 - t * t);
		case "Elastic":
			if (t <= 0 || t >= 1) {
				return t;
			}
			return -(float)System.Math.Pow(2, 10 * (t - 1)) * Mathf.Sin((t - 1.075f) * 2 * Mathf.PI / 0.3f);
		case "Back":
			return t * t * (2.70158f * t - 1.70158f);
		case "Bounce":
			return 1 - BounceOut(1 - t);
		default:
			return t;
		}
	}

	private static float BounceOut(float t) {
		if (t < 1 / 2.75f) {
			return 7.5625f * t * t;
		}
		if (t < 2 / 2.75f) {
			t -= 1.5f / 2.75f;
			return 7.5625f * t * t + 0.75f;
		}
		if (t < 2.5f / 2.75f) {
			t -= 2.25f / 2.75f;
			return 7.5625f * t * t + 0.9375f;
		}
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}
