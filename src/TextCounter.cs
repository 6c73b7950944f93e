using System;
using System.Collections;
using UnityEngine;

public class TextCounter : MonoBehaviour {
	public tk2dTextMesh TextMesh;
	public string TextFormat = "{0:n0}";

	public event Action OnDoneCounting;

	public void CountTo(int value, float time) {
		StopAllCoroutines();
		StartCoroutine(Count(value, time));
	}

	private IEnumerator Count(int value, float time) {
		float f = 0f;
		while (f < 1f) {
			SetText(Mathf.RoundToInt(Mathf.Lerp(0f, value, f)));
			yield return null;
			f += Time.deltaTime / time;
		}
		SetText(value);
		if (OnDoneCounting != null) {
			OnDoneCounting();
		}
	}

	private void SetText(int value) {
		TextMesh.text = string.Format(TextFormat, value);
		TextMesh.Commit();
	}
}
