using System;
using System.Collections.Generic;

public class LevelParams {
	private const string BackgroundKey = "background";
	private const string PowerUpKey = "powerup";
	private const string BallsKey = "balls";
	private const string StarKeyPrefix = "star_";
	private const string Top5PercentKey = "top5percent";
	private const int MaxStars = 3;
	private const int DefaultBalls = 10;

	public int level;
	public Dictionary<string, object>[] parameters = new Dictionary<string, object>[0];

	public string Background {
		get {
			object value = GetValue(BackgroundKey);
			return value != null ? value.ToString() : null;
		}
	}

	public PowerUpType PowerUp {
		get {
			object value = GetValue(PowerUpKey);
			PowerUpType powerUp;
			if (value != null && Enum.TryParse(value.ToString(), out powerUp)) {
				return powerUp;
			}
			return PowerUpType.None;
		}
	}

	public int Balls {
		get { return GetInt(BallsKey, DefaultBalls); }
	}

	public int GetStarsForScore(int score) {
		int stars = 0;
		for (int i = 1; i <= MaxStars; i++) {
			if (score >= GetInt(StarKeyPrefix + i, int.MaxValue)) {
				stars = i;
			}
		}
		return stars;
	}

	public int GetTop5PercentScore() {
		return GetInt(Top5PercentKey, int.MaxValue);
	}

	private object GetValue(string key) {
		if (parameters == null) {
			return null;
		}
		foreach (Dictionary<string, object> param in parameters) {
			object paramKey;
			if (param != null && param.TryGetValue("key", out paramKey) && paramKey != null && paramKey.ToString() == key) {
				object value;
				param.TryGetValue("value", out value);
				return value;
			}
		}
		return null;
	}

	private int GetInt(string key, int defaultValue) {
		object value = GetValue(key);
		int result;
		if (value != null && int.TryParse(value.ToString(), out result)) {
			return result;
		}
		return defaultValue;
	}
}
