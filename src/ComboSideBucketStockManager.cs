using System.Collections.Generic;
using UnityEngine;

public class ComboSideBucketStockManager : ComboStockManager<ComboSideBucketStockManager> {
	public static void PlayAnimation(List<Vector3> ballPositions, Vector3 position, Pinn peg) {
		PlayAt(Instance.AnimationTemplate, position);
	}
}
