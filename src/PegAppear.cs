using System.Collections;
using UnityEngine;

public class PegAppear : MonoBehaviour {
	public bool isRed;
	public GameObject RedEffect;
	public GameObject WhiteEffect;
	public float LifeTime = 1;

	IEnumerator Start() {
		if (RedEffect != null) {
			RedEffect.SetActive(isRed);
		}
		if (WhiteEffect != null) {
			WhiteEffect.SetActive(!isRed);
		}
		yield return new WaitForSeconds(LifeTime);
		Destroy(gameObject);
	}
}
