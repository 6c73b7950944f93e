using System.Collections;
using UnityEngine;

public class GameDarkScreen : Singleton<GameDarkScreen> {
	public static int darkLayerID;

	public float DarkInTime = 0.3f;
	public float DarkOutTime = 0.3f;
	public float DarkAlpha = 0.6f;

	private int darkScreenCount;
	private bool backgroundDark;
	private float alpha;
	private SpriteRenderer screen;

	public static bool IsBackgroundDark {
		get { return Instance.backgroundDark; }
	}

	public static void StartDarkScreen() {
		Instance.darkScreenCount++;
	}

	public static void StopDarkScreen() {
		if (Instance.darkScreenCount > 0) {
			Instance.darkScreenCount--;
		}
	}

	public static void StartBackgroundDarkScreen() {
		Instance.backgroundDark = true;
	}

	public static void StopBackgroundDarkScreen() {
		Instance.backgroundDark = false;
	}

	public void DelayedDarkScreen(bool dark, float delay) {
		StartCoroutine(DelayedDarkScreenInternal(dark, delay));
	}

	IEnumerator DelayedDarkScreenInternal(bool dark, float delay) {
		yield return new WaitForSeconds(delay);
		backgroundDark = dark;
	}

	void Awake() {
		screen = GetComponent<SpriteRenderer>();
		if (screen == null) {
			screen = gameObject.AddComponent<SpriteRenderer>();
		}
		darkLayerID = screen.sortingLayerID;
		SetAlpha(0);
	}

	void Update() {
		float target = darkScreenCount > 0 || backgroundDark ? DarkAlpha : 0;
		float fadeTime = target > alpha ? DarkInTime : DarkOutTime;
		if (fadeTime > 0) {
			SetAlpha(Mathf.MoveTowards(alpha, target, DarkAlpha * Time.deltaTime / fadeTime));
		} else {
			SetAlpha(target);
		}
	}

	private void SetAlpha(float value) {
		alpha = value;
		Color color = screen.color;
		color.a = alpha;
		screen.color = color;
		screen.enabled = alpha > 0;
	}
}
