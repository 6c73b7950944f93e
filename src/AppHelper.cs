using System;
using UnityEngine;

public class AppHelper : Singleton<AppHelper> {
	private static Action onBackPressed;

	public static event Action OnBackPressed {
		add {
			onBackPressed += value;
			Instance.enabled = true;
		}
		remove { onBackPressed -= value; }
	}

	public static bool IsNetworkReachable {
		get { return Application.internetReachability != NetworkReachability.NotReachable; }
	}

	public static void ExecuteWhenNetworkReachable(Action onReachable, Action onNotReachable = null) {
		if (IsNetworkReachable) {
			if (onReachable != null) {
				onReachable();
			}
			return;
		}

		NativeNotification.ShowNetworkNotReachable();
		if (onNotReachable != null) {
			onNotReachable();
		}
	}

	public static void ValidateUserID(Action<bool> onValidated) {
		bool isValid = !string.IsNullOrEmpty(UserData.DeviceID);
		if (isValid && string.IsNullOrEmpty(UserData.GetValueStr("UserID", null))) {
			UserData.SetValue("UserID", UserData.DeviceID, true);
		}
		if (onValidated != null) {
			onValidated(isValid);
		}
	}

	public static void ResetGame() {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
		RestartApp.Begin();
	}

	public void RegisterNotifications() {
		AndroidUtil.Activity.Call("registerForNotifications");
	}

	void Update() {
		if (!Input.GetKeyDown(KeyCode.Escape)) {
			return;
		}

		if (onBackPressed != null) {
			onBackPressed();
		}
		else if (UIManager.TopScreen == Application.loadedLevelName) {
			QuitAppController.Show();
		}
	}
}
