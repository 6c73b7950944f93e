using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ComboLongshotStockManager : Singleton<ComboLongshotStockManager> {
	public GameObject AnimationTemplate;
	public GameObject SuperAnimationTemplate;
	public GameObject TrailTemplate;
	public float AnimationTime = 1.5f;
	public float TrailSpeed = 10f;

	public static void PlayAnimation(List<Vector3> ballPositions, Vector3 position, Pinn fromPeg, Pinn toPeg, bool isSuper) {
		ComboLongshotStockManager manager = Instance;
		GameObject template = isSuper ? manager.SuperAnimationTemplate : manager.AnimationTemplate;
		if (template != null) {
			GameObject animation = Instantiate(template, position, Quaternion.identity) as GameObject;
			Destroy(animation, manager.AnimationTime);
		}
		if (manager.TrailTemplate != null) {
			List<Vector3> path = new List<Vector3>();
			if (fromPeg != null) {
				path.Add(fromPeg.transform.position);
			}
			path.AddRange(ballPositions);
			if (toPeg != null) {
				path.Add(toPeg.transform.position);
			}
			if (path.Count > 0) {
				manager.StartCoroutine(manager.MoveTrail(path));
			}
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
