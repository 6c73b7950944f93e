using UnityEngine;

public static class AndroidUtil {
	private static AndroidJavaObject activity;

	public static AndroidJavaObject Activity {
		get {
			if (activity == null) {
				using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
					activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
				}
			}
			return activity;
		}
	}
}
