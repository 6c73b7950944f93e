using UnityEngine;

public class ComboHitSameStockManager : ComboStockManager<ComboHitSameStockManager> {
	public static int CurrentHitNumber { get; private set; }

	public static void PlayAnimation(Vector3 position, Pinn peg, int hitNumber) {
		CurrentHitNumber = hitNumber;
		PlayAt(Instance.AnimationTemplate, position);
	}
}
