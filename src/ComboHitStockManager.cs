using UnityEngine;

public class ComboHitStockManager : ComboStockManager<ComboHitStockManager> {
	public static void PlayAnimation(Vector3 position) {
		PlayAt(Instance.AnimationTemplate, position);
	}
}
