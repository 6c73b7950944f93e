using UnityEngine;

public abstract class BoosterBase : MonoBehaviour {
	public abstract void ApplyBooster();

	protected void BoostFinished() {
	}
}
