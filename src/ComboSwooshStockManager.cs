using UnityEngine;

public class ComboSwooshStockManager : ComboStockManager<ComboSwooshStockManager> {
	public static void PlayAnimation(Vector3 position) {
		PlayAt(Instance.AnimationTemplate, position);
	}
}
