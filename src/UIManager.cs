using System;
using System.Collections.Generic;
using UnityEngine;

public class UIManager : Singleton<UIManager> {
	public static event Action<string> ScreenOpened;
	public static event Action<string> ScreenClosed;

	private static readonly List<string> screens = new List<string>();
	private static GameObject sceneMarker;

	public static string TopScreen {
		get {
			SyncWithScene();
			if (screens.Count > 0) {
				return screens[screens.Count - 1];
			}
			return Application.loadedLevelName ?? string.Empty;
		}
	}

	public static bool IsTopScreen(string screenId) {
		return TopScreen == screenId;
	}

	public static void PushScreen(string screenId, bool unique = true) {
		SyncWithScene();
		if (unique && screens.Count > 0 && screens[screens.Count - 1] == screenId) {
			return;
		}

		screens.Add(screenId);

		if (ScreenOpened != null) {
			ScreenOpened(screenId);
		}
	}

	public static void PopScreen() {
		SyncWithScene();
		if (screens.Count == 0) {
			return;
		}

		string screenId = screens[screens.Count - 1];
		screens.RemoveAt(screens.Count - 1);

		if (ScreenClosed != null) {
			ScreenClosed(screenId);
		}
	}

	public void ShowScreenInAppGems(string source) {
		InAppScreenController.ShowScreen(InAppScreenController.IAPScreenType.Gems, source);
	}

	private static void SyncWithScene() {
		if (sceneMarker == null) {
			sceneMarker = new GameObject("UIManagerSceneMarker");
			while (screens.Count > 0) {
				PopScreen();
			}
		}
	}
}
