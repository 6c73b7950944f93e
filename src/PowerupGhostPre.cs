using System;
using System.Collections;
using UnityEngine;

public class PowerupGhostPre : MonoBehaviour {
	public static event Action OnActivatePegs;

	IEnumerator Start() {
		Animator animator = GetComponent<Animator>();
		yield return null;
		while (animator != null && animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1) {
			yield return null;
		}
		if (OnActivatePegs != null) {
			OnActivatePegs();
		}
		Singleton<GameManager>.Instance.SetGamePaused(false);
		Destroy(gameObject);
	}
}
