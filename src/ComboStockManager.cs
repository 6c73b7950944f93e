using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ComboStockManager<T> : Singleton<T> where T : ComboStockManager<T> {
	public GameObject AnimationTemplate;
	public GameObject TrailTemplate;
	public float AnimationTime = 1.5f;
	public float TrailSpeed = 10f;

	protected static void PlayAt(GameObject template, Vector3 position) {
		if (template != null) {
			GameObject animation = Instantiate(template, position, Quaternion.identity) as GameObject;
			Destroy(animation, Instance.AnimationTime);
		}
	}

	protected static void PlayTrail(List<Vector3> path) {
		if (Instance.TrailTemplate != null && path.Count > 0) {
			Instance.StartCoroutine(Instance.MoveTrail(path));
		}
	}

	private IEnumerator MoveTrail(List<Vector3> path) {
		GameObject trail = Instantiate(TrailTemplate, path[0], Quaternion.identity) as GameObject;
		for (int i = 1; i < path.Count && trail != null; i++) {
			float time = Vector3.Distance(path[i - 1], path[i]) / TrailSpeed;
			float f = 0f;
			while (f < 1f && trail != null) {
				f = time > 0f ? f + Time.deltaTime / time : 1f;
				trail.transform.position = Vector3.Lerp(path[i - 1], path[i], f);
				yield return null;
			}
		}
		if (trail != null) {
			Destroy(trail);
		}
	}
}
