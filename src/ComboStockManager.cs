using UnityEngine;

public class ComboStockManager<T> : Singleton<T> where T : ComboStockManager<T> {
	public GameObject AnimationTemplate;
	public float AnimationTime = 1.5f;

	protected static void PlayAt(GameObject template, Vector3 position) {
		if (template != null) {
			GameObject animation = Instantiate(template, position, Quaternion.identity) as GameObject;
			Destroy(animation, Instance.AnimationTime);
		}
	}
}
