using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public class BoostersManager : Singleton<BoostersManager> {
	[Serializable]
	public class BoosterInfo {
		public string Name;
		public int UnlockLevel;
		public string Info;
		public string SpritePath;
	}

	private const string BoostersPath = "Data/Boosters";

	public BoosterInfo[] Boosters = new BoosterInfo[0];

	void Awake() {
		TextAsset data = Resources.Load<TextAsset>(BoostersPath);
		if (data != null) {
			Boosters = JsonConvert.DeserializeObject<BoosterInfo[]>(data.text);
		}
	}

	public bool CanRunOnLevel(string boosterName, int level) {
		BoosterInfo booster = FindBooster(boosterName);
		return booster != null && level >= booster.UnlockLevel;
	}

	public List<string> GetAllBoostersForLevel(int level) {
		List<string> boosters = new List<string>();
		foreach (BoosterInfo booster in Boosters) {
			if (level >= booster.UnlockLevel) {
				boosters.Add(booster.Name);
			}
		}
		return boosters;
	}

	public string GetBoosterInfo(string boosterName) {
		BoosterInfo booster = FindBooster(boosterName);
		return booster != null ? booster.Info : string.Empty;
	}

	public string GetBoosterSpritePath(string boosterName) {
		BoosterInfo booster = FindBooster(boosterName);
		return booster != null ? booster.SpritePath : string.Empty;
	}

	private BoosterInfo FindBooster(string boosterName) {
		return Array.Find(Boosters, booster => booster.Name == boosterName);
	}
}
