public interface IKeyValueStorage {
	bool HasKey(string key);

	void GetValue(string key, out int value, int defaultValue);

	void GetValue(string key, out float value, float defaultValue);

	void GetValue(string key, out string value, string defaultValue);

	void SetValue(string key, int value, bool save = false);

	void SetValue(string key, float value, bool save = false);

	void SetValue(string key, string value, bool save = false);

	void RemoveKey(string key);

	void Save();
}
