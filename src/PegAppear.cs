using System.Collections;
using UnityEngine;

public class PegAppear : MonoBehaviour {
	public bool isRed;
	public float LifeTime = 1;

	IEnumerator Start() {
		yield return new WaitForSeconds(LifeTime);
		Destroy(gameObject);
	}
}
