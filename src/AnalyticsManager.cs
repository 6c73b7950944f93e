using System;
using System.Collections.Generic;
using Newtonsoft.Json;

public class AnalyticsManager : Singleton<AnalyticsManager> {
	private const string InstallDateKey = "InstallDate";

	private readonly Dictionary<string, string> defaultParams = new Dictionary<string, string>();

	public static string DateFormat {
		get { return MALog.DateFormat; }
	}

	public void UpdateDefaults() {
		defaultParams["device_id"] = UserData.DeviceID;

		if (string.IsNullOrEmpty(SettingsData.GetAnalyticParam(InstallDateKey, null))) {
			string installDate = DateTimeOffset.UtcNow.ToString(DateFormat) + DateTimeOffset.UtcNow.ToString("zzz");
			UserData.SetUserAnalyticValue(InstallDateKey, installDate, true);
		}

		defaultParams["install_date"] = SettingsData.GetAnalyticParam(InstallDateKey, string.Empty);
		defaultParams["user_id"] = UserData.GetValueStr("UserID", string.Empty);
		defaultParams["profile"] = UserData.GetValueStr("ProfileName", "OFFLINE");
		defaultParams["app_version"] = MALog.GetAppVersion();
		defaultParams["os_version"] = MALog.GetOSVersion();
		defaultParams["model"] = MALog.GetModel();
	}

	public void AddDefaultParams(Dictionary<string, string> parameters) {
		if (defaultParams.Count == 0) {
			UpdateDefaults();
		}

		foreach (KeyValuePair<string, string> param in defaultParams) {
			parameters[param.Key] = param.Value;
		}
		parameters["level"] = UserData.GetValueInt("LastOpenLevel", 1).ToString();
		parameters["gems"] = UserData.GetValueInt("Gems", 0).ToString();
		parameters["days_played"] = UserData.GetValueInt("DaysPlayed", 1).ToString();
	}

	public void Track(string eventName, Dictionary<string, string> parameters = null) {
		Dictionary<string, string> message = new Dictionary<string, string>();
		AddDefaultParams(message);

		if (parameters != null) {
			foreach (KeyValuePair<string, string> param in parameters) {
				message[param.Key] = param.Value;
			}
		}

		MALog.Track(eventName, JsonConvert.SerializeObject(message));
	}

	public void TrackOnce(string eventName, Dictionary<string, string> parameters = null) {
		string key = "TrackedOnce_" + eventName;
		if (UserData.GetValueBool(key, false)) {
			return;
		}

		UserData.SetValue(key, true, true);
		Track(eventName, parameters);
	}

	public void TrackAppsFlyerEvent(string eventName, string eventValue) {
		AndroidUtil.Activity.Call("trackAppsFlyerEvent", eventName, eventValue);
	}
}
