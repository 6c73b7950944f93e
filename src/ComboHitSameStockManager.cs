using UnityEngine;

public class ComboHitSameStockManager : Singleton<ComboHitSameStockManager> {
	public GameObject AnimationTemplate;
	public float AnimationTime = 1.5f;

	public static int CurrentHitNumber { get; private set; }

	public static void PlayAnimation(Vector3 position, Pinn peg, int hitNumber) {
		CurrentHitNumber = hitNumber;
		GameObject template = Instance.AnimationTemplate;
		if (template == null) {
			return;
		}
		GameObject animation = Instantiate(template, position, Quaternion.identity) as GameObject;
		Destroy(animation, Instance.AnimationTime);
	}
}
