using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ComboSideBucketStockManager : Singleton<ComboSideBucketStockManager> {
	public GameObject AnimationTemplate;
	public GameObject TrailTemplate;
	public float AnimationTime = 1.5f;
	public float TrailSpeed = 10f;

	public static void PlayAnimation(List<Vector3> ballPositions, Vector3 position, Pinn peg) {
		ComboSideBucketStockManager manager = Instance;
		if (manager.AnimationTemplate != null) {
			GameObject animation = Instantiate(manager.AnimationTemplate, position, Quaternion.identity) as GameObject;
			Destroy(animation, manager.AnimationTime);
		}
		if (manager.TrailTemplate != null) {
			List<Vector3> path = new List<Vector3>(ballPositions);
			if (peg != null) {
				path.Add(peg.transform.position);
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
