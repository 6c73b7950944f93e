using System;
using UnityEngine;

public class DailyBonusManager : MonoBehaviour {
	private const string LastSpinKey = "DailyBonusLastSpin";

	public static DailyBonusManager Instance { get; private set; }

	void Awake() {
		Instance = this;
	}

	void OnDestroy() {
		if (Instance == this) {
			Instance = null;
		}
	}

	public bool CanSpin() {
		string lastSpin = UserData.GetValueStr(LastSpinKey, null);
		if (string.IsNullOrEmpty(lastSpin)) {
			return true;
		}
		return DateTime.FromBinary(Convert.ToInt64(lastSpin)).Date < DateTime.UtcNow.Date;
	}
}
