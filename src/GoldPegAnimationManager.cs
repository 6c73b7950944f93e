using UnityEngine;

public class GoldPegAnimationManager : Singleton<GoldPegAnimationManager> {
	public GameObject AnimationTemplate;

	public static void PlayAnimation(Pinn peg) {
		GameObject template = Instance.AnimationTemplate;
		if (template == null || peg == null) {
			return;
		}
		GameObject animation = Instantiate(template, peg.transform.position, Quaternion.identity) as GameObject;
		animation.transform.parent = peg.transform;
	}
}
