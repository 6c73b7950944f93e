using UnityEngine;

public class ComboSwooshStockManager : Singleton<ComboSwooshStockManager> {
	public GameObject AnimationTemplate;
	public float AnimationTime = 1.5f;

	public static void PlayAnimation(Vector3 position) {
		GameObject template = Instance.AnimationTemplate;
		if (template == null) {
			return;
		}
		GameObject animation = Instantiate(template, position, Quaternion.identity) as GameObject;
		Destroy(animation, Instance.AnimationTime);
	}
}
