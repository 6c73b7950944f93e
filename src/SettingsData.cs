using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public static class SettingsData {
	private const string DefaultsPath = "Data/SettingsData";

	private static Dictionary<string, string> defaults;

	private static Dictionary<string, string> Defaults {
		get {
			if (defaults == null) {
				TextAsset asset = Resources.Load<TextAsset>(DefaultsPath);
				if (asset != null) {
					defaults = JsonConvert.DeserializeObject<Dictionary<string, string>>(asset.text);
				}
				if (defaults == null) {
					Debug.LogError("SettingsData - no defaults at Resources/" + DefaultsPath);
					defaults = new Dictionary<string, string>();
				}
			}
			return defaults;
		}
	}

	public static string GetDefault(string key, string defaultValue = null) {
		string value;
		if (Defaults.TryGetValue(key, out value) && value != null) {
			return value;
		}
		return defaultValue;
	}

	public static int GetDefaultInt(string key, int defaultValue) {
		int value;
		if (int.TryParse(GetDefault(key), out value)) {
			return value;
		}
		return defaultValue;
	}

	public static bool GetDefaultBool(string key, bool defaultValue) {
		string value = GetDefault(key);
		bool result;
		if (bool.TryParse(value, out result)) {
			return result;
		}
		int number;
		if (int.TryParse(value, out number)) {
			return Utils.IntToBool(number);
		}
		return defaultValue;
	}

	public static string GetAnalyticParam(string key, string defaultValue) {
		return UserData.GetUserAnalyticValue(key, defaultValue);
	}
}
