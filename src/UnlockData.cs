using System;
using UnityEngine;

public class UnlockData : ScriptableObject {
	[Serializable]
	public class UnlockBundle {
		public int level;
		public string AchievementCode;
	}

	public UnlockBundle[] UnlockBundles = new UnlockBundle[0];
}
