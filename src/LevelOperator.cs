using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public static class LevelOperator {
	private const string LevelParamsPath = "Data/LevelParams";

	private static Dictionary<int, LevelParams> levels;

	public static int MaxLevel {
		get {
			int maxLevel = 0;
			foreach (int level in Levels.Keys) {
				maxLevel = Mathf.Max(maxLevel, level);
			}
			return maxLevel;
		}
	}

	public static LevelParams GetLevelParams(int level) {
		LevelParams levelParams;
		if (!Levels.TryGetValue(level, out levelParams)) {
			levelParams = new LevelParams();
			levelParams.level = level;
		}
		return levelParams;
	}

	private static Dictionary<int, LevelParams> Levels {
		get {
			if (levels == null) {
				levels = new Dictionary<int, LevelParams>();
				TextAsset asset = Resources.Load<TextAsset>(LevelParamsPath);
				LevelParams[] allParams = asset != null ? JsonConvert.DeserializeObject<LevelParams[]>(asset.text) : null;
				if (allParams == null) {
					Debug.LogError("LevelOperator - no level parameters at Resources/" + LevelParamsPath);
				} else {
					foreach (LevelParams levelParams in allParams) {
						levels[levelParams.level] = levelParams;
					}
				}
			}
			return levels;
		}
	}
}
