using UnityEngine;

public class PrefsWrapper : IKeyValueStorage {
	private static readonly PrefsWrapper instance = new PrefsWrapper();

	public static PrefsWrapper Instance {
		get { return instance; }
	}

	private PrefsWrapper() {
	}

	public bool HasKey(string key) {
		return PlayerPrefs.HasKey(key);
	}

	public void GetValue(string key, out int value, int defaultValue) {
		value = PlayerPrefs.GetInt(key, defaultValue);
	}

	public void GetValue(string key, out float value, float defaultValue) {
		value = PlayerPrefs.GetFloat(key, defaultValue);
	}

	public void GetValue(string key, out string value, string defaultValue) {
		value = PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key, defaultValue) : defaultValue;
	}

	public void SetValue(string key, int value, bool save = false) {
		PlayerPrefs.SetInt(key, value);
		if (save) {
			Save();
		}
	}

	public void SetValue(string key, float value, bool save = false) {
		PlayerPrefs.SetFloat(key, value);
		if (save) {
			Save();
		}
	}

	public void SetValue(string key, string value, bool save = false) {
		PlayerPrefs.SetString(key, value);
		if (save) {
			Save();
		}
	}

	public void RemoveKey(string key) {
		PlayerPrefs.DeleteKey(key);
	}

	public void Save() {
		PlayerPrefs.Save();
	}
}
