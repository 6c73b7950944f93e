using System;
using UnityEngine;

public abstract class BoosterBase : MonoBehaviour {
	public event Action<BoosterBase> OnBoostFinished;

	public abstract void ApplyBooster();

	protected void BoostFinished() {
		if (OnBoostFinished != null) {
			OnBoostFinished(this);
		}
	}
}
