using System.Collections.Generic;
using UnityEngine;

public class ComboSideBucketStockManager : ComboStockManager<ComboSideBucketStockManager> {
	public static void PlayAnimation(List<Vector3> ballPositions, Vector3 position, Pinn peg) {
		PlayAt(Instance.AnimationTemplate, position);
		List<Vector3> path = new List<Vector3>(ballPositions);
		if (peg != null) {
			path.Add(peg.transform.position);
		}
		PlayTrail(path);
	}
}
