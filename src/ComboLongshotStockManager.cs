using System.Collections.Generic;
using UnityEngine;

public class ComboLongshotStockManager : ComboStockManager<ComboLongshotStockManager> {
	public GameObject SuperAnimationTemplate;

	public static void PlayAnimation(List<Vector3> ballPositions, Vector3 position, Pinn fromPeg, Pinn toPeg, bool isSuper) {
		PlayAt(isSuper ? Instance.SuperAnimationTemplate : Instance.AnimationTemplate, position);
	}
}
